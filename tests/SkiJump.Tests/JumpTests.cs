/*
 * Plays jumps on the first hill from the main menu and checks what each stage shows, saves and
 * pays. xUnit builds a new instance for each test, so the constructor gives every test a fresh
 * data folder. Dispose deletes that folder and turns EngineHost.ThrowExceptions back off, so the
 * setting does not outlive the test. QuickJumpOnTheFirstHill gets past the first run's popup, and
 * Shown reads one label out of PlayerHost.Show. ToFinalResults and SavedFirstHill read where a
 * round ends, on screen and on disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The jobs of a jump on a hill (issues 7, 11 and 10 items 3-4), played through the game's scenes; Jumps plays the
// player's taps.
public class JumpTests : IDisposable
{
    readonly string myData = Path.Combine(Path.GetTempPath(), "skijump-jump-" + Path.GetRandomFileName());

    public JumpTests()
    {
        PlayerHost.Boot(myData, SystemLanguage.English);
        EngineHost.ThrowExceptions = true;
    }

    public void Dispose()
    {
        EngineHost.ThrowExceptions = false;
        Directory.Delete(myData, true);
    }

    /// <summary>The first hill from the main menu, past the first run's game-mode popup (its cancel).</summary>
    static void QuickJumpOnTheFirstHill()
    {
        PlayerHost.Tap("MainMenu.onQuickJumpPressed");
        PlayerHost.Wait(1f);
        // On a fresh save the first tap opens the game-mode popup. Cancelling it and tapping again
        // reaches the hill list, where the first hill is the one played.
        PlayerHost.Tap("GameModeScreen.onDebugCancel");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("MainMenu.onQuickJumpPressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("QuickJump.onPlayPressed");
    }

    /// <summary>What the label aName shows on the active screens.</summary>
    static string Shown(string aName)
    {
        // Multiline makes ^ and $ match at each line, so this finds the first line that is
        // indented two spaces and starts with aName. $ stops before \n but not before \r, hence
        // the TrimEnd. A missing label gives the empty string, because an unmatched group's Value
        // is empty.
        return Regex.Match(PlayerHost.Show(), "^  " + aName + ": (.*)$", RegexOptions.Multiline).Groups[1].Value.TrimEnd('\r');
    }

    static void ToFinalResults()
    {
        // Passes 60f as Until's limit, then waits one more second before any label is read.
        Jumps.Until(() => Jumps.State() == GameManager.GameState.STATE_FINAL_RESULTS, 60f);
        PlayerHost.Wait(1f);
    }

    static TrackSave SavedFirstHill()
    {
        // Reads the saved track list straight from disk, as JSON with an items array, and returns
        // the first hill's entry.
        return JsonUtility.FromJson<TrackSaveList>(File.ReadAllText(Path.Combine(Application.persistentDataPath, "savedTrackData.gd"))).items[0];
    }

    [Fact]
    public void LaunchTapAfterTheDelayOrFullFlowChargeButtonStartsTheSlide()
    {
        SaveData.Instance().SetGamePlayMode(Settings.SettingsGameMode.MODE_PRO);
        SaveData.Instance().giveFullFlow(); // as bought in the profile's training
        QuickJumpOnTheFirstHill();
        Jumps.ToStart();
        SkiJumper jumper = GameManager.Instance().GetCurrentJumper();
        // the snow dust stays off while the jumper waits (issue 19 item 2)
        Assert.All(UnityEngine.Object.FindObjectsOfType<EffectRush>(), e => Assert.Equal(0f, e.GetComponent<ParticleSystem>().emission.rateOverTimeMultiplier));

        PlayerHost.Tap("Hud.OnScreenTapped"); // while the circle's delay runs
        PlayerHost.Wait(0.1f);
        // A tap during the delay is ignored: the state stays STATE_WAIT_START and the launch
        // concentration is still 0.
        Assert.Equal(GameManager.GameState.STATE_WAIT_START, Jumps.State());
        Assert.Equal(0f, jumper.getConcentrationResultLaunch());

        Assert.True(Hud.Instance().isChargeButtonActive());
        // With full flow, the charge button launches at once with a perfect launch of 1, leaves
        // the flow at 1 and counts one use.
        PlayerHost.Tap("ChargeButton.onChargeButtonPressed");
        Assert.Equal(GameManager.GameState.STATE_SLIDING, Jumps.State());
        Assert.Equal(1f, jumper.getConcentrationResultLaunch());
        Assert.Equal(1f, SaveData.Instance().getFlow());
        Assert.Equal(1, SaveData.Instance().getFlowCounter());
        Jumps.SlideAndLand(120f);
        Assert.True(GameManager.Instance().GetPlayerConcentrationJump1() > 0.95f && GameManager.Instance().GetPlayerConcentrationLand1() > 0.95f);

        // the second jump by a screen tap: the launch is the tap's, the flow is kept
        Jumps.Launch();
        Assert.Equal(GameManager.GameState.STATE_SLIDING, Jumps.State());
        Assert.True(jumper.getConcentrationResultLaunch() > 0.95f);
        Assert.Equal(1f, SaveData.Instance().getFlow());
    }

    [Fact]
    public void FirstQuickJumpAsksTheModeStoresItAndStartsTheTutorialOnTheFirstHill()
    {
        // Runs once per game-mode button, each pass on its own folder derived from myData so that
        // the first-run popup appears again. Each pass deletes its folder at the end.
        foreach ((string choice, Settings.SettingsGameMode mode, string title) in new[] {
            ("OnProModeClicked", Settings.SettingsGameMode.MODE_PRO, "PRO TRAINING"),
            ("OnCasualModeCLicked", Settings.SettingsGameMode.MODE_CASUAL, "CASUAL TRAINING") })
        {
            string data = myData + choice;
            PlayerHost.Boot(data, SystemLanguage.English);
            PlayerHost.Tap("MainMenu.onQuickJumpPressed");
            PlayerHost.Wait(1f);
            Assert.Contains("screen OVERLAY_GAME_MODE", PlayerHost.Show());

            PlayerHost.Tap("GameModeScreen." + choice);
            // Choosing a mode goes straight into the first hill's tutorial. The wait therefore
            // covers the game scene's manager coming into existence and then reaching preview.
            Jumps.Until(() => GameManager.Instance() && Jumps.State() == GameManager.GameState.STATE_PREVIEW);
            PlayerHost.Wait(0.5f);
            Assert.True(TrackData.Instance().isTutorial());
            Assert.Equal(0, TrackData.Instance().GetCurrentTrackIndex());
            Assert.Equal(title, Shown("myTitleText"));

            // After a reboot the mode is read back from the save, and quick jump now opens the
            // hill list with no popup.
            PlayerHost.Boot(data, SystemLanguage.English);
            Assert.Equal(mode, SaveData.Instance().GetGamePlayMode());
            PlayerHost.Tap("MainMenu.onQuickJumpPressed");
            PlayerHost.Wait(1f);
            Assert.Contains("screen QUICK_JUMP", PlayerHost.Show());
            Assert.DoesNotContain("screen OVERLAY_GAME_MODE", PlayerHost.Show());
            Directory.Delete(data, true);
        }
    }

    [Fact]
    public void ProTrainingEndsOnTrainingResultsWithTheTrainedAchievementAndNoCash()
    {
        // Clears the reported achievements and logs in, so the trained achievement can be looked
        // for in Social.reportedAchievements afterwards.
        Social.ResetForTest();
        SkiSocial.Instance().Login();
        int cash = SaveData.Instance().getCash();
        PlayerHost.Tap("MainMenu.onQuickJumpPressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("GameModeScreen.OnProModeClicked");

        Jumps.PlayJump(110f); // the first training jump goes straight on to the second
        Jumps.ToStart();
        Assert.True(Hud.Instance().isChargeButtonActive());
        PlayerHost.Tap("ChargeButton.onChargeButtonPressed");
        Jumps.SlideAndLand(115f);

        Assert.Equal(GameManager.GameState.STATE_TUTORIAL_RESULTS, Jumps.State());
        PlayerHost.Wait(1f);
        Assert.Equal("PRO TRAINING", Shown("MyTitleText"));
        Assert.Contains(Social.reportedAchievements, a => a.id == SkiSocial.kAchievementTrained && a.completed);
        PlayerHost.Tap("TrainingResults.OnResultsExit");
        PlayerHost.Wait(3f);
        // The cash shown back in the menu equals the amount before training, so training paid
        // nothing.
        Assert.Equal(cash.ToString(), Shown("myCashString"));
    }

    [Fact]
    public void QuickJumpRoundShowsBothJumpsSavesTheRecordsPaysAndOpensTheNextHill()
    {
        int cash = SaveData.Instance().getCash();
        QuickJumpOnTheFirstHill();
        Jumps.PlayJump(136.5f); // past the hill record, 134 m
        int points1 = int.Parse(Shown("myJumpScoreText"));
        Jumps.PlayJump(128f);
        int points2 = int.Parse(Shown("myJumpScoreText"));
        ToFinalResults();

        // Distances are shown to one decimal, first jump first. The 136.5 m jump sets both the
        // hill record and the personal best in the saved file.
        Assert.Equal("136.5m / 128.0m", Shown("myDistancesText"));
        Assert.Equal((points1 + points2).ToString(), Shown("myPointsText"));
        Assert.Equal(136.5f, SavedFirstHill().myHillRecord, 0.01f);
        Assert.Equal(136.5f, SavedFirstHill().myPersonalBest, 0.01f);
        // The round pays a fifth of getCashForLevel(1), cut to a whole number by the cast. If that
        // were 1234, the pay would be 246, since 246.8 is truncated.
        int paid = cash + (int)(0.2f * SkiCareer.getCashForLevel(1));
        Assert.Equal(paid, SaveData.Instance().getCash());

        PlayerHost.Tap("QuickPlayResults.OnResultsExit"); // back to the hill list
        PlayerHost.Wait(3f);
        // On the list, the first two hills show their names and the third shows the locked text,
        // so finishing the round opened the second hill.
        Assert.Contains("TrackName: Ruka Kuusamo\n  TrackName: Nizhny Tagil\n  TEXT_MENU_LOCKED", PlayerHost.Show().Replace("\r", ""));
        Assert.Equal(paid.ToString(), Shown("myCashString"));
    }

    [Fact]
    public void JumpPointsAreTheMiddleJudgesMarksPlusDistancePointsAgainstK()
    {
        QuickJumpOnTheFirstHill(); // K 120: 60 points at K, 1.8 a metre past it
        Jumps.PlayJump(100f, Jumps.Late); // a fall short of K
        Assert.True(GameManager.Instance().GetCurrentJumper().HasFallen());
        float[] marks = Enumerable.Range(0, 5).Select(GameManager.Instance().GetPlayerJumpJudgeResult).ToArray();
        Assert.All(marks, m => Assert.InRange(m, 11.5f, 13f)); // 12.8 less up to 1.5, to the half point
        // For the fall short of K, the score is the middle three marks plus 50, truncated by the
        // int cast.
        Assert.Equal((int)(Middle(marks) + 50), GameManager.Instance().GetPlayerJumpScore());

        Jumps.PlayJump(130f); // landed with perfect taps
        // Judge labels are numbered 1 to 5 and parsed with the invariant culture, so a dot decimal
        // reads the same on any machine.
        marks = Enumerable.Range(1, 5).Select(i => float.Parse(Shown("myJudgeScore" + i), System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        Assert.All(marks, m => Assert.InRange(m, 19f, 20f));
        // 130 m is 10 m past K 120, so distance points are 60 + 10 × 1.8 = 78. With middle marks
        // summing to 58.5, the score would be (int)(58.5 + 78) = 136.
        Assert.Equal((int)(Middle(marks) + 78), int.Parse(Shown("myJumpScoreText")));
    }

    /// <summary>The marks less the lowest and the highest.</summary>
    static float Middle(float[] aMarks)
    {
        // Meant for five marks: sorted, the lowest is dropped and the next three are summed. For
        // 19, 20, 19.5, 19, 19.5, the sorted list is 19, 19, 19.5, 19.5, 20, giving 19 + 19.5 +
        // 19.5 = 58.
        return aMarks.OrderBy(m => m).Skip(1).Take(3).Sum();
    }

    [Fact]
    public void TheLandedJumpIsReplayedAndATapSkipsTheReplay()
    {
        QuickJumpOnTheFirstHill();
        Jumps.PlayJump(125f);
        Jumps.Until(() => Jumps.State() == GameManager.GameState.STATE_REPLAY);
        PlayerHost.Wait(1f);
        // The speed shows a whole part with no leading zero, one decimal and "km/h", for example
        // 91.3km/h.
        Assert.Matches(@"^[1-9]\d*\.\dkm/h$", Shown("mySpeedText"));
        SkiJumper jumper = GameManager.Instance().GetCurrentJumper();
        // The distance label is checked once the replayed jumper has left the ramp. The replay
        // must still be running then, so that the tap below is what ends it.
        Jumps.Until(() => jumper.replayHasLeftRamp());
        PlayerHost.Wait(0.5f);
        Assert.Matches(@"^[1-9]\d*\.\dm$", Shown("myDistanceText"));
        Assert.False(jumper.isReplayFinished());

        // A press and release at the screen origin leave the replay; the game then moves on to the
        // second jump's start.
        EngineHost.SetPointer(true, Vector3.zero);
        PlayerHost.Wait(0.1f);
        EngineHost.SetPointer(false, Vector3.zero);
        PlayerHost.Wait(0.1f);
        Assert.NotEqual(GameManager.GameState.STATE_REPLAY, Jumps.State());
        Jumps.ToStart();
        Assert.Equal(2, GameManager.Instance().getJumpNumer());
    }

    [Fact]
    public void RetryShowsAndSavesTheSecondRoundsResults()
    {
        QuickJumpOnTheFirstHill();
        Jumps.PlayJump(120f);
        Jumps.PlayJump(121f);
        ToFinalResults();
        Assert.Equal("120.0m / 121.0m", Shown("myDistancesText"));

        // Retry starts a new round on the same hill. The final screen then shows only that round's
        // distances and its total score.
        PlayerHost.Tap("QuickPlayResults.OnResultsRetry");
        Jumps.PlayJump(130f);
        Jumps.PlayJump(126f);
        ToFinalResults();
        Assert.Equal("130.0m / 126.0m", Shown("myDistancesText"));
        Assert.Equal(GameManager.Instance().GetPlayerJumpTotalScore().ToString(), Shown("myPointsText"));
        // The saved best is 130 m, longer than either of the first round's jumps.
        Assert.Equal(130f, SavedFirstHill().myPersonalBest, 0.01f);
    }

    [Fact]
    public void TheTutorialsTitleClosesWhenItsIntroEnds()
    {
        PlayerHost.Tap("MainMenu.onSettingsPressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("Settings.OnTutorialPressed");
        Jumps.Until(() => GameManager.Instance() && Jumps.State() == GameManager.GameState.STATE_PREVIEW);
        PlayerHost.Wait(0.5f);
        Assert.Equal("CASUAL TRAINING", Shown("myTitleText"));

        Jumps.ToStart();
        PlayerHost.Wait(3f);
        // An empty result also covers a label that is no longer listed, since Shown returns ""
        // when nothing matches.
        Assert.Equal("", Shown("myTitleText"));
    }
}
