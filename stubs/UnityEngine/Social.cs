// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): no game service; signing in signs in a local player, and reported achievements and scores are kept in memory and logged.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unity's ILocalUser also extends IUserProfile and has friends, underage, LoadFriends and an
    /// Authenticate overload with an error message; this stub keeps only these three.
    /// </summary>
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        void Authenticate(Action<bool> aCallback);
    }

    /// <summary>
    /// Unity's IAchievement also has settable id and percentCompleted, hidden, lastReportedDate and
    /// its own ReportProgress; here only three getters exist.
    /// </summary>
    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
        bool completed { get; }
    }

    /// <summary>
    /// Unity's IScore also carries date, formattedValue, userID, rank and a ReportScore method.
    /// </summary>
    public interface IScore
    {
        string leaderboardID { get; }
        long value { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private static readonly LocalUser s_localUser = new LocalUser();
        private static readonly List<IAchievement> s_achievements = new List<IAchievement>();
        private static readonly List<IScore> s_scores = new List<IScore>();

        public static ILocalUser localUser { get { return s_localUser; } }

        // Test/host access: what has been reported so far.
        public static IReadOnlyList<IAchievement> reportedAchievements { get { return s_achievements; } }
        public static IReadOnlyList<IScore> reportedScores { get { return s_scores; } }

        // Test hook: signs the local player out and forgets everything reported.
        public static void ResetForTest()
        {
            s_localUser.authenticated = false;
            s_achievements.Clear();
            s_scores.Clear();
        }

        //-----------------------------------------------------------
        //-----------------------------------------------------------
        public static void ReportProgress(string aAchievementId, double aProgress, Action<bool> aCallback)
        {
            if (!s_localUser.authenticated)
            {
                Debug.Log("ReportProgress refused (not signed in): " + aAchievementId);
                aCallback(false);
                return;
            }

            Achievement achievement = (Achievement)s_achievements.Find(a => a.id == aAchievementId);
            if (achievement == null)
            {
                achievement = new Achievement(aAchievementId);
                s_achievements.Add(achievement);
            }
            // Progress never goes back.
            achievement.percentCompleted = Math.Max(achievement.percentCompleted, aProgress);

            Debug.Log("Achievement progress: " + aAchievementId + " " + achievement.percentCompleted + "%");
            aCallback(true);
        }

        public static void ReportScore(long aScore, string aBoard, Action<bool> aCallback)
        {
            if (!s_localUser.authenticated)
            {
                Debug.Log("ReportScore refused (not signed in): " + aBoard);
                aCallback(false);
                return;
            }

            s_scores.Add(new Score(aBoard, aScore));
            Debug.Log("Score reported: " + aScore + " to " + aBoard);
            aCallback(true);
        }

        public static void LoadAchievements(Action<IAchievement[]> aCallback)
        {
            aCallback(s_localUser.authenticated ? s_achievements.ToArray() : new IAchievement[0]);
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Achievements UI: " + s_achievements.Count + " achievements");
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboard UI: " + s_scores.Count + " scores");
        }

        //-----------------------------------------------------------
        //-----------------------------------------------------------
        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public string userName { get { return "Player"; } }

            /// <summary>
            /// Always signs in and answers true, whereas Unity's platforms can answer false.
            /// </summary>
            public void Authenticate(Action<bool> aCallback)
            {
                authenticated = true;
                Debug.Log("Signed in as local player: " + userName);
                aCallback(true);
            }
        }

        private class Achievement : IAchievement
        {
            public string id { get; private set; }
            public double percentCompleted { get; set; }
            public bool completed { get { return percentCompleted >= 100.0; } }

            public Achievement(string aId)
            {
                id = aId;
            }
        }

        private class Score : IScore
        {
            public string leaderboardID { get; private set; }
            public long value { get; private set; }

            public Score(string aLeaderboardId, long aValue)
            {
                leaderboardID = aLeaderboardId;
                value = aValue;
            }
        }
    }
}
