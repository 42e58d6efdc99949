// Stand-in for the hill assets (Track), the trackData/cupData prefab contents and the level list item prefabs.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Parts
{
    [Serializable]
    public class HillEntry
    {
        public string name;
        public string trackNameDisplay;
        public float k;
        public float hs;
        public string leaderboard;
    }

    [Serializable]
    public class HillsFile
    {
        public HillEntry[] hills;
        public int[] continentalCup;
        public int[] worldCup;
        public int[] fourHills;
        public int[] skiFlying;
        public int[] teamTour;
    }

    /// <summary>Makes the Track assets from Resources/Hills.json and gives TrackData and CupData the same objects.</summary>
    public static void FillHills(TrackData aTrackData, CupData aCupData)
    {
        HillsFile file = JsonUtility.FromJson<HillsFile>(Resources.Load<TextAsset>("Hills").text);
        Track[] tracks = new Track[file.hills.Length];
        for (int i = 0; i < tracks.Length; i++)
        {
            HillEntry hill = file.hills[i];
            Track track = ScriptableObject.CreateInstance<Track>();
            track.name = hill.name;
            track.trackNameDisplay = hill.trackNameDisplay;
            track.trackKDistance = hill.k;
            // Both K distances take the hill's single k value here, so they never differ in this
            // stub.
            track.realReferenceKDistance = hill.k;
            // Scene IDs are fixed by list position: the first hill gets scene 3, the next 4, and
            // so on.
            track.trackSceneID = 3 + i;
            track.speedMultiplier = 1.0f;
            track.trackUIImage = new Sprite();
            // Only the first hill in the file starts unlocked.
            track.locked = i != 0;
            track.hillRecord = hill.hs;
            track.personalBest = 0.0f;
            track.myLeaderboardIndex = (SkiSocial.LeaderboardIndex)Enum.Parse(typeof(SkiSocial.LeaderboardIndex), hill.leaderboard);
            track.CentreCircleColor = new Color(1.0f, 1.0f, 1.0f, 0.75f);
            track.CentreCircleGreenColor = new Color(0.0f, 1.0f, 0.0f, 0.75f);
            track.CircleInColor = new Color(1.0f, 1.0f, 1.0f, 0.5f);
            track.CircleOutColor = new Color(0.0f, 0.0f, 0.0f, 0.5f);
            tracks[i] = track;
        }
        aTrackData.myTracks = tracks;
        // Each cup entry is an index into the hills list, so the cups hold the very Track objects
        // given to TrackData.
        aCupData.myContinentalCupTracks = Array.ConvertAll(file.continentalCup, i => tracks[i]);
        aCupData.myWorldCupTracks = Array.ConvertAll(file.worldCup, i => tracks[i]);
        aCupData.myFourHillsTracks = Array.ConvertAll(file.fourHills, i => tracks[i]);
        aCupData.mySkiFlyingTracks = Array.ConvertAll(file.skiFlying, i => tracks[i]);
        aCupData.myTeamTourTracks = Array.ConvertAll(file.teamTour, i => tracks[i]);
    }

    /// <summary>The list item of the quick-play and cup level lists.</summary>
    public static GameObject LevelItemPrefab()
    {
        GameObject root = new GameObject("Level");
        root.AddComponent<RectTransform>();
        ComponentLevel level = root.AddComponent<ComponentLevel>();
        level.myTrackName = HillsUIChild(root, "TrackName").AddComponent<Text>();
        level.myTrackImage = HillsUIChild(root, "TrackImage").AddComponent<Image>();
        level.myPlaceText = HillsUIChild(root, "Place").AddComponent<Text>();
        level.myLockObject = HillsUIChild(root, "Lock");
        level.myLockObject.AddComponent<Image>();
        level.myUnlockLevelBuyObject = HillsUIChild(root, "UnlockLevelBuy");
        level.myUnlockLevelBuyObject.AddComponent<Image>();
        return EngineHost.Prefab(root);
    }

    /// <summary>One cup tile of the career menu: a fill bar and its percent label.</summary>
    public static GameObject CareerMenuItemPrefab()
    {
        GameObject root = new GameObject("CareerMenuItem");
        root.AddComponent<RectTransform>();
        ComponentCareerMenuItem item = root.AddComponent<ComponentCareerMenuItem>();
        item.myProgressBar = HillsUIChild(root, "ProgressBar").AddComponent<Image>();
        item.myProgressBar.type = Image.Type.Filled;
        item.myProgressText = HillsUIChild(root, "ProgressText").AddComponent<Text>();
        return EngineHost.Prefab(root);
    }

    static GameObject HillsUIChild(GameObject aParent, string aName)
    {
        GameObject go = new GameObject(aName);
        go.AddComponent<RectTransform>();
        go.transform.SetParent(aParent.transform, false);
        return go;
    }
}
