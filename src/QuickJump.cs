/*
 * Builds a selectable list of quick-play tracks and starts a run on the chosen one. Start
 * instantiates one entry per track from TrackData. RefreshTracks applies lock state and centres
 * the list on the last selection, and it runs from Update whenever myRefreshTracksFlag is set. The
 * static myLatestSelectedLevelIndex carries the selection between visits: OnEnable seeds it,
 * RefreshTracks snaps to it, and Update overwrites it every frame. Unity runs OnEnable before
 * Start, so deferring the refresh to Update ensures the entries exist first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class QuickJump : MonoBehaviour
{
    public GameObject myLevelPrefab;
    public CustomScrollRect2 myLevels;
    public GameObject myLevelContainer;
    /// <summary>
    /// Set by Start, OnEnable and UnlockAllLevels, then cleared by the next Update, so several
    /// requests in one frame give a single refresh.
    /// </summary>
    bool myRefreshTracksFlag;

    public GameObject myDebugUnlockAllLevels;
    public GameObject myDebugUnlockLevel;

    /// <summary>
    /// Entries in the order of the track array given to AddLevels; myLatestSelectedLevelIndex is
    /// checked against positions in this list.
    /// </summary>
    List<GameObject> myLevelObjectList = new List<GameObject>();
    /// <summary>
    /// -1 means nothing chosen yet; being static, the value survives the screen being disabled and
    /// re-enabled.
    /// </summary>
    public static int myLatestSelectedLevelIndex = -1;

	// Use this for initialization
	void Start ()
    {
        AddLevels(TrackData.Instance().GetTracks());
        myRefreshTracksFlag = true;
    }

    public void UnlockAllLevels()
    {
        TrackData.Instance().unlockAllQuickPlayTracks();
        myRefreshTracksFlag = true;
    }

    public void UnlockLevel()
    {
        int latestLevel = myLevels.GetItemSelectedIndex();
        TrackSaveData.unlockTrack(latestLevel);
        TrackSaveData.Save();
        // Refreshes at once, after saving, rather than waiting for the flag.
        RefreshTracks();
    }

    void AddLevels(Track[] aListOfTracks)
    {
        for (int i = 0; i<aListOfTracks.Length; ++i)
        {
            GameObject level = Instantiate(myLevelPrefab, myLevelContainer.transform);
            myLevelObjectList.Add(level);
            level.name = aListOfTracks[i].name;

            ComponentLevel cLevel = level.GetComponent<ComponentLevel>();
            cLevel.SetTrackReference(aListOfTracks[i]);
        }
    }

    void RefreshTracks()
    {
        for (int i = 0; i<myLevelObjectList.Count; ++i)
        {
            GameObject trackObject = myLevelObjectList[i];
            ComponentLevel cLevel = trackObject.GetComponent<ComponentLevel>();

            // Lock state is looked up by the track's own index, not by the entry's position in the
            // list.
            int index = cLevel.myTrackReference.GetTrackIndex();
            bool isLocked = TrackSaveData.isTrackLocked(index);

            cLevel.SetUnlockLevelBuyObject(isLocked);
            cLevel.SetLocked(isLocked);
            cLevel.SetPlace(0);
        }

        // Make sure it center on the latest selected level
        if (myLatestSelectedLevelIndex != -1 && myLatestSelectedLevelIndex < myLevelObjectList.Count)
        {
            // Reached only for indices 0 to Count-1: with 5 entries, an index of 7 or -1 leaves
            // the scroll where it was.
            myLevels.SnapScrollToChild(myLatestSelectedLevelIndex);
        }
    }

    void Update()
    {
        if (myRefreshTracksFlag)
        {
            myRefreshTracksFlag = false;
            RefreshTracks();
        }

        // Runs after any refresh in the same frame, so that refresh snapped to the previous value.
        myLatestSelectedLevelIndex = myLevels.GetItemSelectedIndex();
    }

    public void OnEnable()
    {
        // Get the latest track
        if (myLatestSelectedLevelIndex == -1)
        {
            myLatestSelectedLevelIndex = TrackData.Instance().getLatestQuickPlayTrackUnlocked();
        }

        myRefreshTracksFlag = true;
    }

    public void onPlayPressed()
    {
        int latestSelectedIndex = myLevels.GetItemSelectedIndex();
        // Stored before the lock check, so it is set even when the entry is locked and nothing
        // loads.
        GameHandler.Instance().SetQuickPlayLevelIndex(latestSelectedIndex);

        GameObject item = myLevels.GetItemSelected();
        ComponentLevel componentTrack = item.GetComponent<ComponentLevel>();
        Track track = componentTrack.myTrackReference;
        int trackSceneIndexID = track.trackSceneID;
        bool isLocked = componentTrack.isLocked();

        if (!isLocked)
        {
            // Sets quick-jump mode with no event, cup or tutorial, picks the track by its scene
            // id, then fades to the game scene.
            GameHandler.Instance().SetGameMode(GameHandler.GameMode.QUICK_JUMP);
            GameHandler.Instance().SetSkiEvent(null);
            GameHandler.Instance().SetSkiCup(null);

            TrackData.Instance().SetTutorial(false);
            TrackData.Instance().SetTrackFromSceneIndex(trackSceneIndexID);
            UIFEManager.Instance().FadeAndLoadScene((int)Globals.Scene.GAME);
        }
    }

    public void onBackPressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);
        UIFEManager.Instance().SetActiveScreen( UIFEManager.Screen.MAIN_MENU, false);
    }
}
