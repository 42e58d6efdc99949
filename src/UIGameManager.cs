/*
 * Runs the in-game UI screens held in the inherited myScreens array, which the Screen enum values
 * index. One instance registers itself in Awake and clears itself in OnDestroy, so Instance()
 * returns null outside that span. One full screen and one overlay are tracked by index, with -1
 * meaning none. Opening an overlay closes the previous overlay and takes input focus from the
 * active full screen, and closing it gives the focus back. Closing a full screen does not
 * deactivate it here; it broadcasts OnMessageClose so slide effects animate out.
 */
using UnityEngine;

public class UIGameManager : UIManager
{
    public GameObject myStatisticsPrefab;
    bool myStatisticsInstantiatedFlag = false;

    /// <summary>
    /// Instantiates the statistics prefab under this transform into the OVERLAY_STATS slot on the
    /// first call only; later calls return at once.
    /// </summary>
    public void InstantaiteStatisticsScreen()
    {
        if (myStatisticsInstantiatedFlag)
        {
            return;
        }

        myStatisticsInstantiatedFlag = true;

        myScreens[(int)UIGameManager.Screen.OVERLAY_STATS] = GameObject.Instantiate(myStatisticsPrefab, transform);
    }

    public enum Screen
    {
        // full screens
        QUICK_JUMP_RESULTS = 0,
        PAUSE_SCREEN = 1,
        JUMP_INTRO = 2,
        JUMP_RESULTS = 3,
        REPLAY_BAR = 4,
        TUTORIAL_RESULTS = 5,
        TRACK_INTRO = 6,
        PODIUM = 7,
        CUP_RESULTS = 8,
        CUP_RESULTS_LEADERBOARD = 9,
        // Overlay screens
        OVERLAY_STATS = 10
    }
    public enum GameMode
    {
        QUICK_JUMP
    }

    static UIGameManager s_instance = null;
    public static bool hasInstance()
    {
        if (UIGameManager.s_instance == null)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    void Awake()
    {
        UIGameManager.s_instance = this;
    }

    void OnDestroy()
    {
        UIGameManager.s_instance = null;
    }

    int myActiveOverlayScreenIndex = -1;
    int myActiveScreenIndex = -1;

    public static UIGameManager Instance()
    {
        return(UIGameManager.s_instance);
    }

    // Use this for initialization
    void Start()
    {
        myActiveScreenIndex = -1;
        myActiveOverlayScreenIndex = -1;
    }

    public void FadeAndSwitchScreens(UIGameManager.Screen aScreenToSwitchOff, UIGameManager.Screen aScreenToSwitchOn)
    {
        StartCoroutine(FadeAndSwitchScreensAsync((int)aScreenToSwitchOff, (int)aScreenToSwitchOn));
    }

    public void FadeAndLoadScene(int aSceneIndex)
    {
        StartCoroutine(FadeAndLoadSceneAsync(aSceneIndex));
    }

    public void SendScreenMesssage(UIGameManager.Screen aScreenIndex, string aMessage)
    {
        // SendMessage is called without options, so Unity logs an error if nothing on that object
        // handles aMessage.
        myScreens[(int)aScreenIndex].gameObject.SendMessage(aMessage);
    }

    public bool isScreenEnabled(UIGameManager.Screen aScreenIndex)
    {
        return(myScreens[(int)aScreenIndex].gameObject.activeSelf);
    }

    public void EnableScreen(UIGameManager.Screen aScreenIndex, bool aState, bool aAutoEnablePauseOnClose = true)
    {
        if (aState)
        {
            // Only opening a full screen records it as active; closing one leaves this index
            // unchanged.
            myActiveScreenIndex = (int) aScreenIndex;
            myScreens[(int) aScreenIndex].gameObject.SetActive(true);
            Hud.Instance().DisablePause();
            Hud.Instance().DisableWind();
        }
        else
        {
            // The 0.5 reaches each OnMessageClose as the slide-out time; DontRequireReceiver lets
            // objects without slide effects ignore it.
            myScreens[(int)aScreenIndex].gameObject.BroadcastMessage("OnMessageClose", 0.5f, SendMessageOptions.DontRequireReceiver);
                        
            if (aAutoEnablePauseOnClose)
            {
                Hud.Instance().EnablePause();
                Hud.Instance().EnableWind();
            }
        }
    }

    public void SetActiveOverlayScreen(UIGameManager.Screen aScreenToSwitchOn)
    {
        // Requesting the overlay that is already active does nothing, so it is not closed and
        // reopened.
        if (myActiveOverlayScreenIndex == (int)aScreenToSwitchOn)
        {
            return;
        }

        if (myActiveOverlayScreenIndex != -1)
        {
            DisableScreen(myActiveOverlayScreenIndex);
        }

        myActiveOverlayScreenIndex = (int)aScreenToSwitchOn;
        // Passes an int, so this calls an EnableScreen overload other than the Screen one above,
        // and myActiveScreenIndex keeps pointing at the full screen underneath.
        EnableScreen((int)aScreenToSwitchOn);

        if (myActiveScreenIndex != -1)
        {
            SetInputFocus(myActiveScreenIndex, false);
        }
    }

    public void CloseOverlayScreenWithClick()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        CloseOverlayScreen();
    }

    public void CloseOverlayScreen()
    {
        if (myActiveOverlayScreenIndex == -1)
        {
            return;
        }

        DisableScreen(myActiveOverlayScreenIndex);

        myActiveOverlayScreenIndex = -1;

        if (myActiveScreenIndex != -1)
        {
            SetInputFocus(myActiveScreenIndex, true);
        }
    }    
}
