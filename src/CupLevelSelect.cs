/*
 * Builds and runs the event list for one cup: OnEnable rebuilds the level items when the cup
 * chosen through SetCupForEntry differs from the one last shown, and Update then refreshes each
 * item's place and lock state and snaps the scroll to the latest unlocked event. Each frame Update
 * follows the selected item, updating the title, completion bar and standings when its cup type
 * changes, and sets the play button to play, locked, retry or finished. Playing stores the cup and
 * event in static fields and GameHandler before loading the game scene, so returning reuses the
 * same list; the simulate methods generate jump results instead of playing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class CupLevelSelect : MonoBehaviour
{
    public GameObject myLevelPrefab;
    public Text myTitleText;
    public CustomScrollRect2 myLevels;
    public GameObject myLevelContainer;
    public Text myDebugText;
    public GameObject myPlayButton;
    public Text myPlayButtonText;

    public GameObject myPercentCompleteObject;
    public Image myPercentCompleteBar;

    public GameObject mySimulateCupButton;
    public GameObject mySimulateEventButton;

    /// <summary>
    /// Static so the choice survives leaving and reloading the screen; OnEnable reads it to decide
    /// which cup to show.
    /// </summary>
    public static SkiCup.SkiCupType mySavedScreenCup = 0;
    /// <summary>
    /// Scroll target used by RefreshLevels when no item in the list is unlocked.
    /// </summary>
    static int mySavedEventIndex = 0;

    List<GameObject> myLevelObjectList = new List<GameObject>();
    /// <summary>
    /// Cup whose items are currently built; OnEnable compares it with mySavedScreenCup to avoid
    /// rebuilding the same list.
    /// </summary>
    SkiCup.SkiCupType myCurrentScreenCup = SkiCup.SkiCupType.SKI_CUP_INVALID;

    /// <summary>
    /// Cup of the last selected item seen by Update; setting it to SKI_CUP_INVALID forces the next
    /// Update to refresh the title, bar and standings.
    /// </summary>
    SkiCup.SkiCupType mySelectedScreenCup = SkiCup.SkiCupType.SKI_CUP_INVALID;

    int mySelectedEventIndex;
    /// <summary>
    /// Set when the item list was just rebuilt; Update then calls myLevels.Init and RefreshLevels
    /// once and clears it.
    /// </summary>
    bool myInitLevelsFlag = false;

    public TopStandings myTopStandings;

    void Start()
    {
    }


    public static void SetCupForEntry(SkiCup.SkiCupType aCup)
    {
        mySavedScreenCup = aCup;
        mySavedEventIndex = 0;
    }

    /// <summary>
    /// Adds one item per track from aStartIndex up to but not including aEndIndex; the event index
    /// stored is the position in aListOfTracks, not in the combined list, so split ranges of one
    /// cup keep that cup's own numbering.
    /// </summary>
    void AddLevels(Track[] aListOfTracks, int aStartIndex, int aEndIndex, SkiCup.SkiCupType aEventCupType)
    {
        for (int i = aStartIndex; i < aEndIndex; i++)
        {
            GameObject go = Instantiate(myLevelPrefab, myLevelContainer.transform);
            myLevelObjectList.Add(go);
            go.name = aListOfTracks[i].name;
            ComponentLevel level = go.GetComponent<ComponentLevel>();
            level.SetTrackReference(aListOfTracks[i]);
            level.SetCupType(aEventCupType);
            level.SetEventIndex(i);
        }
    }

    /// <summary>
    /// Copies each item's best position and lock state from the career event it points to, then
    /// scrolls.
    /// </summary>
    void RefreshLevels()
    {
        for (int i = 0; i < myLevelObjectList.Count; i++)
        {
            GameObject go = myLevelObjectList[i];
            ComponentLevel level = go.GetComponent<ComponentLevel>();

            //set place
            SkiEvent skiEvent = SkiCareer.getCupEvent(level.GetCupType(), level.GetEventIndex());
            int place = skiEvent.myBestPosition;
            level.SetPlace(place);

            // is locked?
            bool locked = skiEvent.isLocked();
            level.SetLocked(locked);

            level.SetUnlockLevelBuyObject(false);
        }
        // Runs after the loop because FindLatestUnlockedEvent reads the lock state just written to
        // the items.
        int latestUnlockedEvent = FindLatestUnlockedEvent();
        if(latestUnlockedEvent == -1)
        {
            myLevels.SnapScrollToChild(mySavedEventIndex);
        }
        else
        {
            myLevels.SnapScrollToChild(latestUnlockedEvent);
        }
    }

    private void OnEnable()
    {
        mySimulateCupButton.SetActive(false);
        mySimulateEventButton.SetActive(false);

        FECharacter.GetFeCharacter().gameObject.SetActive(false);

        myTitleText.text = GameHandler.Instance().getGameModeTitleText();

        //decide on cup to display
        SkiCup.SkiCupType screenCup = mySavedScreenCup;

        //rebuild levels only on new cup type
        if (myCurrentScreenCup != screenCup)
        {
            // The old items are destroyed and the list cleared before the new cup's tracks are
            // added, so the rebuilt list holds only the new cup's items.
            myLevels.RemoveChildObjects();

            for (int i = 0; i < myLevelObjectList.Count; i++)
            {
                Destroy(myLevelObjectList[i]);
            }
            myLevelObjectList.Clear();

            switch (screenCup)
            {
                case SkiCup.SkiCupType.CONTINENTAL_CUP:
                    AddLevels(
                CupData.Instance().GetContinentalCupTracks(), 0, CupData.Instance().GetNumContinentalCupTracks(), 
                SkiCup.SkiCupType.CONTINENTAL_CUP);

                    break;

                case SkiCup.SkiCupType.WORLD_CUP:

                    // The World Cup list interleaves other cups: World Cup tracks 0 to 8, all Four
                    // Hills tracks, the first ski flying track, World Cup 9 to 12, the remaining
                    // ski flying tracks, all team tour tracks, then World Cup 13 to 20. Each item
                    // keeps its own cup type and that cup's event index.
                    AddLevels(
                CupData.Instance().GetWorldCupTracks(), 0, 9,
                SkiCup.SkiCupType.WORLD_CUP);

                    AddLevels(
                CupData.Instance().GetFourHillsTracks(), 0, CupData.Instance().GetNumFourHillsTracks(),
                SkiCup.SkiCupType.TOURNAMENT_CUP);

                    AddLevels(
                CupData.Instance().GetSkiFlyingTracks(), 0, 1,
                            SkiCup.SkiCupType.SKI_FLYING_CUP);

                    AddLevels(
                CupData.Instance().GetWorldCupTracks(), 9, 13,
                SkiCup.SkiCupType.WORLD_CUP);

                    AddLevels(
                    CupData.Instance().GetSkiFlyingTracks(), 1, CupData.Instance().GetNumSkiFlyingTracks(),
                            SkiCup.SkiCupType.SKI_FLYING_CUP);

                    AddLevels(
                CupData.Instance().GetTeamTourTracks(), 0, CupData.Instance().GetNumTeamTourTracks(),
                SkiCup.SkiCupType.TEAM_TOUR_CUP);

                    AddLevels(
                CupData.Instance().GetWorldCupTracks(), 13, 21,
                SkiCup.SkiCupType.WORLD_CUP);

                    break;

                case SkiCup.SkiCupType.TOURNAMENT_CUP:
                    AddLevels(CupData.Instance().GetFourHillsTracks(), 0, CupData.Instance().GetNumFourHillsTracks(),
                        SkiCup.SkiCupType.TOURNAMENT_CUP);
                    break;

                case SkiCup.SkiCupType.SKI_FLYING_CUP:
                    AddLevels(CupData.Instance().GetSkiFlyingTracks(), 0, CupData.Instance().GetNumSkiFlyingTracks(),
                        SkiCup.SkiCupType.SKI_FLYING_CUP);
                    break;

                case SkiCup.SkiCupType.TEAM_TOUR_CUP:
                    AddLevels(CupData.Instance().GetTeamTourTracks(), 0, CupData.Instance().GetNumTeamTourTracks(),
                        SkiCup.SkiCupType.TEAM_TOUR_CUP);

                    break;
            }

            myInitLevelsFlag = true;
        }


        myCurrentScreenCup = screenCup;


        // After a rebuild the refresh waits for Update, which first calls myLevels.Init on the new
        // items; otherwise the existing items are refreshed now.
        if (!myInitLevelsFlag)
        {
            RefreshLevels();
        }


        if (!SkiCareer.getSeason().CheckForCompleteCup())
        {
            SkiCareer.getSeason().CheckToUnlockCups();
        }

    }

    void SetPercentCompleted(int aPercent)
    {
        // For example 45 gives a fill of 0.45 and the label 45%; 130 clamps the fill to 1.0 and
        // shows 100%.
        float fraction = Mathf.Clamp(aPercent * 0.01f, 0.0f, 1.0f);
        myPercentCompleteBar.fillAmount = fraction;
        aPercent = Mathf.Min(aPercent, 100);
        myPercentCompleteObject.GetComponentInChildren<Text>().text = aPercent + "%";

    }




    /// <summary>
    /// Simulates every item except the last one in the list, in list order. Locked items are
    /// skipped by SimulateJump, and since each call ends in RefreshLevels, lock states are reread
    /// between items.
    /// </summary>
    public void simulateCup()
    {
        for (int i = 0; i < (myLevelObjectList.Count -1); i++)
        {
            GameObject go = myLevelObjectList[i];
            ComponentLevel level = go.GetComponent<ComponentLevel>();
            SimulateJump(level, i);
        }

        // Resetting this makes the next Update refresh the title, completion bar and standings
        // with the new results.
        mySelectedScreenCup = SkiCup.SkiCupType.SKI_CUP_INVALID;

        //Reload after notification if
        if (!SkiCareer.getSeason().CheckForCompleteCup())
        {
            SkiCareer.getSeason().CheckToUnlockCups();
        }
        
    }




    public void SimulateSelected()
    {
        GameObject go = myLevels.GetItemSelected();
        ComponentLevel level = go.GetComponent<ComponentLevel>();
        bool locked = level.isLocked();

        if (locked)
            return;

        int selectedEventIndex = myLevels.GetItemSelectedIndex();
        SimulateJump(level, selectedEventIndex);

        mySelectedScreenCup = SkiCup.SkiCupType.SKI_CUP_INVALID;
        // Keeps the simulated item as the scroll fallback for RefreshLevels.
        mySavedEventIndex = selectedEventIndex;


        //Reload after notification
        if (!SkiCareer.getSeason().CheckForCompleteCup())
        {
            SkiCareer.getSeason().CheckToUnlockCups();
        }


    }


    /// <summary>
    /// Fakes both rounds of a jump for an unlocked event: GameHandler gets the cup and event, two
    /// lengths are drawn near the hill's K-point distance, the flight statistics are updated, and
    /// GameHandler scores round 1 then round 2. The level list and standings are refreshed even
    /// when the event is locked.
    /// </summary>
    public void SimulateJump(ComponentLevel aSelectedComponent, int aSelectedEventIndex)
    {
        Track track = aSelectedComponent.myTrackReference;
        int levelBuildindex = track.trackSceneID;
        bool locked = aSelectedComponent.isLocked();

        SkiCup cup = SkiCareer.getSkiCup(aSelectedComponent.GetCupType());

        if (!locked)
        {
            int eventIndex = aSelectedComponent.GetEventIndex();

            GameHandler.Instance().SetSkiCup(cup);

            SkiEvent skiEvent = cup.getEvent(eventIndex);

            GameHandler.Instance().SetSkiEvent(skiEvent);

            // The K-point distance of the simulated event's hill.
            float kPointDist = track.realReferenceKDistance;


            // Example: a fraction of 0.5 gives min 0.9 and max 0.91, so on a K-point of 120 each
            // length lies between 108 and 109.2.
            float levelFraction = SkiCareer.getLevel() / 60;  //based off 60 as pro level
            float minScaler = 0.8f + levelFraction * 0.2f;
            float maxScaler = 0.81f + levelFraction * 0.2f;

            float scaleOut = 1.0f;
            float scaleIn = 1.0f;
            float clickScale = 1.0f;

            JumpResult jumpResult = new JumpResult();


            // Random.Range with floats may return either bound, and the two rounds are drawn
            // independently.
            float length1 = UnityEngine.Random.Range(kPointDist * minScaler, kPointDist * maxScaler);
            float length2 = UnityEngine.Random.Range(kPointDist * minScaler, kPointDist * maxScaler);

            jumpResult.SetResult(1, length1, kPointDist, scaleOut, scaleIn, clickScale, 1f, false);
            jumpResult.SetResult(2, length2, kPointDist, scaleOut, scaleIn, clickScale, 1f, false);

            SaveData.Instance().StatsIncreaseTotalFlightDistance(length1);
            SaveData.Instance().StatsIncreaseTotalFlightDistance(length2);

            SaveData.Instance().StatsSetLongestJump(length1);
            SaveData.Instance().StatsSetLongestJump(length2);

            Debug.Log("Simulating Track: " + aSelectedComponent.myTrackName.text);
            // The round numbers passed here match the SetResult calls above.
            GameHandler.Instance().CalculateJumpResults(jumpResult, 1);
            GameHandler.Instance().CalculateJumpResults(jumpResult, 2);

        }
        else
        {
            Debug.Log("Not Simulated Track (locked): " + aSelectedComponent.myTrackName.text);
        }

        RefreshLevels();

        myTopStandings.Refresh(cup);
    }


    /// <summary>
    /// Scans from the end, so it returns the list position of the last unlocked item, or -1 when
    /// all are locked or the list is empty.
    /// </summary>
    int FindLatestUnlockedEvent()
    {
        for (int i = (myLevelObjectList.Count -1); i >= 0; i--)
        {
            GameObject go = myLevelObjectList[i];
            ComponentLevel level = go.GetComponent<ComponentLevel>();
            if (!level.isLocked())
            {
                return i;
            }
        }
        return -1; //for scroll refresh

    }



    void Update()
    {

        if (myInitLevelsFlag)
        {
            myInitLevelsFlag = false;
            myLevels.Init();
            RefreshLevels();
        }



        // this prevents the datastore being hit every frame
        GameObject go = myLevels.GetItemSelected();
        ComponentLevel level = go.GetComponent<ComponentLevel>();

        // The cup lookup, percent and standings refresh run only when the selected item belongs to
        // a different cup than last frame; moving within one cup does not redo them.
        if (level.GetCupType() != mySelectedScreenCup)
        {
            mySelectedScreenCup = level.GetCupType();
            mySelectedEventIndex = level.GetEventIndex();
            myTitleText.text = GameHandler.Instance().GetCupString(mySelectedScreenCup);

            int percentComplete = SkiCareer.getSkiCup(mySelectedScreenCup).GetCupCompletePercent();
            SetPercentCompleted(percentComplete);

            myTopStandings.Refresh(SkiCareer.getSkiCup(mySelectedScreenCup));
        }

        bool locked = level.isLocked();
        if (locked)
        {
            SetPlayState(PlayState.STATE_LOCKED);
            return;
        }
        else
        {
            
            SkiCup cup = SkiCareer.getSkiCup(level.GetCupType());
            int eventIndex = level.GetEventIndex();
            SkiEvent skiEvent = cup.getEvent(eventIndex);

            //Button should read "Retry?" Any event where they have any points and the cup has been won before is set to retry
            // this is if the player doesn't save their points from the end of a cup, they can replay it to get more points and finish the cup
            if (cup.hasNotifiedAsComplete() && skiEvent.myPoints > 0.0f )
            {
                SetPlayState(PlayState.STATE_RETRY);
            }
            else if(!cup.hasNotifiedAsComplete() && skiEvent.myPoints > 0.0f)
            {
                // An event with points in a cup not yet notified as complete shows finished, and
                // the button is disabled so it can't be played again from here.
                SetPlayState(PlayState.STATE_FINISHED);
            }
            else
            {
                SetPlayState(PlayState.STATE_PLAY);
            }
        }

    }

    public void onBackPressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        UIFEManager.Instance().SetActiveScreen(UIFEManager.Screen.CAREER_MENU);
    }

    /// <summary>
    /// Does nothing for a locked item. Otherwise it remembers the cup and event so a return finds
    /// the same list without a rebuild, gives GameHandler the cup and event, sets the track from
    /// its scene index and fades into the game scene.
    /// </summary>
    public void onPlayPressed()
    {

        GameObject go = myLevels.GetItemSelected();
        ComponentLevel level = go.GetComponent<ComponentLevel>();

        Track track = level.myTrackReference;
        int levelBuildindex = track.trackSceneID;

        bool locked = level.isLocked();
        if (!locked)
        {
            TrackData.Instance().SetTutorial(false);
            SkiCup cup = SkiCareer.getSkiCup(level.GetCupType());
            int eventIndex = level.GetEventIndex();

            // Storing myCurrentScreenCup means OnEnable sees the same cup on return and only
            // refreshes the existing items.
            mySavedScreenCup = myCurrentScreenCup;
            mySavedEventIndex = eventIndex;

            GameHandler.Instance().SetSkiCup(cup);

            SkiEvent skiEvent = cup.getEvent(eventIndex);

            GameHandler.Instance().SetSkiEvent(skiEvent);

            TrackData.Instance().SetTrackFromSceneIndex(levelBuildindex);

            UIFEManager.Instance().FadeAndLoadScene((int)Globals.Scene.GAME);
        }

    }

    void SetPlayState(PlayState aPlayState)
    {
        switch (aPlayState)
        {
            case PlayState.STATE_PLAY:
                myPlayButton.GetComponent<Button>().interactable = true;
                myPlayButtonText.text = LocalizedTextManager.Instance().GetString("TEXT_MENU_PLAY");
                break;
            case PlayState.STATE_LOCKED:
                myPlayButton.GetComponent<Button>().interactable = false;
                myPlayButtonText.text = LocalizedTextManager.Instance().GetString("TEXT_MENU_LOCKED");
                break;
            case PlayState.STATE_RETRY:
                myPlayButton.GetComponent<Button>().interactable = true;
                myPlayButtonText.text = LocalizedTextManager.Instance().GetString("TEXT_MENU_RETRY");
                break;
            case PlayState.STATE_FINISHED:
                // Finished disables the button just like locked, with its own label.
                myPlayButton.GetComponent<Button>().interactable = false;
                myPlayButtonText.text = LocalizedTextManager.Instance().GetString("TEXT_MENU_FINISHED");
                break;
        }
    }

    public enum PlayState
    {
        STATE_PLAY,
        STATE_LOCKED,
        STATE_RETRY,
        STATE_FINISHED
    }
}
