/*
 * Boots the game once into a new, empty temporary folder and checks a first start: every manager
 * singleton exists, ads are on, PlayerPrefs holds a Version key, both the preferences file and the
 * career save are written, and the main menu shows the quick jump entry.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void FirstStartCreatesEveryManagerWritesTheDefaultSaveAndLandsOnTheMainMenu()
    {
        string data = Path.Combine(Path.GetTempPath(), "skijump-boot-" + Path.GetRandomFileName());

        PlayerHost.Boot(data, SystemLanguage.English);

        Assert.NotNull(Globals.Instance());
        Assert.NotNull(AudioManager.Instance());
        Assert.NotNull(LocalizedTextManager.Instance());
        Assert.NotNull(SaveData.Instance());
        Assert.NotNull(TransitionManager.Instance());
        Assert.NotNull(NationData.Instance());
        Assert.NotNull(TrackData.Instance());
        Assert.NotNull(CupData.Instance());
        Assert.NotNull(AIPlayers.Instance());
        Assert.NotNull(SkiJumperData.Instance());
        Assert.NotNull(ItemsData.Instance());
        Assert.NotNull(GameHandler.Instance());
        Assert.NotNull(Purchaser.Instance());
        Assert.NotNull(LocalNotifications.Instance());
        Assert.True(AdManager.IsEnabled);
        Assert.True(PlayerPrefs.HasKey("Version"));
        Assert.True(File.Exists(Path.Combine(data, "PlayerPrefs.json")));
        Assert.True(File.Exists(Path.Combine(data, "savedCareer.gd")));
        // Carriage returns are stripped so the expected newline-separated screen text matches
        // whatever line endings the platform writes.
        Assert.Contains("screen MAIN_MENU\n  TEXT_MENU_QJ: QUICK JUMP", PlayerHost.Show().Replace("\r", ""));
        Directory.Delete(data, true);
    }
}
