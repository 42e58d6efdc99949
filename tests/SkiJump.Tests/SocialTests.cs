using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

// The job test "achievements and leaderboards" (sign in through OnlineGooglePlay.OnSignInPressed, a new personal best
// through TrackSaveData) needs the front end and a hill scene from the player stand-in; these run without a scene.
public class SocialTests
{
    static void FreshSignedOut()
    {
        EngineHost.Reset();
        Social.ResetForTest();
        SkiSocial.isLoggedIn = false;
        new GameObject("SaveData").AddComponent<SaveData>();
    }

    [Fact]
    public void SignedInAnAchievementGoesOutOnceAndANewBestGoesToItsHillBoardInTenths()
    {
        FreshSignedOut();
        SkiSocial.Instance().Login();

        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            SaveData.Instance().SetTrophyForCup(SkiCup.SkiCupType.WORLD_CUP);
            SaveData.Instance().SetTrophyForCup(SkiCup.SkiCupType.WORLD_CUP);
        }
        finally
        {
            Console.SetOut(console);
        }
        SkiSocial.Instance().ReportLeaderboardScore(123.4f, SkiSocial.LeaderboardIndex.VIKERSUND);

        Assert.Single(log.ToString().Split('\n'), l => l.Contains(GPGSIds.achievement_world_cup));
        Assert.True(Social.reportedAchievements.Single(a => a.id == GPGSIds.achievement_world_cup).completed);
        IScore score = Assert.Single(Social.reportedScores);
        Assert.Equal(GPGSIds.leaderboard_vikersund_2018, score.leaderboardID);
        Assert.Equal(1234, score.value);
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
