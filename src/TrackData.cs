/*
 * Holds the list of tracks and the index of the one in play, and turns a loaded track scene into
 * positions that other code can query. LoadTrack sends an analytics event, clears the found-marker
 * flags, picks which jump shows the spectator and loads the track's scene. FindData reads marker
 * objects from the current scene, destroys several of them once their positions are copied, and
 * places the K-point and personal-best line markers. The Has methods report which markers were
 * found, and the position and percentage getters read the stored positions. Unlock, record and
 * personal-best calls pass the current track index to TrackSaveData, whose list follows the same
 * track order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class TrackData : MonoBehaviour
{
    // static instance
    static TrackData s_instance = null;

    /// <summary>
    /// Filled by FindData from objects tagged ReplayCam; hasReplayCameras and getRandomReplayCamera
    /// read it.
    /// </summary>
    GameObject[] myReplayCameraObjects;

    /// <summary>
    /// Chosen by setRandomIntroCamera and read by getRandomReplayCamera.
    /// </summary>
    int myRandomReplayCameraIndex;

    GameObject myIntroCameraObject;

    public LineMarker myLineMarkerPrefab;

    /// <summary>
    /// These vectors are copied from scene markers. LoadTrack clears only the matching flags, so
    /// when a marker is missing the vector keeps its previous value, which is Vector3.zero on first
    /// use.
    /// </summary>
    Vector3 myEndOfRampPos = Vector3.zero;
    Vector3 myRampStartPos = Vector3.zero;
    Vector3 myAdvertScreenPos = Vector3.zero;
    Vector3 myHillKpos = Vector3.zero;
    Vector3 myFarLookLandPos = Vector3.zero;

    float mySpeedMultiplier = 1.0f;

    /// <summary>
    /// The order of this array defines the track index used by every method here and by the entries
    /// of TrackSaveData.data.
    /// </summary>
    public Track[] myTracks;
    public int myTrackIndex;

    bool myIsTutorial;
    bool myHasEndOfRampPos;
    Transform myPodiumSpawnTransform;
    bool myHasPodiumSpawnPos;
    bool myHasRampStartPos;
    GameObject myAdvertGameObject;
    bool myHasAdvertScreen;
    /// <summary>
    /// The K distance in track units, set by FindData and used as the divisor in
    /// GetPercentToKPoint.
    /// </summary>
    float myKDist;
    LineMarker myPersonalBestLineMarker;
    bool myHasSpectatorPoint;
    Transform mySpectatorTransform;
    /// <summary>
    /// Set at random in LoadTrack; EnableSpecator uses it to choose whether the spectator appears
    /// on jump 1 or jump 2.
    /// </summary>
    bool mySpectatorOnJump1;
    GameObject mySpectator;

    /// <summary>
    /// Static, so it is shared across instances. Awake resets it to zero.
    /// </summary>
    public static int myNumerOfDecentJumps;

    void Awake()
    {
        s_instance = this;
        myIntroCameraObject = null;
        myNumerOfDecentJumps = 0;
    }

    public static TrackData Instance()
    {
        return s_instance;
    }

    public Track[] GetTracks()
    {
        return myTracks;
    }

    public int GetTrackIndex(Track aTrack)
    {
        // Array.IndexOf returns -1 when the track is not in myTracks.
        return System.Array.IndexOf(myTracks, aTrack);
    }

    public string GetTrackName()
    {
        return myTracks[myTrackIndex].trackNameDisplay;

    }

    public SkiSocial.LeaderboardIndex GetTrackLeaderboard()
    {
        return myTracks[myTrackIndex].myLeaderboardIndex;
    }

    public int GetCurrentTrackIndex()
    {
        return myTrackIndex;
    }

	public float GetCurrentTrackKDist()
	{
		return myTracks[myTrackIndex].trackKDistance;
	}

    public float GetCurrentTrackRealReferenceKDist()
    {
        return myTracks[myTrackIndex].realReferenceKDistance;
    }

    public float GetCurentTrackKDistanceMultiplier()
    {
        // Ratio of real units to track units. For example, with trackKDistance 90 and
        // realReferenceKDistance 120 the result is 1.333, so a distance of 90 in the track becomes
        // 120 in real units.
        return myTracks[myTrackIndex].realReferenceKDistance / myTracks[myTrackIndex].trackKDistance;
    }

    public void unlockAllQuickPlayTracks()
    {
        for (int i = 0; i < myTracks.Length; i++)
        {
            // unlockTrack marks a save as pending, so the Save call below writes the file.
            TrackSaveData.unlockTrack(i);
        }
        TrackSaveData.Save();
    }

    public void unlockNextQuickPlayTrack()
    {
        // The last index the player selected in quick play.
        int selectedIndex = QuickJump.myLatestSelectedLevelIndex;

        // For example, with selectedIndex 3 the loop checks indices 3, 2 and 1. Index 0 is never
        // checked here.
        if ( selectedIndex > 0)
        {
            // Dont unlock a new one until you have played all prior tracks
            for (int index = selectedIndex; index > 0; index--)
            {
                if (TrackSaveData.isTrackLocked(index))
                {
                    return;
                }
            }
        }

        // Finds the lowest locked index, makes it the selected track, unlocks it and saves. The
        // loop then returns, so at most one track is unlocked per call.
        for (int i = 0; i < myTracks.Length; i++)
        {
            // go through all names and find out which one has been locked
            if( TrackSaveData.isTrackLocked(i))
            {
                if ( i+1 <= myTracks.Length)
                {
                    // if we havent reached the last track, unlock the next one and make it default
                    QuickJump.myLatestSelectedLevelIndex = i;
                    TrackSaveData.unlockTrack(i);
                    TrackSaveData.Save();


                }
                return;
            }
        }
    }

    public int getLatestQuickPlayTrackUnlocked()
    {
        // Returns the index just before the first locked track. For example, lock flags [false,
        // false, true] give 1. If track 0 is itself locked, the result is also 0.
        for (int i = 0; i < myTracks.Length; i++)
        {
            // go through all names and find out which one has been locked
            if (TrackSaveData.isTrackLocked(i))
            {
                // fouond the latest track unlocked
                if ( i == 0)
                {
                    return i;
                }
                else
                {
                    return (i - 1);
                }

            }
        }

        // if none of them are locked we will return the zero
        return 0;
    }


    public Sprite GetTrackUIImage(int aIndex)
    {
        return myTracks[aIndex].trackUIImage;
    }

    public bool isLocked(int aIndex)
    {
        return myTracks[aIndex].locked;
    }

    public Vector3 GetHillKPos()
    {
        return myHillKpos;
    }

    public float GetTrackSpeedMultiplier()
    {
        return myTracks[myTrackIndex].speedMultiplier;
    }


    public void updateHillRecord(float aDistance)
    {
       // TrackSaveData stores the distance only when it is strictly greater than the saved hill
       // record.
       TrackSaveData.CheckAndSetHillRecord(myTrackIndex, aDistance );
    }

    public void updatePersonalBest(float aDistance)
    {
        TrackSaveData.CheckAndSetPersonalBest(myTrackIndex, aDistance);
    }

    public Color getCentreCircleColor()
    {
        return myTracks[myTrackIndex].CentreCircleColor;
    }
    public Color getCentreCircleGreenColor()
    {
        return myTracks[myTrackIndex].CentreCircleGreenColor;
    }

    /// <summary>
    /// This red is fixed and does not depend on the track.
    /// </summary>
    public Color getCentreCircleRedColor()
    {
        return new Color(1, 0, 0, 1);
    }
   

    public Color getCentreCircleOuterColor()
    {
        return myTracks[myTrackIndex].CircleOutColor;
    }
    public Color getCentreCircleInnerColor()
    {
        return myTracks[myTrackIndex].CircleInColor;
    }

    public void FindData()
    {
        // Steps that depend on scene markers run in order. The intro camera sets the main camera
        // pose, the ramp start and end are read, and then the K line is placed relative to the
        // ramp end.
        myReplayCameraObjects = GameObject.FindGameObjectsWithTag("ReplayCam");

        myIntroCameraObject = GameObject.FindGameObjectWithTag("IntroCam");
        // The main camera takes the intro marker's position and rotation, and the marker is then
        // destroyed.
        if (myIntroCameraObject)
        {
            Camera.main.transform.position = myIntroCameraObject.transform.position;
            Camera.main.transform.rotation = myIntroCameraObject.transform.rotation;
            DestroyImmediate(myIntroCameraObject);
        }

        // StartPos and EndRamp are destroyed right after they are read, so their positions exist
        // only in the fields below.
        GameObject rampStartObject = GameObject.Find("StartPos");
        if (rampStartObject)
        {
            myRampStartPos = rampStartObject.transform.position;
            myHasRampStartPos = true;
            DestroyImmediate(rampStartObject);
        }
        else
        {
            Debug.Log("Could not find StartPos object for this track");
        }

        GameObject rampEndObject = GameObject.Find("EndRamp");
        if (rampEndObject)
        {
            myEndOfRampPos = rampEndObject.transform.position;
            myHasEndOfRampPos = true;
            DestroyImmediate(rampEndObject);
        }
        else
        {
            Debug.Log("Could not find EndOfRamp object for this track");
        }

        // The spectator is created only above quality level 0 and outside the tutorial.
        if (QualitySettings.GetQualityLevel() > 0 && !isTutorial())
        {
            GameObject spectatorGameObject = GameObject.FindGameObjectWithTag("Spectator");
            if (spectatorGameObject != null)
            {
                mySpectatorTransform = spectatorGameObject.transform;
                myHasSpectatorPoint = true;

                int suitIndex = SaveData.Instance().getSuitIndex();
                int skiIndex = SaveData.Instance().getSkisIndex();

                // Random.Range with int arguments excludes the upper bound, so the indices drawn
                // run from 0 to 5.
                int spectatorSuitIndex = Random.Range(0, 6); // we have 6 suite colours
                while (spectatorSuitIndex == suitIndex) // make sure he doesnt wear the same suit as the player
                {
                    spectatorSuitIndex = Random.Range(0, 6); // we have 6 suite colours
                }

                int spectatorSkiIndex = Random.Range(0, 6);
                while (spectatorSkiIndex == skiIndex) // make sure he doesnt use the same skis as the player
                {
                    spectatorSkiIndex = Random.Range(0, 6);
                }

                // The same suit index fills all four suit slots of the costume, and only the skis
                // differ.
                SkiJumperData.Costume spectatorCostume = new SkiJumperData.Costume(spectatorSuitIndex, spectatorSuitIndex,
                    spectatorSuitIndex, spectatorSuitIndex, spectatorSkiIndex);

                int spectatorNumber = 5;
                mySpectator = SkiJumperData.Instance().LoadNPCSkiJumper(spectatorNumber, spectatorCostume, mySpectatorTransform );
            }
        }



        // The scene's K-point object is removed, and the line marker below takes its place.
        GameObject kPointObject = GameObject.FindGameObjectWithTag("Kpoint");
        if (kPointObject)
        {
            DestroyImmediate(kPointObject);
        }

        float kDist = myTracks[myTrackIndex].trackKDistance;

        LineMarker kLine = Instantiate(myLineMarkerPrefab);
        // Init places the marker kDist from the ramp end and returns the position, which becomes
        // myHillKpos for GetHillKPos and GetPercentToKPoint.
        myHillKpos = kLine.Init(myEndOfRampPos, kDist, new Color(1, 0, 0, 0.75f));
        myKDist = kDist;

        GameObject podiumSpawnObject = GameObject.Find("PodiumSpawn");
        if (podiumSpawnObject)
        {
            myPodiumSpawnTransform = podiumSpawnObject.transform;
            myHasPodiumSpawnPos = true;
        }
        else
        {
            Debug.Log("Could not find PodiumSpawn object for this track");
        }

        // When no advert object is found, the flag is set to false explicitly, and the position
        // and object fields keep their previous values.
        GameObject advertGameObject = GameObject.FindGameObjectWithTag("Video");
        if (advertGameObject)
        {
            myAdvertGameObject = advertGameObject;
            myAdvertScreenPos = advertGameObject.transform.position;
            myHasAdvertScreen = true;

        }
        else
        {
            myHasAdvertScreen = false;

        }

        float personalBest = TrackSaveData.GetPersonalBest(myTrackIndex);
        // The personal-best line is created only when no cup is running. RefreshPersonalBestLine
        // then shows or hides it.
        if(GameHandler.Instance().GetSkiCup() == null)
        {
            myPersonalBestLineMarker = Instantiate(myLineMarkerPrefab);
            RefreshPersonalBestLine();
        }    
    }


    public void EnableSpecator(int aJumpNumber)
    {
        if (!mySpectator)
        {
            return;
        }

        // The spectator is shown on jump 1 when mySpectatorOnJump1 is true and on jump 2 when it
        // is false. Any other jump number hides it.
        if ( (aJumpNumber == 1 && mySpectatorOnJump1) || (aJumpNumber == 2 && !mySpectatorOnJump1))
        {
            mySpectator.SetActive(true);
        }
        else
        {
            mySpectator.SetActive(false);
        }

    }

    public void DisableSpectator()
    {
        if (!mySpectator)
        {
            return;
        }

        mySpectator.SetActive(false);
    }

    public void RefreshPersonalBestLine()
    {
        if(GameHandler.Instance().GetSkiCup() != null) { return; }

        float personalBest = TrackSaveData.GetPersonalBest(myTrackIndex);

        // A personal best of zero means no distance has been recorded, so the line is hidden.
        if (personalBest == 0.0f)
        {
            myPersonalBestLineMarker.gameObject.SetActive(false);
            return;
        }

        myPersonalBestLineMarker.gameObject.SetActive(true);

        float scalar = myTracks[myTrackIndex].trackKDistance / myTracks[myTrackIndex].realReferenceKDistance;
        myPersonalBestLineMarker.Init(myEndOfRampPos, personalBest * scalar, new Color(1, 1, 0, 0.75f));

    }

    public bool hasReplayCameras()
    {
        return myReplayCameraObjects.Length > 0;
    }

    public void setRandomIntroCamera()
    {
        // Gives an index from 0 to count minus 1. With no cameras it gives 0, so check
        // hasReplayCameras before calling getRandomReplayCamera.
        myRandomReplayCameraIndex = Random.Range(0, myReplayCameraObjects.Length);
    }

    public Transform getRandomReplayCamera()
    {
        return myReplayCameraObjects[myRandomReplayCameraIndex].transform;
    }

    public bool HasPodiumSpawn()
    {
        return myHasPodiumSpawnPos;
    }

    public bool HasStartPos()
    {
        return myHasRampStartPos;
    }

    public bool HasEndOfRampPos()
    {
        return myHasEndOfRampPos;
    }

    public bool HasAdvertScreen()
    {
        return myHasAdvertScreen;
    }

    public Vector3 GetRampStartPos()
    {
        return myRampStartPos;
    }

    public Vector3 GetRampEndPos()
    {
        return myEndOfRampPos;
    }

    public float GetDistanceToRampEnd(Vector3 aPosition)
    {
        return (aPosition - myEndOfRampPos).magnitude;
    }

    public float GetPercentageAlongRamp(Vector3 aPosition)
    {
        // For example, with a ramp 100 long and a point 25 from the end, this returns 1 minus
        // 0.25, which is 0.75. Distances beyond the ramp length clamp the result to 0.
        float distanceFromStart = (myEndOfRampPos - myRampStartPos).magnitude;

        float distanceFromEnd = (myEndOfRampPos - aPosition).magnitude;

        float percentFromEnd = Mathf.Clamp((distanceFromEnd / distanceFromStart), 0, 1);

        return 1.0f - percentFromEnd;

    }

    /// <summary>
    /// Uses straight-line distance to the K position. For example, with myKDist 90 and a point 30
    /// away, this returns 1 minus 0.333, about 0.667. A point 90 or more away gives 0, on either
    /// side of the K point.
    /// </summary>
    public float GetPercentToKPoint(Vector3 aPosition)
    {
        float curDist = (myHillKpos - aPosition).magnitude;

        float curKpointPercent = Mathf.Clamp((curDist / myKDist), 0, 1);

        return 1.0f - curKpointPercent;

    }

    public GameObject GetAdvertGameObject()
    {
        return myAdvertGameObject;
    }

    public Vector3 GetAdvertPos()
    {
        return myAdvertScreenPos;
    }

    public Transform GetPodiumTransform()
    {
        return myPodiumSpawnTransform;
    }

    public void SetTutorial(bool aFlag)
    {
        myIsTutorial = aFlag;
    }

    public bool isTutorial()
    {
        return myIsTutorial;
    }

    public void SetTrackFromSceneIndex(int aSceneIndex)
    {
        int trackIndex = -1;
        // The first track whose scene ID matches is used. With no match, the current index stays
        // unchanged and a message is logged.
        for (int i = 0; i < myTracks.Length; i++)
        {
            if (myTracks[i].trackSceneID == aSceneIndex)
            {
                trackIndex = i;
                break;
            }
        }

        if (trackIndex >= 0)
        {
            myTrackIndex = trackIndex;
        }
        else
        {
            Debug.Log("TrackData:Could not find track index from scene index");
        }
    }

    public void SetTrack(int aIndex)
    {
        // Only the upper bound is checked here. An index at or past the end is logged and the
        // current index is kept.
        if (aIndex < myTracks.Length)
        {
            myTrackIndex = aIndex;
        }
        else
        {
            Debug.Log("TrackData:SetTrack Track Index is out of range");
        }
    }
    
    public void LoadTrack()
    {
        LoadTrack(myTrackIndex);
    }
    

    public void LoadTrack(int aIndex)
    {
        // These values are gathered for both analytics events below.
        int totalSP = SaveData.Instance().getSP();
        int totalCash = SaveData.Instance().getCash();
        int level = (int)SkiCareer.getLevel();
        string controls = (SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_CASUAL) ? "casual" : "pro";
        string userName = SaveData.Instance().getProfileUsername();
        string trackName = myTracks[aIndex].trackNameDisplay;
        
        // An active cup sends the cup event. Otherwise a non-tutorial run sends the quick play
        // event, and a tutorial without a cup sends nothing.
        if (GameHandler.Instance().GetSkiCup() != null)
        {
            // track the analytic event
            string cup = GameHandler.Instance().GetCupString(GameHandler.Instance().GetSkiCup().getCupType());
            int cupComplete = GameHandler.Instance().GetSkiCup().GetCupCompletePercent();
            int cupIndex = GameHandler.Instance().GetSkiCup().GetNumEventsComplete();

            string customEventName = "Cup Event Started";
            var analyticsCupDictionary = new Dictionary<string, object>();
            analyticsCupDictionary.Add("Cup", cup);
            analyticsCupDictionary.Add("User", userName);
            analyticsCupDictionary.Add("percent Complete", cupComplete );
            analyticsCupDictionary.Add("Event Index", cupIndex );
            analyticsCupDictionary.Add("Track Name" , trackName);
            analyticsCupDictionary.Add("Controls", controls);
            analyticsCupDictionary.Add("Total SP", totalSP);
            analyticsCupDictionary.Add("Total Cash", totalCash);
            analyticsCupDictionary.Add("Level", level);
            Analytics.CustomEvent(customEventName, analyticsCupDictionary);

        }
        else if (!myIsTutorial)
        {
            // track the analytic event
            int trackindex = GameHandler.Instance().GetQuickPlayLevelIndex();
            string customEventName = "Quick Play Event Started";
            var analyticsQquickPlayDictionary = new Dictionary<string, object>();
            analyticsQquickPlayDictionary.Add("User", userName);
            analyticsQquickPlayDictionary.Add("Track Index", trackindex);
            analyticsQquickPlayDictionary.Add("Track Name", trackName);
            analyticsQquickPlayDictionary.Add("Controls", controls);
            analyticsQquickPlayDictionary.Add("Total SP", totalSP);
            analyticsQquickPlayDictionary.Add("Total Cash", totalCash);
            analyticsQquickPlayDictionary.Add("Level", level);

            Analytics.CustomEvent(customEventName, analyticsQquickPlayDictionary);
        }


        // Clears the marker flags so that they stay false until FindData finds the markers again.
        // The position vectors are not cleared.
        myPersonalBestLineMarker = null;
        myHasSpectatorPoint = false;
        myHasAdvertScreen = false;
        myHasEndOfRampPos = false;
        myHasRampStartPos = false;
        myHasPodiumSpawnPos = false;

        // Places the spectator on jump 1 or jump 2 with roughly equal chance.
        if (Random.Range(0.0f, 100.0f) > 50.0f)
        {
            mySpectatorOnJump1 = true;
        }
        else
        {
            mySpectatorOnJump1 = false;
        }


        // The scene to load comes from the track's trackSceneID, not from the array index.
        if (aIndex < myTracks.Length)
        {
            myTrackIndex = aIndex;
            int sceneID = myTracks[myTrackIndex].trackSceneID;
            UnityEngine.SceneManagement.SceneManager.LoadScene(sceneID);
        }
        else
        {
            Debug.Log("TrackData:LoadTrack Track Index is out of range");
        }
    }
}
