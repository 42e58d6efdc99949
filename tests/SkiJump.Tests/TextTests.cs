using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class TextTests
{
    [Fact]
    public void CsvReaderKeepsCommasAndQuotesInsideQuotesAndValuesAsStrings()
    {
        string file = Path.Combine(Resources.Folder, "TextTests", "Quoted.csv");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, "string,local\r\nTEXT_A,\"Hello, \"\"world\"\"\"\r\n\r\nTEXT_B,10\n");

        List<Dictionary<string, object>> rows = CSVReader.Read("TextTests/Quoted");
        File.Delete(file);

        Assert.Equal(2, rows.Count);
        Assert.Equal("TEXT_A", rows[0]["string"]);
        Assert.Equal("Hello, \"world\"", rows[0]["local"]);
        Assert.Equal("10", rows[1]["local"]);
        Assert.Empty(CSVReader.Read("TextTests/Missing"));
    }
}
