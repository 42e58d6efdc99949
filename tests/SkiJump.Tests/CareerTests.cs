using System;
using System.IO;
using UnityEngine;
using Xunit;

// Career jobs through the front end the player stand-in builds: profile reset, season progression, statistics, and a
// cup event against the AI field.
public class CareerTests
{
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
        PlayerHost.Tap("InputField.text", aName);
        PlayerHost.Tap("EditProfileScreen.onProfileEditAccept");
        PlayerHost.Tap("GameModeScreen.onDebugCancel");
        PlayerHost.Wait(1f);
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
        SkiCareer.Save();
        SaveData.Instance().addCash(1000);
        SaveData.Instance().SetHasBoughtNoAds();
        SaveData.Instance().SetHasBoughtDoubleCoins();
        SaveData.Instance().SethasEventCoinDoubler();
        SaveData.Instance().Save();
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
        PlayerHost.Boot(data, SystemLanguage.English); // what was written, read back

        SaveData save = SaveData.Instance();
        Assert.False(save.hasCreatedProfile());
        Assert.NotEqual("Ann", save.getProfileUsername());
        Assert.Equal(400, save.getCash());
        Assert.Equal(25, save.getSP());
        Assert.True(save.hasBoughtNoAds());
        Assert.True(save.hasBoughtDoubleCoins());
        Assert.Equal(10, save.getEventCoinDoublerNumberLeft());
        Assert.Equal(0f, SkiCareer.getCupEvent(SkiCup.SkiCupType.CONTINENTAL_CUP, 0).myPoints);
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
        Assert.DoesNotContain("myName: Ann", stats);
        Assert.Contains("myCareerCompletionText: 5%\n  myGoldMedalsText: 1\n  mySilverMedalsText: 1\n  myBronzeMedalsText: 0\n  myTotalFlightDistText: 1.2\n", stats);
        Assert.Contains("myTotalDollarsText: 400\n  myTotalStarsText: 25\n", stats);
        Assert.Contains("myLongestJumpText: 131.4\n", stats);

        PlayerHost.Tap("StatisticsScreen.OnTrophiesTabPressed");
        PlayerHost.Wait(1f);

        Trophies trophies = UnityEngine.Object.FindObjectOfType<Trophies>();
        Assert.Same(trophies.myTrophyContinentalCupUnlocked, trophies.myTrophyContinentalCup.sprite);
        Assert.NotSame(trophies.myTrophyWorldCupUnlocked, trophies.myTrophyWorldCup.sprite);
        Directory.Delete(data, true);
    }
}
