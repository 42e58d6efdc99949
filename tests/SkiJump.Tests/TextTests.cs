/*
 * Checks the text the player sees and the profile it names. The device language picks the strings,
 * and a created profile stores its name and nation and leads to the career menu. A later edit
 * keeps the nation, and CSVReader parses quoted fields. The game tests boot into random folders
 * under the temp path and delete them when done; the CSV test writes its file under
 * Resources.Folder.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class TextTests
{
    static string NewDataDir()
    {
        // GetRandomFileName gives each call its own folder, so every boot starts as a fresh game.
        return Path.Combine(Path.GetTempPath(), "skijump-text-" + Path.GetRandomFileName());
    }

    /// <summary>What a fresh game shows on the main menu, then on the profile screen once the first profile is accepted.</summary>
    static string[] MenuAndProfileText(SystemLanguage aLanguage)
    {
        string data = NewDataDir();
        PlayerHost.Boot(data, aLanguage);
        string menu = PlayerHost.Show();
        PlayerHost.Tap("MainMenu.onQuickJumpPressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("TopBarInformation.onProfileButtonPressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("EditProfileScreen.onProfileEditAccept");
        PlayerHost.Wait(1f);
        string profile = PlayerHost.Show();
        Directory.Delete(data, true);
        return new[] { menu, profile };
    }

    /// <summary>A fresh game: career mode, a name typed, the nation's flag scrolled to the centre, accept.</summary>
    static void CreateProfile(string aData, string aName, NationData.Country aNation)
    {
        PlayerHost.Boot(aData, SystemLanguage.English);
        PlayerHost.Tap("MainMenu.onCareerModePressed");
        PlayerHost.Wait(1f);
        // The second argument is the name entered into the input field.
        PlayerHost.Tap("InputField.text", aName);
        // a drag of the flag list ends in this snap
        PlayerHost.Tap("CustomScrollRect2.SnapScrollToChild", ((int)aNation).ToString());
        PlayerHost.Wait(1f);
        PlayerHost.Tap("EditProfileScreen.onProfileEditAccept");
        PlayerHost.Wait(1f);
    }

    [Fact]
    public void TheGameSpeaksTheDevicesLanguage()
    {
        string[] german = MenuAndProfileText(SystemLanguage.German);
        Assert.Contains("TEXT_MENU_QJ: SCHNELLSPRUNG", german[0]);
        Assert.Contains("myNameText: Flugtraining", german[1]);
        // A key missing from the table comes back as UNKNOWN rather than failing.
        Assert.Equal("UNKNOWN", LocalizedTextManager.Instance().GetString("TEXT_NOT_IN_THE_DATABASE"));

        string[] english = MenuAndProfileText(SystemLanguage.English);
        Assert.Contains("TEXT_MENU_QJ: QUICK JUMP", english[0]);
        Assert.Contains("myNameText: Flight Training", english[1]);
    }

    [Fact]
    public void CreatingAProfileStoresNameAndNationAndCareerModeThenOpensTheCareerMenu()
    {
        string data = NewDataDir();
        CreateProfile(data, "Eddie", NationData.Country.NORWAY);
        Assert.Equal("Eddie", SaveData.Instance().getProfileUsername());
        Assert.Equal(NationData.Country.NORWAY, SaveData.Instance().getProfileNation());

        PlayerHost.Boot(data, SystemLanguage.English);
        // Name and nation are kept in PlayerPrefs, the nation as its enum's int value.
        Assert.Equal("Eddie", PlayerPrefs.GetString("Username"));
        Assert.Equal((int)NationData.Country.NORWAY, PlayerPrefs.GetInt("Nation"));
        PlayerHost.Tap("MainMenu.onCareerModePressed");
        PlayerHost.Wait(1f);
        string shown = PlayerHost.Show();
        Assert.Contains("screen CAREER_MENU", shown);
        // With a profile saved, career mode opens its menu instead of the profile editor.
        Assert.DoesNotContain("screen PROFILE_EDIT", shown);
        Directory.Delete(data, true);
    }

    [Fact]
    public void AcceptingTheProfileEditAfterARestartKeepsTheNation()
    {
        string data = NewDataDir();
        CreateProfile(data, "Eddie", NationData.Country.NORWAY);

        PlayerHost.Boot(data, SystemLanguage.English);
        PlayerHost.Tap("MainMenu.onSettingsPressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("Settings.onEditProfilePressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("EditProfileScreen.onProfileEditAccept");
        // Accepting with no changes keeps NORWAY, so after a reboot the editor starts from the
        // saved nation.
        Assert.Equal(NationData.Country.NORWAY, SaveData.Instance().getProfileNation());
        Directory.Delete(data, true);
    }

    [Fact]
    public void CsvReaderKeepsCommasAndQuotesInsideQuotesAndValuesAsStrings()
    {
        string file = Path.Combine(Resources.Folder, "TextTests", "Quoted.csv");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        // Writes a header line, then TEXT_A with a quoted comma and doubled quotes, a blank line,
        // and TEXT_B ending in a bare \n, so both line ends are used.
        File.WriteAllText(file, "string,local\r\nTEXT_A,\"Hello, \"\"world\"\"\"\r\n\r\nTEXT_B,10\n");

        // Read takes the path under the resources folder, without the extension.
        List<Dictionary<string, object>> rows = CSVReader.Read("TextTests/Quoted");
        Directory.Delete(Path.GetDirectoryName(file), true);

        // Two rows show the blank line is skipped. A doubled quote inside quotes becomes a single
        // quote, and 10 stays the string "10".
        Assert.Equal(2, rows.Count);
        Assert.Equal("TEXT_A", rows[0]["string"]);
        Assert.Equal("Hello, \"world\"", rows[0]["local"]);
        Assert.Equal("10", rows[1]["local"]);
        // A file that does not exist gives an empty list.
        Assert.Empty(CSVReader.Read("TextTests/Missing"));
    }
}
