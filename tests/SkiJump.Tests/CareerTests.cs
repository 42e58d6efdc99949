/*
 * Drives career play end to end: each test boots the game into its own temporary data folder,
 * makes a profile, then taps named screen handlers through PlayerHost and waits game time between
 * taps so transitions finish. Some events are played for real through Jumps, while Played writes
 * results straight into SkiCareer to reach late-season states quickly. Assertions read the
 * rendered screen text from PlayerHost.Show, which UIFEManager screens are active, and the saves,
 * often after SkiCareer.Load or a second Boot on the same folder so that what reached disk is
 * checked. The helpers assume this order: Boot, CreateProfile, then career steps from the career
 * menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Career jobs through the scenes the player stand-in builds (issue 11): a cup event against the AI field, season
// progression, profile reset, statistics; and issue 10 items 1, 2 and 7. Jumps plays the player's taps.
public class CareerTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every fact. The flag is
    /// static, which is why Dispose clears it again for tests outside this class.
    /// </summary>
    public CareerTests()
    {
        EngineHost.ThrowExceptions = true;
    }

    public void Dispose()
    {
        EngineHost.ThrowExceptions = false;
    }

    /// <summary>
    /// A random folder gives each test a first start with no save. The path is returned so the test
    /// can boot again on it to read the files back, and delete it at the end.
    /// </summary>
    static string Boot()
    {
        string data = Path.Combine(Path.GetTempPath(), "skijump-career-" + Path.GetRandomFileName());
        PlayerHost.Boot(data, SystemLanguage.English);
        return data;
    }

    /// <summary>Career mode asks for a profile first; the first-run mode popup that follows is cancelled.</summary>
    static void CreateProfile(string aName)
    {
        PlayerHost.Tap("MainMenu.onCareerModePressed");
        PlayerHost.Wait(1f);
        // Sets the profile name field to aName. That name is what the standings and results
        // screens later list for the player.
        PlayerHost.Tap("InputField.text", aName);
        PlayerHost.Tap("EditProfileScreen.onProfileEditAccept");
        PlayerHost.Tap("GameModeScreen.onDebugCancel");
        PlayerHost.Wait(1f);
    }

    /// <summary>What a played event leaves in the career (GameHandler.CalculateJumpResults): a win, its points, the cup points, the next event open.</summary>
    static void Played(SkiCup.SkiCupType aCup, int aEvent)
    {
        SkiCup cup = SkiCareer.getSkiCup(aCup);
        SkiEvent played = cup.getEvent(aEvent);
        // Writes the outcome of a win into the event instead of playing it. Competitor 0 is the
        // player (the statistics test sees it listed as Ann), and 100 is first place's cup points,
        // as in CupPoints.
        played.myBestPosition = 1;
        played.myPoints = 250f;
        cup.GetCompetitor(0).AddPoints(100);
        // The next event is opened by hand as well, as a played win would open it, so a following
        // Played or PlayTheNextCupEvent can reach it.
        cup.UnlockNextEvent(played);
    }

    /// <summary>The end of a hill: the game scene goes back to the front end (GameManager.FadeAndExit).</summary>
    static void BackFromTheHill()
    {
        // Loads the front end directly instead of fading out of a played jump. The one-second wait
        // lets it start before the test checks the overlays it brings up.
        Loader.LoadNewScene(1);
        PlayerHost.Wait(1f);
    }

    static bool Shown(UIFEManager.Screen aScreen)
    {
        // Uses activeSelf, not activeInHierarchy: a screen whose own object is on counts as shown
        // even if a parent is off.
        return UIFEManager.Instance().myScreens[(int)aScreen].activeSelf;
    }

    [Fact]
    public void FinishingCupsUnlocksTheNextAndTheSeasonEndsInANewOne()
    {
        string data = Boot();
        CreateProfile("Ann");
        // Events 0 to 3 are marked won, so the player holds 4 × 100 = 400 cup points. Only the
        // cup's last event, index 4, is left to play for real.
        for (int i = 0; i < 4; i++) Played(SkiCup.SkiCupType.CONTINENTAL_CUP, i);
        // the cup's last event, on to its podium: the first continue shows the stats, the second goes on
        PlayTheNextCupEvent();
        // Read before the podium so the 50-star reward can be checked as an exact difference, both
        // here and after the cup is reopened.
        int sp = SaveData.Instance().getSP();
        PlayerHost.Tap("CupResults.OnResultsContinue");
        PlayerHost.Wait(1f);
        Assert.Contains("screen PODIUM\n", PlayerHost.Show().Replace("\r", ""));
        PlayerHost.Tap("PodiumScreen.onContinuePressed");
        // The second podium screen lists the stats: first place, 0 points behind the leader, and
        // the 50-star reward.
        Assert.Contains("screen PODIUM\n  myPlaceStat: 1\n  myPointsToFirstStat: 0\n  myRewardStat: 50★\n", PlayerHost.Show().Replace("\r", ""));
        PlayerHost.Tap("PodiumScreen.onContinuePressed");
        PlayerHost.Wait(3f);

        Assert.True(Shown(UIFEManager.Screen.CAREER_MENU));
        // The expected text comes from LocalizedTextManager, so it matches whichever language Boot
        // was given (English here).
        Assert.Contains("screen OVERLAY_CUP_FINISHED\n  myCupFinishedText: " + LocalizedTextManager.Instance().GetString("TEXT_CONTINENTAL_FINISHED") + "\n  mySPText: +50\n",
            PlayerHost.Show().Replace("\r", ""));
        Assert.Equal(sp + 50, SaveData.Instance().getSP());
        Assert.True(SaveData.Instance().HasTrophyForCup(SkiCup.SkiCupType.CONTINENTAL_CUP));

        PlayerHost.Tap("CareerMenu.OnCupFinishedOKPressed");
        PlayerHost.Wait(1f); // the popup that opened as the other closed outlives the close timer (issue 10 item 1)

        // Finishing the Continental Cup unlocks the World Cup, and its unlocked overlay follows
        // the finished one.
        Assert.False(SkiCareer.getSkiCup(SkiCup.SkiCupType.WORLD_CUP).isLocked());
        Assert.Contains("screen OVERLAY_CUP_UNLOCKED\n  myCupUnlockedText: " + LocalizedTextManager.Instance().GetString("TEXT_WORLD_UNLOCKED") + "\n",
            PlayerHost.Show().Replace("\r", ""));
        PlayerHost.Tap("CupUnlocked.onOkPressed");
        PlayerHost.Wait(1f);
        Assert.False(Shown(UIFEManager.Screen.OVERLAY_CUP_UNLOCKED));
        // coming back to a cup already announced shows nothing again
        PlayerHost.Tap("CareerMenu.onPlayPressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("CupLevelSelect.onBackPressed");
        PlayerHost.Wait(1f);
        // No overlay of any kind opens again, and the star total below shows the reward was not
        // paid a second time.
        Assert.False(UIFEManager.Instance().isOverlayScreenActive());
        Assert.Equal(sp + 50, SaveData.Instance().getSP());

        // the whole season played but the World Cup's last event, which the chain leaves for last
        for (SkiCup.SkiCupType type = SkiCup.SkiCupType.WORLD_CUP; type < SkiCup.SkiCupType.SKI_CUP_INVALID; type++)
        {
            SkiCup cup = SkiCareer.getSkiCup(type);
            // These cups start locked, so unlock() comes before Played. Marking all but the World
            // Cup as notified keeps their finished overlays back, leaving the World Cup's as the
            // one to appear.
            cup.unlock();
            for (int i = 0; i < cup.getNumEvents(); i++) Played(type, i);
            if (type != SkiCup.SkiCupType.WORLD_CUP) cup.SetNotifiedAsComplete();
        }
        // Clears only the points of World Cup event 20, its last, so the World Cup has 21 events.
        // The best position and the unlock that Played set stay.
        SkiCareer.getCupEvent(SkiCup.SkiCupType.WORLD_CUP, 20).myPoints = 0f;
        // Scrolls the career menu's cup list to its second entry, so Play enters that cup rather
        // than the Continental Cup at the start.
        UIFEManager.Instance().myScreens[(int)UIFEManager.Screen.CAREER_MENU].GetComponent<CareerMenu>().myCups.SnapScrollToChild(1);
        PlayerHost.Wait(1f);
        PlayerHost.Tap("CareerMenu.onPlayPressed");
        PlayerHost.Wait(1f);
        // The last event's result is written while the test is inside the cup, in place of playing
        // the jump.
        Played(SkiCup.SkiCupType.WORLD_CUP, 20);

        BackFromTheHill();
        // With every cup done, the front end shows the World Cup's finished overlay on load, and
        // its OK leads on to the career-finished overlay.
        Assert.True(Shown(UIFEManager.Screen.OVERLAY_CUP_FINISHED));
        PlayerHost.Tap("CareerMenu.OnCupFinishedOKPressed");
        PlayerHost.Wait(1f);

        Assert.True(Shown(UIFEManager.Screen.OVERLAY_CAREER_FINISHED));
        Assert.Equal(1, SaveData.Instance().getNumberOfCareersCompleted());
        // Read again so the new-game reward of 100 stars is measured on its own.
        sp = SaveData.Instance().getSP();
        PlayerHost.Tap("CareerFinished.onNewGamePressed");
        PlayerHost.Wait(1f);

        Assert.False(Shown(UIFEManager.Screen.OVERLAY_CAREER_FINISHED));
        Assert.Equal(sp + 100, SaveData.Instance().getSP());
        // Reading savedCareer.gd back shows the new season was written, not only changed in
        // memory: no completed career, cleared points, and a locked World Cup again.
        SkiCareer.Load(); // the new season, read back
        Assert.False(SkiCareer.getSeason().hasCompletedCareer());
        Assert.Equal(0f, SkiCareer.getCupEvent(SkiCup.SkiCupType.CONTINENTAL_CUP, 0).myPoints);
        Assert.True(SkiCareer.getSkiCup(SkiCup.SkiCupType.WORLD_CUP).isLocked());
        Assert.Equal(25, SkiCareer.getSkiCup(SkiCup.SkiCupType.CONTINENTAL_CUP).GetCompetitor(1).GetAIPlayerIndex()); // stronger rivals
        PlayerHost.Boot(data, SystemLanguage.English); // the cups' trophies outlive a restart (issue 19 item 4)
        Assert.True(SaveData.Instance().HasTrophyForCup(SkiCup.SkiCupType.CONTINENTAL_CUP));
        Directory.Delete(data, true);
    }

    [Fact]
    public void ResetNoKeepsEverythingYesResetsTheSaveAndTheCareerButKeepsThePurchases()
    {
        string data = Boot();
        CreateProfile("Ann");
        // a played event, earnings and the purchases (bought through the store or the sponsorship)
        SkiEvent first = SkiCareer.getCupEvent(SkiCup.SkiCupType.CONTINENTAL_CUP, 0);
        first.myPoints = 250f;
        first.myBestPosition = 1;
        SkiCareer.getSkiCup(SkiCup.SkiCupType.CONTINENTAL_CUP).UnlockNextEvent(first);
        // Both saves are written here, so the snapshots below capture this state on disk.
        SkiCareer.Save();
        SaveData.Instance().addCash(1000);
        SaveData.Instance().SetHasBoughtNoAds();
        SaveData.Instance().SetHasBoughtDoubleCoins();
        SaveData.Instance().SethasEventCoinDoubler();
        SaveData.Instance().Save();
        // Raw snapshots of both files. After No, equal text and equal bytes show the files'
        // contents are unchanged.
        string prefs = File.ReadAllText(Path.Combine(data, "PlayerPrefs.json"));
        byte[] career = File.ReadAllBytes(Path.Combine(data, "savedCareer.gd"));
        PlayerHost.Tap("CareerMenu.onBackPressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("MainMenu.onSettingsPressed");
        PlayerHost.Wait(1f);

        PlayerHost.Tap("Settings.onResetProfilePressed");
        PlayerHost.Tap("ResetProfileScreen.OnSelectNo");
        PlayerHost.Wait(1f);

        Assert.Equal(prefs, File.ReadAllText(Path.Combine(data, "PlayerPrefs.json")));
        Assert.Equal(career, File.ReadAllBytes(Path.Combine(data, "savedCareer.gd")));
        Assert.Equal("Ann", SaveData.Instance().getProfileUsername());
        Assert.Equal(250f, SkiCareer.getCupEvent(SkiCup.SkiCupType.CONTINENTAL_CUP, 0).myPoints);

        PlayerHost.Tap("Settings.onResetProfilePressed");
        PlayerHost.Tap("ResetProfileScreen.OnSelectYes");
        PlayerHost.Wait(1f);
        // Booting again on the same folder makes every assertion below read what the reset wrote,
        // not what is held in memory.
        PlayerHost.Boot(data, SystemLanguage.English); // what was written, read back

        SaveData save = SaveData.Instance();
        Assert.False(save.hasCreatedProfile());
        Assert.NotEqual("Ann", save.getProfileUsername());
        // 400 cash and 25 stars are what a new profile starts with (the statistics test sees the
        // same), so the 1000 added above is gone.
        Assert.Equal(400, save.getCash());
        Assert.Equal(25, save.getSP());
        // The no-ads and double-coins purchases survive the reset, and the event coin doubler
        // still has its 10 uses.
        Assert.True(save.hasBoughtNoAds());
        Assert.True(save.hasBoughtDoubleCoins());
        Assert.Equal(10, save.getEventCoinDoublerNumberLeft());
        Assert.Equal(0f, SkiCareer.getCupEvent(SkiCup.SkiCupType.CONTINENTAL_CUP, 0).myPoints);
        // Event 1, opened above by UnlockNextEvent, is locked again along with the cleared result
        // of event 0.
        Assert.True(SkiCareer.getCupEvent(SkiCup.SkiCupType.CONTINENTAL_CUP, 1).isLocked());
        Directory.Delete(data, true);
    }

    [Fact]
    public void StatisticsTabsShowTheSaveAndTheCareer()
    {
        string data = Boot();
        CreateProfile("Ann");
        // a gold and a silver in the Continental Cup, a rival ahead in the standings, a trophy, flights
        SkiCup cup = SkiCareer.getSkiCup(SkiCup.SkiCupType.CONTINENTAL_CUP);
        SkiCareer.getCupEvent(SkiCup.SkiCupType.CONTINENTAL_CUP, 0).myBestPosition = 1;
        SkiCareer.getCupEvent(SkiCup.SkiCupType.CONTINENTAL_CUP, 0).myPoints = 250f;
        SkiCareer.getCupEvent(SkiCup.SkiCupType.CONTINENTAL_CUP, 1).myBestPosition = 2;
        SkiCareer.getCupEvent(SkiCup.SkiCupType.CONTINENTAL_CUP, 1).myPoints = 230f;
        // Competitor 0 is the player. With 180 against competitor 7's 190, the rival leads and Ann
        // is second. The standings show these cup points, not the 250 and 230 event points.
        cup.GetCompetitor(0).AddPoints(180);
        cup.GetCompetitor(7).AddPoints(190);
        SaveData.Instance().StatsIncreaseTotalFlightDistance(1234.5f);
        SaveData.Instance().StatsSetLongestJump(131.4f);
        SaveData.Instance().SetTrophyForCup(SkiCup.SkiCupType.CONTINENTAL_CUP);
        PlayerHost.Tap("CareerMenu.onPlayPressed"); // the standings follow the cup last entered
        PlayerHost.Wait(1f);

        PlayerHost.Tap("TopStandings.onStatsButtonPressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("StandingsLeaderboard.onSetCupWorldCup", "false"); // locked: ignored
        PlayerHost.Wait(1f);

        string standings = PlayerHost.Show().Replace("\r", "");
        Assert.Contains("myPlace: 1\n  myName: " + cup.GetCompetitor(7).GetName() + "\n", standings);
        Assert.Contains("myPlace: 2\n  myName: Ann\n  myFlag: [AUSTRIA]\n  myLevelText: 1\n  myPoints: 180\n", standings);

        PlayerHost.Tap("StatisticsScreen.OnStatsTabPressed");
        PlayerHost.Wait(1f);

        string stats = PlayerHost.Show().Replace("\r", "");
        // The stats tab replaces the standings, so the player's name no longer appears.
        Assert.DoesNotContain("myName: Ann", stats);
        // Expected: a gold and a silver from places 1 and 2, no bronze, and 1234.5 of flight
        // distance shown as 1.2 (divided by 1000, one decimal).
        Assert.Contains("myCareerCompletionText: 5%\n  myGoldMedalsText: 1\n  mySilverMedalsText: 1\n  myBronzeMedalsText: 0\n  myTotalFlightDistText: 1.2\n", stats);
        // Cash and stars are still the new profile's 400 and 25, since nothing above changed them.
        Assert.Contains("myTotalDollarsText: 400\n  myTotalStarsText: 25\n", stats);
        Assert.Contains("myLongestJumpText: 131.4\n", stats);

        PlayerHost.Tap("StatisticsScreen.OnTrophiesTabPressed");
        PlayerHost.Wait(1f);

        Trophies trophies = UnityEngine.Object.FindObjectOfType<Trophies>();
        // Only the Continental Cup, given a trophy above, shows its unlocked sprite; the World Cup
        // does not.
        Assert.Same(trophies.myTrophyContinentalCupUnlocked, trophies.myTrophyContinentalCup.sprite);
        Assert.NotSame(trophies.myTrophyWorldCupUnlocked, trophies.myTrophyWorldCup.sprite);
        Directory.Delete(data, true);
    }

    /// <summary>On to the next launch: the jump's summary and replay run their course.</summary>
    static void NextJump()
    {
        // Waits, with 60 as the limit given to Until, for the game to return to its
        // waiting-to-start state after the summary and replay.
        Jumps.Until(() => Jumps.State() == GameManager.GameState.STATE_WAIT_START, 60f);
    }

    /// <summary>From the career menu, the cup's next event: two jumps of 140 m and 138 m, on to its results.</summary>
    static void PlayTheNextCupEvent()
    {
        PlayerHost.Tap("CareerMenu.onPlayPressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("CupLevelSelect.onPlayPressed");
        Jumps.PlayJump(140f);
        NextJump();
        Jumps.PlayJump(138f);
        ToCupResults();
    }

    static void ToCupResults()
    {
        Jumps.Until(() => Jumps.State() == GameManager.GameState.STATE_FINAL_RESULTS, 60f);
        PlayerHost.Wait(1f);
    }

    /// <summary>
    /// Cup points by finishing place: index 0 is first place (100) and index 29 is 30th (1). Places
    /// 31 and below get none.
    /// </summary>
    static readonly int[] CupPoints = { 100, 80, 60, 50, 45, 40, 36, 32, 29, 26, 24, 22, 20, 18, 16, 15, 14, 13, 12, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1 };

    [Fact]
    public void ACupEventAgainstTheFieldPaysByPlaceGivesCupPointsToTheFirst30AndOpensTheNextEvent()
    {
        string data = Boot();
        CreateProfile("Ann");
        // Double coins makes the cash a cup event pays twice as large, hence the factor 2 in the
        // cash checks.
        SaveData.Instance().SetHasBoughtDoubleCoins(); // bought in the store: cup cash is doubled
        int cash = SaveData.Instance().getCash(), sp = SaveData.Instance().getSP();
        PlayTheNextCupEvent();
        PlayerHost.Tap("GameManager.OnDisplayFullResults");
        PlayerHost.Wait(1f);

        List<CupEventPoints> field = GameHandler.Instance().GetSortedResultList();
        Assert.Contains("screen CUP_RESULTS_LEADERBOARD\n  myPlace: 1\n  myName: Ann\n", PlayerHost.Show().Replace("\r", ""));
        // 50 entries: the player plus the AI field.
        Assert.Equal(50, field.Count);
        // An AI index of -1 marks the player, who wins this event with 140 m and 138 m.
        Assert.Equal(-1, field[0].myCompetitor.GetAIPlayerIndex());
        for (int i = 0; i < field.Count; i++)
        {
            // The list is sorted by the two jumps' total, highest first; equal totals may sit next
            // to each other.
            if (i > 0) Assert.True(field[i - 1].myJump1Points + field[i - 1].myJump2Points >= field[i].myJump1Points + field[i].myJump2Points);
            // This is the cup's first event, so each competitor's points are this event's alone:
            // for example, i = 2 (third) has 60 and i = 30 (31st) has 0.
            Assert.Equal(i < 30 ? CupPoints[i] : 0, field[i].myCompetitor.GetPoints());
        }
        // A win pays getCashForLevel(1), doubled by the purchase.
        Assert.Equal(cash + 2 * SkiCareer.getCashForLevel(1), SaveData.Instance().getCash()); // a win pays the level's cash
        // One star for reaching the podium.
        Assert.Equal(sp + 1, SaveData.Instance().getSP()); // the podium
        SkiEvent first = SkiCareer.getCupEvent(SkiCup.SkiCupType.CONTINENTAL_CUP, 0);
        Assert.Equal(1, first.myBestPosition);
        // The event keeps the player's best place and the exact two-jump total.
        Assert.Equal(field[0].myJump1Points + field[0].myJump2Points, first.myPoints);
        Assert.False(SkiCareer.getCupEvent(SkiCup.SkiCupType.CONTINENTAL_CUP, 1).isLocked());

        // the next event: a fall far short leaves the player past 30th, with no second jump
        PlayerHost.Tap("CupResultsLeaderboardPopup.onBackPressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("CupResults.OnResultsContinue");
        PlayerHost.Wait(3f);
        cash = SaveData.Instance().getCash();
        PlayerHost.Tap("CupLevelSelect.onPlayPressed");
        // Plays with Jumps.Late timing and a 60 m target, which the test expects to end far down
        // the field with no second jump.
        Jumps.PlayJump(60f, Jumps.Late);
        ToCupResults();

        SkiEvent second = SkiCareer.getCupEvent(SkiCup.SkiCupType.CONTINENTAL_CUP, 1);
        // Worse than 38th, well outside the 30 places that score cup points.
        Assert.True(second.myBestPosition > 38);
        // Out of the points, the event pays 40% of the level's cash, truncated to an int before
        // doubling: a level paying 123 gives 49.2, then 49, then 98.
        Assert.Equal(cash + 2 * (int)(0.4f * SkiCareer.getCashForLevel(1)), SaveData.Instance().getCash());
        Assert.Equal(sp + 1, SaveData.Instance().getSP());
        // Cup points stay at the first event's 100, since places past 30th add 0.
        Assert.Equal(100, SkiCareer.getSkiCup(SkiCup.SkiCupType.CONTINENTAL_CUP).GetPlayerPoints());
        // Event 2 opens even after a finish outside the points.
        Assert.False(SkiCareer.getCupEvent(SkiCup.SkiCupType.CONTINENTAL_CUP, 2).isLocked());

        // cup is fetched before Load and saved after it, and the loops compare their events and
        // competitors one by one.
        SkiCup cup = SkiCareer.getSkiCup(SkiCup.SkiCupType.CONTINENTAL_CUP);
        SkiCareer.Load(); // savedCareer.gd, read back
        SkiCup saved = SkiCareer.getSkiCup(SkiCup.SkiCupType.CONTINENTAL_CUP);
        for (int i = 0; i < cup.getNumEvents(); i++)
        {
            Assert.Equal(cup.getEvent(i).myBestPosition, saved.getEvent(i).myBestPosition);
            Assert.Equal(cup.getEvent(i).myPoints, saved.getEvent(i).myPoints);
            Assert.Equal(cup.getEvent(i).isLocked(), saved.getEvent(i).isLocked());
        }
        for (int i = 0; i < cup.GetCompetitorCount(); i++)
        {
            Assert.Equal(cup.GetCompetitor(i).GetPoints(), saved.GetCompetitor(i).GetPoints());
            Assert.Equal(cup.GetCompetitor(i).GetLevel(), saved.GetCompetitor(i).GetLevel()); // the rivals' totals
        }
        Directory.Delete(data, true);
    }

    [Fact]
    public void TheTutorialAfterACupEventRunsWithoutTheCupAndEndsOnTheMainMenu()
    {
        string data = Boot();
        CreateProfile("Ann");
        PlayerHost.Tap("CareerMenu.onPlayPressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("CupLevelSelect.onPlayPressed");
        // Jumps.ToStart brings the cup's first jump to its start. The test then quits through the
        // pause menu, leaving the cup event unfinished.
        Jumps.ToStart();
        PlayerHost.Tap("Pause.onPauseButtonPressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("PauseScreen.OnExit");
        PlayerHost.Wait(3f);
        PlayerHost.Tap("CupLevelSelect.onBackPressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("CareerMenu.onBackPressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("MainMenu.onSettingsPressed");
        PlayerHost.Wait(1f);

        // The tutorial is started from settings after that cup visit, to check that nothing of the
        // cup carries over.
        PlayerHost.Tap("Settings.OnTutorialPressed");
        Jumps.ToStart();

        Assert.True(TrackData.Instance().isTutorial());
        Assert.Null(GameHandler.Instance().GetSkiCup());
        // GameHandler keeps the event in a private field, so it is read by reflection.
        Assert.Null(typeof(GameHandler).GetField("mySkiEvent", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(GameHandler.Instance()));
        Assert.Equal(GameHandler.GameMode.GAME_MODE_INVALID, GameHandler.Instance().GetGameMode());
        Jumps.PlayJump(110f);
        Jumps.Until(() => Jumps.State() == GameManager.GameState.STATE_TUTORIAL_RESULTS);
        PlayerHost.Wait(1f);
        PlayerHost.Tap("TrainingResults.OnResultsExit");
        PlayerHost.Wait(3f);
        // The tutorial exit leads to the main menu, not to the cup level select that the earlier
        // cup run returned to.
        Assert.True(Shown(UIFEManager.Screen.MAIN_MENU));
        Assert.False(Shown(UIFEManager.Screen.CUP_LEVEL_SELECT));
        Directory.Delete(data, true);
    }
}
