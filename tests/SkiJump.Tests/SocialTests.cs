using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class SocialTests
{
    static void FreshSignedOut()
    {
        EngineHost.Reset();
        Social.ResetForTest();
        SkiSocial.isLoggedIn = false;
        new GameObject("SaveData").AddComponent<SaveData>();
    }

    /// <summary>A new save on a fresh player, signed out.</summary>
    static string BootSignedOut()
    {
        Social.ResetForTest();
        SkiSocial.isLoggedIn = false;
        QuickJump.myLatestSelectedLevelIndex = -1;
        string data = Path.Combine(Path.GetTempPath(), "skijump-social-" + Path.GetRandomFileName());
        PlayerHost.Boot(data, SystemLanguage.English);
        return data;
    }

    /// <summary>The player signs in on the statistics screen's online tab and closes the screen.</summary>
    static void SignIn()
    {
        PlayerHost.Tap("TopBarInformation.onStatsButtonPressed");
        PlayerHost.Tap("StatisticsScreen.OnOnlineGooglePressed");
        PlayerHost.Tap("OnlineGooglePlay.OnSignInPressed");
        PlayerHost.Tap("StatisticsScreen.OnBackPressed");
        PlayerHost.Wait(0.6f);
    }

    /// <summary>From a hill's loading: waits until the jump can start, pauses and quits to the menus.</summary>
    static void QuitToMenus()
    {
        PlayerHost.Wait(14f);
        PlayerHost.Tap("Pause.onPauseButtonPressed");
        PlayerHost.Wait(0.6f);
        PlayerHost.Tap("PauseScreen.OnExit");
        PlayerHost.Wait(2f);
    }

    /// <summary>What the jumper's landing does with the jump's distance (SkiJumper, STATE_LANDED); returns the log.</summary>
    static string Land(params float[] aDistances)
    {
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            foreach (float distance in aDistances)
            {
                TrackData.Instance().updateHillRecord(distance);
                TrackData.Instance().updatePersonalBest(distance);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    [Fact]
    public void SignedInOnTheStatsScreenANewBestGoesToItsHillBoardAndARecordAchievementOnce()
    {
        string data = BootSignedOut();
        // A new save's first quick jump is the training; the hill list comes after it.
        PlayerHost.Tap("MainMenu.onQuickJumpPressed");
        PlayerHost.Tap("GameModeScreen.OnCasualModeCLicked");
        QuitToMenus();
        PlayerHost.Tap("MainMenu.onQuickJumpPressed");
        PlayerHost.Wait(0.5f);
        PlayerHost.Tap("QuickJump.onPlayPressed");
        PlayerHost.Wait(1f);

        // Signed out, the game does not even try.
        string signedOut = Land(140.5f);
        Assert.DoesNotContain(GPGSIds.leaderboard_wisla_2018, signedOut);
        Assert.DoesNotContain(GPGSIds.achievement_new_record, signedOut);

        QuitToMenus();
        SignIn();
        PlayerHost.Tap("QuickJump.onPlayPressed");
        PlayerHost.Wait(1f);
        // two records and a shorter jump
        string signedIn = Land(141f, 142f, 141.5f);

        Assert.Single(signedIn.Split('\n'), l => l.Contains(GPGSIds.achievement_new_record));
        Assert.True(Social.reportedAchievements.Single().completed);
        Assert.Equal(new long[] { 1410, 1420 }, Social.reportedScores.Select(s => s.value));
        Assert.All(Social.reportedScores, s => Assert.Equal(GPGSIds.leaderboard_wisla_2018, s.leaderboardID));
        Directory.Delete(data, true);
    }

    [Fact]
    public void SignedInANewSavesMenuReportsNoEveryHillRecordAchievement()
    {
        string data = BootSignedOut();
        SignIn();
        PlayerHost.Tap("MainMenu.onQuickJumpPressed");
        PlayerHost.Tap("GameModeScreen.OnCasualModeCLicked");
        // Back on the menus, UIFEManager.Start checks every hill's record; none has been beaten.
        QuitToMenus();

        Assert.True(SkiSocial.isLoggedIn);
        Assert.True(UIFEManager.Instance().myScreens[(int)UIFEManager.Screen.MAIN_MENU].activeSelf);
        Assert.DoesNotContain(Social.reportedAchievements, a => a.id == GPGSIds.achievement_legend);
        Directory.Delete(data, true);
    }

    [Fact]
    public void SignInRestoresTheCupTrophiesOfAchievementsEarnedBefore()
    {
        FreshSignedOut();
        // Earned in an earlier session on the service.
        Social.localUser.Authenticate(aOk => { });
        Social.ReportProgress(GPGSIds.achievement_team_tour, 100.0, aOk => { });

        SkiSocial.Instance().Login();

        Assert.True(SaveData.Instance().HasTrophyForCup(SkiCup.SkiCupType.TEAM_TOUR_CUP));
        Assert.False(SaveData.Instance().HasTrophyForCup(SkiCup.SkiCupType.WORLD_CUP));
    }
}
