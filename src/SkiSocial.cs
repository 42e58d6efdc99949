/*
 * Keeps one shared wrapper over Unity's Social API for sign-in, achievements and per-hill
 * leaderboards. Login authenticates the local user. Only on success does it load the service's
 * achievements, rebuild the set of completed ids from them, and then call
 * SaveData.Instance().updateTrophiesFromSocial(). Achievement and score reports are dropped while
 * isLoggedIn is false, and achievement reports also skip ids already in the set, which grows when
 * the service confirms a report. A hill's board is found by using its LeaderboardIndex value as an
 * index into kLeaderboardIds, so the enum and the array must keep the same order.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

/// <summary>
/// Sign-in, achievements and hill leaderboards on Unity's Social API. Created on first use, as the
/// static save helpers call it at any time.
/// </summary>
public class SkiSocial
{
    /// <summary>
    /// Set on the first Instance call and never cleared, so the completed-achievement set lives for
    /// the whole run.
    /// </summary>
    private static SkiSocial s_instance = null;

    /// <summary>
    /// Holds the last Authenticate result and stays false until that callback runs, so reports made
    /// before sign-in finishes are dropped rather than queued.
    /// </summary>
    public static bool isLoggedIn = false;

    // One leaderboard per hill; the hill data stores the int value, so the order is fixed.
    public enum LeaderboardIndex
    {
        LAHTI,
        OSLO,
        TRONDHEIM,
        NIZHNYTAGIL,
        PLANICA,
        PYEONGCHANG,
        WISLA,
        ZAKOPANE,
        INNSBRUCK,
        RUKA,
        TAUPLITZ,
        ENGELBERG,
        GARMISCH,
        VIKERSUND,
        OBERSTDORF,
        BISCHOFSHOFEN,
        TITISEE,
        WILLINGEN,
        LILLEHAMMER,
    }

    /// <summary>
    /// Entry n is the board of enum member n: PLANICA has value 4 and picks the fifth id. An enum
    /// member with no entry here would make ReportLeaderboardScore throw IndexOutOfRangeException.
    /// </summary>
    private static readonly string[] kLeaderboardIds =
    {
        GPGSIds.leaderboard_lahti_2018,
        GPGSIds.leaderboard_oslo_2018,
        GPGSIds.leaderboard_trondheim_2018,
        GPGSIds.leaderboard_nizhnytagil_2018,
        GPGSIds.leaderboard_planica_2018,
        GPGSIds.leaderboard_pyeongchang_2018,
        GPGSIds.leaderboard_wisla_2018,
        GPGSIds.leaderboard_zakopane_2018,
        GPGSIds.leaderboard_innsbruck_2018,
        GPGSIds.leaderboard_ruka_2018,
        GPGSIds.leaderboard_tauplitz_2018,
        GPGSIds.leaderboard_engelberg_2018,
        GPGSIds.leaderboard_garmisch_2018,
        GPGSIds.leaderboard_vikersund_2018,
        GPGSIds.leaderboard_oberstdorf_2018,
        GPGSIds.leaderboard_bischofshofen_2018,
        GPGSIds.leaderboard_titisee_2018,
        GPGSIds.leaderboard_willingen_2018,
        GPGSIds.leaderboard_lillehammer_2018,
    };

    public const string kAchievementTrained = GPGSIds.achievement_trained;
    public const string kAchievementNewSeason = GPGSIds.achievement_new_season;
    public const string kAchievementChampion = GPGSIds.achievement_champion;
    public const string kAchievementHighTech = GPGSIds.achievement_high_tech;
    public const string kAchievementProGlide = GPGSIds.achievement_glider;
    public const string kAchievementFireball = GPGSIds.achievement_fireball;
    public const string kAchievementCheckmate = GPGSIds.achievement_checkmate;
    public const string kAchievementSuperhero = GPGSIds.achievement_superhero;
    public const string kAchievementElite = GPGSIds.achievement_elite;
    public const string kAchievementNewRecord = GPGSIds.achievement_new_record;
    public const string kAchievementLegend = GPGSIds.achievement_legend;
    public const string kAchievementComeback = GPGSIds.achievement_comeback;
    public const string kAchievementBeginner = GPGSIds.achievement_beginner;
    public const string kAchievementIntermediate = GPGSIds.achievement_intermediate;
    public const string kAchievementAdvanced = GPGSIds.achievement_advanced;
    public const string kAchievementProfrssional = GPGSIds.achievement_professional;
    public const string kAchievementMentor = GPGSIds.achievement_mentor;
    public const string kAchievementNewHope = GPGSIds.achievement_new_hope;
    public const string kAchievementStylish = GPGSIds.achievement_stylish;
    public const string kAchievementFeelFlow = GPGSIds.achievement_feel_the_flow;
    public const string kAchievementCompletedContintentalCup = GPGSIds.achievement_continental_cup;
    public const string kAchievementCompletedWorldCup = GPGSIds.achievement_world_cup;
    public const string kAchievementCompletedSkiFlyingCup = GPGSIds.achievement_ski_flying_world_cup;
    public const string kAchievementCompleted4Hills = GPGSIds.achievement_4_hills_tournament;
    public const string kAchievementCompletedTeamTour = GPGSIds.achievement_team_tour;

    // Ids the service holds as completed: loaded after sign-in, added to on each report.
    private HashSet<string> myCompletedAchievements = new HashSet<string>();

    public static SkiSocial Instance()
    {
        if (s_instance == null)
        {
            s_instance = new SkiSocial();
        }
        return s_instance;
    }

    //-----------------------------------------------------------
    //-----------------------------------------------------------
    public void Login()
    {
        // The result may arrive later through the callback. The flag takes failures too, so a
        // failed later sign-in turns an earlier true back to false.
        Social.localUser.Authenticate(aSuccess =>
        {
            isLoggedIn = aSuccess;
            if (aSuccess)
            {
                Social.LoadAchievements(OnAchievementsLoaded);
            }
        });
    }

    /// <summary>
    /// Clears first, so the service's list replaces whatever earlier reports added, and
    /// achievements with only partial progress stay out of the set.
    /// </summary>
    private void OnAchievementsLoaded(IAchievement[] aAchievements)
    {
        myCompletedAchievements.Clear();
        foreach (IAchievement achievement in aAchievements)
        {
            if (achievement.completed)
            {
                myCompletedAchievements.Add(achievement.id);
            }
        }
        // Runs after the set is rebuilt, so anything it reads through hasCompletedAchievement sees
        // the loaded list.
        SaveData.Instance().updateTrophiesFromSocial();
    }

    public bool isOnline()
    {
        return isLoggedIn;
    }

    public string getOnlineUsername()
    {
        return Social.localUser.userName;
    }

    //-----------------------------------------------------------
    //-----------------------------------------------------------
    public void DisplayLeaderboards()
    {
        Social.ShowLeaderboardUI();
    }

    public void DisplayAchievements()
    {
        Social.ShowAchievementsUI();
    }

    //-----------------------------------------------------------
    //-----------------------------------------------------------
    public void ReportAchievementComplete(string aId)
    {
        // Callers re-report on every level display, so each achievement goes out once.
        if (!isLoggedIn || myCompletedAchievements.Contains(aId))
        {
            return;
        }

        // 100.0 reports the achievement as fully done. The id joins the set only when the callback
        // reports success, so a failed report goes out again on the next call, and calls made
        // before the first callback arrives each send their own report.
        Social.ReportProgress(aId, 100.0, aSuccess =>
        {
            if (aSuccess)
            {
                myCompletedAchievements.Add(aId);
            }
        });
    }

    /// <summary>
    /// Returns false while signed out, even for ids in the set: a failed sign-in leaves the set as
    /// it was, because only a successful one reloads it.
    /// </summary>
    public bool hasCompletedAchievement(string aId)
    {
        return isLoggedIn && myCompletedAchievements.Contains(aId);
    }

    // The board keeps the distance in tenths of a metre, as the game shows it with one decimal.
    public void ReportLeaderboardScore(float aDistance, LeaderboardIndex aLeaderboard)
    {
        if (!isLoggedIn)
        {
            return;
        }

        // For example, 98.64 m times ten gives 986.4, which Mathf.Round makes 986. The success
        // flag is ignored, so a score that fails to post is not sent again.
        Social.ReportScore((long)Mathf.Round(aDistance * 10.0f), kLeaderboardIds[(int)aLeaderboard], aSuccess => { });
    }
}
