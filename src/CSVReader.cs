using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Reads a CSV text file from Resources: the first line names the columns, every later line becomes
/// one dictionary from column name to its (string) value.
/// </summary>
public class CSVReader
{
	/// <summary>
	/// A file that is missing gives an empty list.
	/// </summary>
	public static List<Dictionary<string, object>> Read(string file)
	{
		List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
		TextAsset data = Resources.Load<TextAsset>(file);
		if (data == null)
			return list;

		List<List<string>> lines = SplitLines(data.text);
		for (int i = 1; i < lines.Count; i++)
		{
			Dictionary<string, object> entry = new Dictionary<string, object>();
			for (int j = 0; j < lines[0].Count && j < lines[i].Count; j++)
			{
				entry[lines[0][j]] = lines[i][j];
			}
			list.Add(entry);
		}
		return list;
	}

	/// <summary>
	/// Splits at commas and line ends (\n or \r\n) outside double quotes. The quotes around a value
	/// are dropped and "" inside them is a quote. Empty lines are skipped.
	/// </summary>
	private static List<List<string>> SplitLines(string aText)
	{
		List<List<string>> lines = new List<List<string>>();
		List<string> line = new List<string>();
		StringBuilder value = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i <= aText.Length; i++)
		{
			char c = i < aText.Length ? aText[i] : '\n';
			if (quoted)
			{
				if (c != '"')
					value.Append(c);
				else if (i + 1 < aText.Length && aText[i + 1] == '"')
					value.Append(aText[++i]);
				else
					quoted = false;
			}
			else if (c == '"')
			{
				quoted = true;
			}
			else if (c == ',')
			{
				line.Add(value.ToString());
				value.Length = 0;
			}
			else if (c == '\n')
			{
				line.Add(value.ToString());
				value.Length = 0;
				if (line.Count > 1 || line[0].Length > 0)
					lines.Add(line);
				line = new List<string>();
			}
			else if (c != '\r')
			{
				value.Append(c);
			}
		}
		return lines;
	}
}
