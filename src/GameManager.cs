/*
 * Runs one ski-jump session on a track as a frame-driven state machine, from scene load through
 * intro, preview, launch, flight, replay and results to the exit back to the front end. Update
 * calls UpdateState each frame, which dispatches to a per-state handler, and the handlers move on
 * by calling SetGameState directly or through the FadeToNewState coroutine. SetGameState stops the
 * looped crowd sound when leaving the intro or replay states, then runs the entry actions of the
 * new state. Timers, the jump number (1 or 2) and the player's JumpResult are kept as fields
 * shared by all states. Other scripts reach the single live instance through Instance().
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Session states; entry actions for each live in SetGameState and per-frame behaviour in the
    /// UpdateState handlers.
    /// </summary>
    public enum GameState
    {
        STATE_NOTHING,
        STATE_INIT,
        STATE_INTRO,
        STATE_PREVIEW,
        STATE_WAIT_START,
        STATE_SLIDING,
        STATE_LANDED,
        STATE_FALL,
        STATE_REPLAY,
        STATE_JUMP_SUMMARY,
        STATE_NEXT_JUMP,
        STATE_FINAL_RESULTS,
        STATE_PODIUM,
        STATE_TUTORIAL_RESULTS
    }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance() returns null before Awake and after
    /// this object is destroyed.
    /// </summary>
    static GameManager s_instance = null;
    /// <summary>
    /// Seconds to wait in STATE_INIT before calling Init; set to 1 when an interstitial ad is shown
    /// before the second jump, and counted down in UpdateStateInit.
    /// </summary>
    float                                   myAdvertMaybeWaitingTimer;
    /// <summary>
    /// Incremented only on entering STATE_INTRO; Init uses it with the jump number so the intro and
    /// first-time camera setup are skipped on a retry after an intro has played.
    /// </summary>
    int                                     myNumberOfRuns;
    bool                                    mySkiCamActive;
    public Canvas myMainCanvas;
    public Camera mySkiCameraPrefab;
    Camera mySkiCamera;
    Camera                                  myMainCamera;
    /// <summary>
    /// Player's cup position captured when the track loads, compared at the end of the cup to award
    /// the comeback achievement.
    /// </summary>
    int                                     myCupPositionOnTrackEntry;

    AudioManager.AudioMusicClips            myMusicIndex;
    AudioManager.AudioSfxClips              mySfxIndex;

    GameState myGameState = GameState.STATE_NOTHING;
    /// <summary>
    /// Sub-step counter within a state, reset to 0 by every real state change; the replay uses it
    /// to sequence its ramp-end and landing camera cuts.
    /// </summary>
    int myGameStateUserIndex;
    /// <summary>
    /// Seconds spent in the current state, advanced by Time.deltaTime after each handler runs, so
    /// it scales with slow motion.
    /// </summary>
    float myGameStateTime = 0.0f;
    int myGameStateTicks = 0;

    /// <summary>
    /// Value of myGameStateTime on the previous frame; StateTimeTrigger compares the two to detect
    /// the frame that crosses a given time.
    /// </summary>
    float myLastGameStateTime = 0.0f;

    SkiJumper myActiveJumper;
    bool myPauseFlag;
    JumpResult myPlayerJumpResult = new JumpResult();
    int myJumpNumber;
    int myTutorialStateIndex;
    /// <summary>
    /// Handle of a looping crowd effect, or -1 when none is playing.
    /// </summary>
    int myLoopedCrowdSfxHandle = -1;
    float myPreviewTime = 5.0f;
    float myIntroTime = 4.0f;
    float myIntroTrackDisplayTime = 1.5f;

    public GameObject myPodiumPrefab;

    /// <summary>
    /// DontDestroyOnLoad keeps this manager alive across the track scene load started in Start.
    /// </summary>
    private void Awake()
    {
        s_instance = this;
        myNumberOfRuns = 0;
        myJumpNumber = 1;
        DontDestroyOnLoad(this.gameObject);
        myPauseFlag = false;
    }

    void OnDestroy ()
    {
        s_instance = null;
    }

    public static GameManager Instance()
    {
        return s_instance;
    }

    /// <summary>
    /// Frame delta for gameplay code: zero while the game is paused through onPauseGame, otherwise
    /// Unity's scaled delta time; with no instance it falls back to Time.deltaTime.
    /// </summary>
    public static float deltaTime()
    {
        if(GameManager.Instance())
        {
            if (Instance().myPauseFlag)
                return 0.0f;

            return Time.deltaTime;
        }
        
        return Time.deltaTime;
    }
    
    public int getJumpNumer() 
    {
        return myJumpNumber;
    }
    
    /// <summary>
    /// Judge score for the current jump number, so after the jump counter moves on it reads the
    /// second jump's values.
    /// </summary>
    public float GetPlayerJumpJudgeResult(int aJudgeIndex)
    {
        return myPlayerJumpResult.GetJumpJudgeResult(myJumpNumber, aJudgeIndex);
    }
    
    public int GetPlayerJumpScore()
    {
        return myPlayerJumpResult.GetJumpScore(myJumpNumber);
    }

    public float GetPlayerJumpDistance1()
    {
        return myPlayerJumpResult.GetJumpDistance1();
    }

    public float GetPlayerJumpDistance2()
    {
        return myPlayerJumpResult.GetJumpDistance2();
    }

    public float GetPlayerBalance1()
    {
        return myPlayerJumpResult.GetBalance1();
    }

    public float GetPlayerBalance2()
    {
        return myPlayerJumpResult.GetBalance2();
    }

    /// <summary>
    /// Sum of both jump scores; a jump not yet made contributes whatever JumpResult holds for it.
    /// </summary>
    public int GetPlayerJumpTotalScore()
    {
        return myPlayerJumpResult.GetJumpScore1() + myPlayerJumpResult.GetJumpScore2();
    }

    public float GetPlayerConcentrationLaunch1()
    {
        return myPlayerJumpResult.GetConcentrationLaunch1();
    }

    public float GetPlayerConcentrationLaunch2()
    {
        return myPlayerJumpResult.GetConcentrationLaunch2();
    }

    public float GetPlayerConcentrationJump1()
    {
        return myPlayerJumpResult.GetConcentrationJump1();
    }

    public float GetPlayerConcentrationJump2()
    {
        return myPlayerJumpResult.GetConcentrationJump2();
    }

    public float GetPlayerConcentrationLand1()
    {
        return myPlayerJumpResult.GetConcentrationLand1();
    }

    public float GetPlayerConcentrationLand2()
    {
        return myPlayerJumpResult.GetConcentrationLand2();
    }

    /// <summary>
    /// Subscribes before loading the track so the scene load that LoadTrack starts is seen by
    /// TrackLoaded.
    /// </summary>
    void Start()
    {
        SceneManager.sceneLoaded += TrackLoaded;
        TrackData.Instance().LoadTrack();
    }
    
    /// <summary>
    /// Handles the track scene once loaded: shows the canvas, turns it black, finds the track data,
    /// loads the player's jumper and enters STATE_INIT.
    /// </summary>
    void TrackLoaded(Scene scene, LoadSceneMode mode)
    {
        myMainCanvas.gameObject.SetActive(true);

        TransitionManager.Instance().SetCanvas(myMainCanvas.gameObject);
        TransitionManager.Instance().SetTransitionFinished();
        TransitionManager.Instance().SetTransitionFomula(TransitionManager.TransitionFormula.QUADRATIC);
        TransitionManager.Instance().SetColor(Color.black);
        // A near-zero fade-in makes the screen black at once; InitialTransitionIn later fades it
        // back out.
        TransitionManager.Instance().TransitionIn(TransitionManager.Effect.FADE, 0.000001f);

        // Unsubscribes straight away so later scene loads, such as the exit back to the front end,
        // do not rerun this setup.
        SceneManager.sceneLoaded -= TrackLoaded;

        TrackData.Instance().FindData();
        myActiveJumper = SkiJumperData.Instance().LoadSkiJumper(0).GetComponent<SkiJumper>();
        SetGameState(GameState.STATE_INIT);

        if (GameHandler.Instance().GetSkiCup() != null)
        {
            // Recorded only when a cup is running; in quick-jump mode the field stays at its
            // default.
            myCupPositionOnTrackEntry = GameHandler.Instance().GetSkiCup().GetPlayerPosition();
        }
    }

    /// <summary>
    /// Prepares the track and jumper for the current jump and picks the first state: intro on the
    /// first jump of a run that has not yet shown it outside the tutorial, otherwise preview;
    /// called from UpdateStateInit.
    /// </summary>
    void Init()
    {
        Hud.Instance().Reset();
        TrackData.Instance().EnableSpecator(myJumpNumber);

        if (GameHandler.Instance().GetSkiCup() == null)
        {
            TrackData.Instance().RefreshPersonalBestLine();
        }

        // Camera and UI-camera hookup is done only on the first jump of the first run; later inits
        // reuse the stored main camera.
        if (myJumpNumber == 1 && myNumberOfRuns == 0)
        {
            myMainCamera = Camera.main;

            GameCamera.Instance().SetMainCamera(myMainCamera);
            myMainCanvas.GetComponent<GameCanvas>().AttachUICamera();
            GameCamera.Instance().AttachEffects();
            
        }
        else if (myJumpNumber == 2)
        {
            // The second jump is reached through FadeToNewState with a negative hold, which leaves
            // the screen black, so the fade back out happens here.
            TransitionManager.Instance().SetTransitionFomula(TransitionManager.TransitionFormula.QUADRATIC_OUT);
            TransitionManager.Instance().TransitionOut(TransitionManager.Effect.FADE, 0.5f);
        }

        Vector3 pos = TrackData.Instance().GetRampStartPos();
        myActiveJumper.SetStartingPos(pos);
		
		
        InGameAdBoards.Instance().Init();

        if (myJumpNumber == 1 && myNumberOfRuns == 0 && !TrackData.Instance().isTutorial())
        {
            SetGameState(GameState.STATE_INTRO);
        }
        else
        {
            SetGameState(GameState.STATE_PREVIEW);
        }

        if (myJumpNumber == 1)
        {
            // For the first jump the screen is still black from TrackLoaded or a retry fade; this
            // coroutine hides the loading screen and fades in.
            StartCoroutine(InitialTransitionIn());
        }

        myActiveJumper.SetState(SkiJumper.SkiJumperState.STATE_AWAKE);
    }
    
    public Camera GetMainCamera()
    {
        return myMainCamera;
    }

    /// <summary>
    /// Creates the ski camera as a child of the main camera, drawn before it through the lower
    /// depth, disabled until GameCamera switches it on.
    /// </summary>
    void CreateAndAttachSkiCamera()
    {
        mySkiCamera = Instantiate(mySkiCameraPrefab, myMainCamera.transform);
        int skiCameraLayer = (1 << LayerMask.NameToLayer("Mid"));  // Only "Mid" layer will be rendered by Ski Cam
        mySkiCamera.cullingMask = skiCameraLayer;
        mySkiCamera.depth = -0.5f;
        mySkiCamera.gameObject.SetActive(false);

        GameCamera.Instance().SetSkiCamera(mySkiCamera);
    }

    public void SetSkiCamActive(bool aState)
    {
    }


    public bool isGamePaused()
    {
        return myPauseFlag;
    }
    
    /// <summary>
    /// Unity callback when the app is suspended or resumed; a suspend shows the pause screen if the
    /// pause button is available and freezes gameplay.
    /// </summary>
    private void OnApplicationPause(bool pauseState)
    {
        // nothing to pause while the track scene is still loading
        if (myActiveJumper == null)
            return;
        if (pauseState)
        {
            // If the pause screen is already up there is nothing more to freeze.
            if (UIGameManager.Instance().isScreenEnabled(UIGameManager.Screen.PAUSE_SCREEN))
            {
                return;
            }
            if (Hud.Instance().myPauseHud.isActiveAndEnabled)
            {
                UIGameManager.Instance().EnableScreen(UIGameManager.Screen.PAUSE_SCREEN, true, true);
            }
            
            onPauseGame();
        }
        else
        {
            // On resume the game restarts only if the pause screen is not showing, so a player who
            // left it open stays paused until they act on it.
            if (UIGameManager.hasInstance() && !UIGameManager.Instance().isScreenEnabled(UIGameManager.Screen.PAUSE_SCREEN))
            {
                onResumeGame();
            }
        }
    }

    /// <summary>
    /// Sets the flag read by deltaTime() and UpdateState, then tells the jumper, camera, particles
    /// and HUD to freeze.
    /// </summary>
    public void onPauseGame()
    {
        myPauseFlag = true;
        myActiveJumper.onPauseGame();
        GameCamera.Instance().onPauseGame();
        GameParticles.Instance().onPauseGame();
        Hud.Instance().onPauseGame();
    }

    public void onResumeGame()
    {
        myPauseFlag = false;
        myActiveJumper.onResumeGame();
        GameCamera.Instance().onResumeGame();
        GameParticles.Instance().onResumeGame();
        Hud.Instance().onResumeGame();
    }

    /// <summary>
    /// Changes Unity's global time scale, which also slows myGameStateTime and every WaitForSeconds
    /// in the fade coroutines.
    /// </summary>
    public void SetSlowMotion(bool aState)
    {
        if (aState)
            Time.timeScale = 0.33f;
        else
            Time.timeScale = 1.0f;
    }
    
    /// <summary>
    /// STATE_NOTHING is set first so no state handler runs while FadeAndExit fades and tears down
    /// the scene.
    /// </summary>
    public void OnPauseExitToFE()
    {
        SetGameState(GameState.STATE_NOTHING);
        StartCoroutine(FadeAndExit((int)Globals.Scene.FE));
    }

    /// <summary>
    /// Called when the player taps to launch from STATE_WAIT_START.
    /// </summary>
    public void onTappedToLaunch()
    {
        SetGameState(GameState.STATE_SLIDING);

        if (SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO)
        {
            Hud.Instance().HideChargeButton();
        }
    }

    /// <summary>
    /// At the end of a finished cup that has not been marked complete, goes to the podium;
    /// otherwise returns to the front end.
    /// </summary>
    public void OnResultsExitToFE()
    {
        if ((GameHandler.Instance().GetSkiCup() != null) && GameHandler.Instance().GetSkiCup().haveFinished() && !GameHandler.Instance().GetSkiCup().hasNotifiedAsComplete())
        {
            // Comeback: finishing first in the cup after entering this track in a lower position,
            // e.g. entry position 4 and final position 1.
            if (GameHandler.Instance().GetSkiCup().GetPlayerPosition() == 1 && myCupPositionOnTrackEntry > 1)
            {
                SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementComeback);
            }

            StartCoroutine(FadeToNewState(GameState.STATE_PODIUM, 0.25f, 0.0f, 0.25f));
        }
        else
        {
            SetGameState(GameState.STATE_NOTHING);
            StartCoroutine(FadeAndExit((int)Globals.Scene.FE));
        }
    }

    public void OnPodiumClickedContinue()
    {
        SetGameState(GameState.STATE_NOTHING);
        StartCoroutine(FadeAndExit((int)Globals.Scene.FE));
    }

    /// <summary>
    /// Restarts from the first jump; the fade leaves the screen black for 0.5 s before Init runs
    /// and InitialTransitionIn fades in.
    /// </summary>
    public void OnRetry()
    {
        myPauseFlag = false;
        myJumpNumber = 1;
        myActiveJumper.onRetryGame();
        StartCoroutine(FadeToNewState(GameState.STATE_INIT, 0.5f, 0.5f, 1.0f));
    }

    /// <summary>
    /// Changes state and runs the exit actions of the old state and entry actions of the new one;
    /// the state clocks reset even when the state is unchanged, but then no actions run.
    /// </summary>
    void SetGameState(GameState aState)
    {
        myGameStateTime = 0.0f;

        myLastGameStateTime = 0.0f;
        myGameStateTicks = 0;

        if (aState == myGameState)
            return;

        switch(myGameState)
        {
            // The intro always starts a looped crowd sound on entry, so it is stopped without
            // checking the handle.
            case GameState.STATE_INTRO:
                AudioManager.Instance().StopEffectSource(myLoopedCrowdSfxHandle);
                myLoopedCrowdSfxHandle = -1;
                break;
            case GameState.STATE_REPLAY:
                if (myLoopedCrowdSfxHandle != -1)
                {
                    AudioManager.Instance().StopEffectSource(myLoopedCrowdSfxHandle);
                    myLoopedCrowdSfxHandle = -1;
                }
                break;
        }


        // The old state's exit actions above must run before this assignment, because they switch
        // on myGameState.
        myGameState = aState;

        myGameStateUserIndex = 0;

        switch (aState)
        {
            case GameState.STATE_INIT:
                // An interstitial is offered only before the second non-tutorial jump for players
                // without the no-ads purchase; the one-second timer gives it time to appear before
                // Init continues.
                if (!TrackData.Instance().isTutorial() && !SaveData.Instance().hasBoughtNoAds() && myJumpNumber == 2
                    && AdManager.IsAdAvailable(AdManager.AdType.INTERSTITIAL, null))
                {
                    myAdvertMaybeWaitingTimer = 1.0f;
                    AdManager.ShowAd(AdManager.AdType.INTERSTITIAL, (string)null);
                }
                break;
            case GameState.STATE_INTRO:
                myLoopedCrowdSfxHandle = AudioManager.Instance().PlayEffectLooped(AudioManager.AudioSfxClips.SFX_CROWD);
                GameCamera.Instance().setState(GameCamera.CameraState.STATE_INTRO);
                // Counting the run here stops Init from choosing the intro again for this session.
                myNumberOfRuns = myNumberOfRuns + 1;
                break;
            case GameState.STATE_PREVIEW:
                GameCamera.Instance().setState(GameCamera.CameraState.STATE_PREVIEW);
                myMusicIndex = AudioManager.AudioMusicClips.MUSIC_GAME_1;
                AudioManager.Instance().PlayMusic(myMusicIndex, true);
                Hud.Instance().DisablePause();
                
                // Outside the tutorial the jump intro screen is shown; in the tutorial wind is
                // hidden and the tutorial HUD takes over.
                if (!TrackData.Instance().isTutorial())
                {
                    UIGameManager.Instance().EnableScreen(UIGameManager.Screen.JUMP_INTRO, true, true);
                }
                else
                {
                    Hud.Instance().DisableWind();
                    Hud.Instance().EnableTutorial();
                    Hud.Instance().TutorialTitle();
                }
                myActiveJumper.SetState(SkiJumper.SkiJumperState.STATE_PREVIEW);
                break;

            // Shows launch controls (charge button and a non-interactive direction slider in pro
            // mode with touch controls) and parks the jumper until onTappedToLaunch.
            case GameState.STATE_WAIT_START:
                if (SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO)
                {
                    Hud.Instance().EnableControls();
                    if (SaveData.Instance().GetControlSystem() == Settings.SettingsControlSystem.TOUCH)
                    {
                        Hud.Instance().ShowDirectionSliderNonInteractive();
                        Hud.Instance().ResetDirectionSliderPosition();
                    }
                }
                
                    
                if (!TrackData.Instance().isTutorial())
                {
                    UIGameManager.Instance().EnableScreen(UIGameManager.Screen.JUMP_INTRO, false, false);
                    if (SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO)
                    {
                        Hud.Instance().ShowChargeButton();
                    }
                }
                else
                {
                    // In the pro-mode tutorial the second jump teaches the charged button; every
                    // other tutorial jump teaches tapping the green circle.
                    if (SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO && myJumpNumber == 2)
                    {
                        Hud.Instance().TutorialInstructTapChargedButton();
                    }
                    else
                    {
                        Hud.Instance().TutorialInstructTapCircleGreen();
                    }
                    Hud.Instance().EnableWind();
                }
                Hud.Instance().EnablePause();
                Hud.Instance().EnableWind();

                GameCamera.Instance().setState(GameCamera.CameraState.STATE_WAIT_TO_LAUNCH);
                myActiveJumper.SetState(SkiJumper.SkiJumperState.STATE_WAITING);
                break;
            case GameState.STATE_SLIDING:
                // Restarts the tutorial steps shown during the slide, read by UpdateStateSliding.
                myTutorialStateIndex = 0;

                if (SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO
                    && SaveData.Instance().GetControlSystem() == Settings.SettingsControlSystem.TOUCH)
                {
                    Hud.Instance().ShowDirectionSliderInteractive();
                }
                myActiveJumper.SetState(SkiJumper.SkiJumperState.STATE_SLIDING);
                GameCamera.Instance().setState(GameCamera.CameraState.STATE_SLIDING);
                break;
            // Records a clean landing: distance, the track's reference distance and the jumper's
            // concentration and balance results are stored for the current jump, with the fall
            // flag false.
            case GameState.STATE_LANDED:
                float trackKDist = TrackData.Instance().GetCurrentTrackRealReferenceKDist();
                float distanceTravelled = SkiJumperData.Instance().GetActiveSkiJumper().getJumpDistance();
                myPlayerJumpResult.SetResult(myJumpNumber, distanceTravelled, trackKDist,
                    SkiJumperData.Instance().GetActiveSkiJumper().getConcentrationResultLaunch(),
                    SkiJumperData.Instance().GetActiveSkiJumper().getConcentrationResultJump(),
                    SkiJumperData.Instance().GetActiveSkiJumper().getConcentrationResultLand(),
                    SkiJumperData.Instance().GetActiveSkiJumper().getBalanceResultTotal(),
                    false);

                // Lets the game handler fold this jump into the round or cup results before any
                // results screen reads them.
                GameHandler.Instance().CalculateJumpResults(myPlayerJumpResult, myJumpNumber);

                SaveData.Instance().StatsIncreaseNumJumps();

                myMusicIndex = AudioManager.AudioMusicClips.MUSIC_WIN;
                AudioManager.Instance().PlayMusic(myMusicIndex, true);
                mySfxIndex = AudioManager.AudioSfxClips.SFX_CROWD_CHEER;
                AudioManager.Instance().PlayEffect(mySfxIndex, 1);
                break;
            case GameState.STATE_REPLAY:
                if (myJumpNumber == 1)
                {
                    myMusicIndex = AudioManager.AudioMusicClips.MUSIC_REPLAY_NORMAL;
                    AudioManager.Instance().PlayMusic(myMusicIndex, false);
                }
                else
                {
                    myMusicIndex = AudioManager.AudioMusicClips.MUSIC_REPLAY_TENSION;
                    AudioManager.Instance().PlayMusic(myMusicIndex, false);
                }
                myActiveJumper.SetState(SkiJumper.SkiJumperState.STATE_PRE_REPLAY);
                UIGameManager.Instance().EnableScreen(UIGameManager.Screen.REPLAY_BAR, true, true);
                break;
            // Same result capture as a landing but with the fall flag true, and the fall is also
            // counted in the saved stats.
            case GameState.STATE_FALL:
                float lenOfTrack = TrackData.Instance().GetCurrentTrackRealReferenceKDist();
                float distanceTravelled2 = SkiJumperData.Instance().GetActiveSkiJumper().getJumpDistance();
                myPlayerJumpResult.SetResult(myJumpNumber, distanceTravelled2, lenOfTrack,
                    SkiJumperData.Instance().GetActiveSkiJumper().getConcentrationResultLaunch(),
                    SkiJumperData.Instance().GetActiveSkiJumper().getConcentrationResultJump(),
                    SkiJumperData.Instance().GetActiveSkiJumper().getConcentrationResultLand(),
                    SkiJumperData.Instance().GetActiveSkiJumper().getBalanceResultTotal(),
                    true);

                GameHandler.Instance().CalculateJumpResults(myPlayerJumpResult, myJumpNumber);

                SaveData.Instance().StatsIncreaseNumJumps();
                SaveData.Instance().StatsIncreaseNumFalls();

                mySfxIndex = AudioManager.AudioSfxClips.SFX_CROWD_NEGATIVE;
                AudioManager.Instance().PlayEffect(mySfxIndex, 1);
                mySfxIndex = AudioManager.AudioSfxClips.SFX_FALL;
                AudioManager.Instance().PlayEffect(mySfxIndex, 1);
                break;

            // Adds the jump to the saved total flight distance and offers it as the longest jump
            // before showing the results screen.
            case GameState.STATE_JUMP_SUMMARY:
                SaveData.Instance().StatsIncreaseTotalFlightDistance(SkiJumperData.Instance().GetActiveSkiJumper().getJumpDistance());
                SaveData.Instance().StatsSetLongestJump(SkiJumperData.Instance().GetActiveSkiJumper().getJumpDistance());

                UIGameManager.Instance().EnableScreen(UIGameManager.Screen.JUMP_RESULTS, true, true);
                GameCamera.Instance().setState(GameCamera.CameraState.STATE_JUMP_SUMMARY);
                break;

            case GameState.STATE_TUTORIAL_RESULTS:
                Hud.Instance().DisableTutorial();
                UIGameManager.Instance().EnableScreen(UIGameManager.Screen.TUTORIAL_RESULTS, true, true);
                GameCamera.Instance().setState(GameCamera.CameraState.STATE_JUMP_SUMMARY);
                break;
            case GameState.STATE_NEXT_JUMP:
                // In a cup, a player placed below 30th after the first jump gets no second jump:
                // it is recorded as a failed jump and the session goes straight to final results.
                if ((GameHandler.Instance().GetSkiCup() != null) && GameHandler.Instance().CupResultsGetPlayerPosition() > 30)
                {
                    myJumpNumber++;
                    myPlayerJumpResult.Set2ndFailJump();
                    GameHandler.Instance().CalculateJumpResults(myPlayerJumpResult, myJumpNumber);
                    GameCamera.Instance().setState(GameCamera.CameraState.STATE_START_POS);
                    StartCoroutine(FadeToNewState(GameState.STATE_FINAL_RESULTS, 0.5f, 0.5f, 1.0f));
                }
                else
                {
                    myJumpNumber++;
                    // A hold time of -1 makes FadeToNewState skip its fade-out, so the screen
                    // stays black until Init fades out for jump 2.
                    StartCoroutine(FadeToNewState(GameState.STATE_INIT, 0.5f, - 1.0f, 1.0f));
                }
                break;

            case GameState.STATE_FINAL_RESULTS:
                if ((GameHandler.Instance().GetSkiCup() == null))
                {
                    UIGameManager.Instance().EnableScreen(UIGameManager.Screen.QUICK_JUMP_RESULTS, true, true);
                }
                else
                {
                    UIGameManager.Instance().EnableScreen(UIGameManager.Screen.CUP_RESULTS, true, true);
                }
                myGameState = aState;
                break;
            // Builds the podium scene: the statistics screen, the podium prefab at the track's
            // podium transform, jumpers on the steps and the podium camera.
            case GameState.STATE_PODIUM:
                UIGameManager.Instance().InstantaiteStatisticsScreen();

                GameObject podium = Instantiate(myPodiumPrefab, TrackData.Instance().GetPodiumTransform());
                PodiumObjects podiumObjects = podium.GetComponent<PodiumObjects>();
                if (podiumObjects)
                {
                    int cupPosition = GameHandler.Instance().GetSkiCup().GetPlayerPosition();
                    // A top-three player sees the three leading competitors' costumes on the gold,
                    // silver and bronze steps; positions 0 to 2 are passed for those competitors.
                    if (cupPosition <= 3)
                    {
                        Competitor c0 = GameHandler.Instance().GetSkiCup().GetCompetitorForPosition(0);
                        Competitor c1 = GameHandler.Instance().GetSkiCup().GetCompetitorForPosition(1);
                        Competitor c2 = GameHandler.Instance().GetSkiCup().GetCompetitorForPosition(2);

                        SkiJumperData.Costume costume0 = c0.GetCostume();
                        SkiJumperData.Costume costume1 = c1.GetCostume();
                        SkiJumperData.Costume costume2 = c2.GetCostume();

                        SkiJumperData.Instance().LoadNPCSkiJumper(2, costume0, podiumObjects.GetGoldStep().transform);
                        SkiJumperData.Instance().LoadNPCSkiJumper(3, costume1, podiumObjects.GetSilverStep().transform);
                        SkiJumperData.Instance().LoadNPCSkiJumper(4, costume2, podiumObjects.GetBronzeStep().transform);
                    }
                    else
                    {
                        // Outside the top three, only the player's own costume is shown on the
                        // silver step, lowered by 0.25 units, with the podium mesh hidden.
                        SkiJumperData.Costume costume = SaveData.Instance().getCostume();
                        Transform stepTransform = podiumObjects.GetSilverStep().transform;
                        Vector3 stepPos = stepTransform.position;
                        stepPos.y = stepPos.y - 0.25f;
                        stepTransform.position = stepPos;
                        SkiJumperData.Instance().LoadNPCSkiJumper(2, costume, stepTransform);
                        podiumObjects.GetPodium().GetComponent<MeshRenderer>().enabled = false;
                    }
                    
                    GameCamera.Instance().SetPodiumCamera(podiumObjects.GetCamera());
                }
                
                // The player's gameplay jumper is deactivated so it does not appear beside the
                // podium.
                SkiJumperData.Instance().GetActiveSkiJumper().DeActivate();

                UIGameManager.Instance().EnableScreen(UIGameManager.Screen.PODIUM, true, true);
                myLoopedCrowdSfxHandle = AudioManager.Instance().PlayEffectLooped(AudioManager.AudioSfxClips.SFX_CROWD_CHEER);
                break;

        }
    }

    /// <summary>
    /// Per-frame dispatcher; while ad audio muting is on or the game is paused it returns early, so
    /// neither the handler nor the state clock advances.
    /// </summary>
    void UpdateState()
    {
        if (AudioManager.Instance().isMutedForAdverts())
        {
            return;
        }

        if (isGamePaused())
        {
            return;
        }

        switch (myGameState)
        {
            case GameState.STATE_INIT:
                UpdateStateInit();
                break;
            case GameState.STATE_INTRO:
                UpdateStateIntro();
                break;
            case GameState.STATE_PREVIEW:
                UpdateStatePreview();
                break;
            case GameState.STATE_WAIT_START:
                UpdateStateWaitToStart();
                break;
            case GameState.STATE_SLIDING:
                UpdateStateSliding();
                break;
            case GameState.STATE_LANDED:
                UpdateStateLanded();
                break;
            case GameState.STATE_FALL:
                UpdateStateFall();
                break;
            case GameState.STATE_REPLAY:
                UpdateStateReplay();
                break;
            case GameState.STATE_JUMP_SUMMARY:
                UpdateStateJumpSummary();
                break;
            case GameState.STATE_FINAL_RESULTS:
                UpdateStateFinalResults();
                break;
            default:
            case GameState.STATE_NOTHING:
                UpdateStateNothing();
                break;
            case GameState.STATE_PODIUM:
                UpdateStatePodium();
                break;
        }

        // The clock moves after the handler, so on the first frame in a new state the handler sees
        // time 0.
        myGameStateTicks++;
        myLastGameStateTime = myGameStateTime;
        myGameStateTime += Time.deltaTime;
    }

    /// <summary>
    /// True only on the frame the state clock crosses aTime; e.g. with aTime 2.5, last 2.49 and
    /// current 2.51 it fires, and next frame last is 2.51 so it does not.
    /// </summary>
    bool StateTimeTrigger(float aTime)
    {
        if ((myGameStateTime >= aTime) && (myLastGameStateTime < aTime))
            return true;

        return false;
    }

    /// <summary>
    /// Waits for the jumper to land or fall; in the pro tutorial it also shows the balance
    /// instruction once, half a second into the slide, after the tap-circle instruction.
    /// </summary>
    void UpdateStateSliding()
    {
        if (TrackData.Instance().isTutorial())
        {
            if (SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO && myTutorialStateIndex == 0
            && Hud.Instance().GetlastTutorialState() == TutorialHud.TutorialHudState.STATE_INSTRUCT_TAP_CIRCLE_GREEN
            && myGameStateTime > 0.5f)           
            {
                myTutorialStateIndex++;
                Hud.Instance().TutorialInstructToBalance();
            }
        }
        

        if (myActiveJumper.HasLanded())
        {
            SetGameState(GameState.STATE_LANDED);
        }
        else if (myActiveJumper.HasFallen())
        {
            SetGameState(GameState.STATE_FALL);
        }
    }

    /// <summary>
    /// Holds the fall for 2 seconds, then goes to replay or skips it; a fall does not pass through
    /// the jump summary.
    /// </summary>
    void UpdateStateFall()
    {
        if (myGameStateTime > 2.0f)
        {
            if (TrackData.Instance().isTutorial())
            {
                // In the pro-mode tutorial the first jump goes straight on to the second jump;
                // otherwise the tutorial ends with its results screen.
                if (SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO && myJumpNumber == 1)
                {
                    SkipReplay();
                }
                else
                {
                    StartCoroutine(FadeToNewState(GameState.STATE_TUTORIAL_RESULTS, 0.25f, 0.0f, 0.25f));
                }
            }
            else
            {
                if (SaveData.Instance().GetReplaySwitch() == Settings.SettingsSwitchState.SWITCH_OFF)
                {
                    SkipReplay();
                }
                else
                {
                    StartCoroutine(FadeToNewState(GameState.STATE_REPLAY, 0.5f, 0.0f, 0.5f));
                }
            }
        }
    }

    /// <summary>
    /// Holds the landing for 5 seconds, then shows the jump summary, or in the tutorial follows the
    /// same routing as a fall.
    /// </summary>
    void UpdateStateLanded()
    {
        if (myGameStateTime > 5.0f)
        {
            if (TrackData.Instance().isTutorial())
            {
                if (SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO && myJumpNumber == 1)
                {
                    SkipReplay();
                }
                else
                {
                    StartCoroutine(FadeToNewState(GameState.STATE_TUTORIAL_RESULTS, 0.25f, 0.0f, 0.25f));
                }
            }
            else
            {
                StartCoroutine(FadeToNewState(GameState.STATE_JUMP_SUMMARY, 0.25f, 0.0f, 0.25f));
            }
        }
    }

    /// <summary>
    /// Directs the replay cameras over time: a random side view, a view from behind at 2.5 s and
    /// the ramp end at 4.5 s, with cuts driven by the jumper's position and landing.
    /// </summary>
    void UpdateStateReplay()
    {
        // A threshold of 0.001 fires on the second frame in the state, the first on which the
        // clock has moved past zero.
        if (StateTimeTrigger(0.001f))
        {
            if (Random.Range(0.0f, 1.0f) > 0.5f)
            {
                GameCamera.Instance().setState(GameCamera.CameraState.STATE_REPLAY_SIDE_LEFT);
            }
            else
            {
                GameCamera.Instance().setState(GameCamera.CameraState.STATE_REPLAY_SIDE_RIGHT);
            }
        }
        else if (StateTimeTrigger(2.5f))
        {
            GameCamera.Instance().setState(GameCamera.CameraState.STATE_REPLAY_BEHIND);
        }
        else if (StateTimeTrigger(4.5f))
        {
            GameCamera.Instance().setState(GameCamera.CameraState.STATE_REPLAY_END_OF_RAMP);
        }

        // The first time the replayed jumper is within 5 units of the ramp end, the sub-step moves
        // to 1 and a static camera is used; at 8 s a track-specific camera takes over unless that
        // cut happens on the same frame.
        if ((myGameStateUserIndex == 0) && (TrackData.Instance().GetDistanceToRampEnd(SkiJumperData.Instance().GetActiveSkiJumper().getPosition()) < 5.0f))
        {
            myGameStateUserIndex++;
            GameCamera.Instance().setState(GameCamera.CameraState.STATE_REPLAY_STATIC1);
        }
        else if (StateTimeTrigger(8.0f))
        {
            GameCamera.Instance().setState(GameCamera.CameraState.STATE_REPLAY_STATIC_TRACK_UNIQUE);
        }
        
        // Once past the ramp end, the replay's landing or fall plays the matching crowd sound and
        // landing camera once by moving the sub-step to 2.
        if ((myGameStateUserIndex == 1) && SkiJumperData.Instance().GetActiveSkiJumper().replayHasLanded())
        {
            AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_CROWD_CHEER);
            GameCamera.Instance().setState(GameCamera.CameraState.STATE_REPLAY_LAND);
            myGameStateUserIndex++;
        }
        else if ((myGameStateUserIndex == 1) && SkiJumperData.Instance().GetActiveSkiJumper().replayHasFallen())
        {
            AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_CROWD_NEGATIVE);
            GameCamera.Instance().setState(GameCamera.CameraState.STATE_REPLAY_LAND);
            myGameStateUserIndex++;
        }

        if (myActiveJumper.detectSkipReplay() || myActiveJumper.isReplayFinished())
        {
            AfterReplay();
        }
    }

    /// <summary>
    /// Ends a replay: after jump 1 it goes to the next jump; after jump 2 it hides the replay bar,
    /// deactivates the jumper and shows final results.
    /// </summary>
    void AfterReplay()
    {
        if (myJumpNumber == 1)
        {
            UIGameManager.Instance().EnableScreen(UIGameManager.Screen.REPLAY_BAR, false, false);
            SetGameState(GameState.STATE_NEXT_JUMP);
        }
        else if (myJumpNumber == 2)
        {
            UIGameManager.Instance().EnableScreen(UIGameManager.Screen.REPLAY_BAR, false, false);
            GameCamera.Instance().setState(GameCamera.CameraState.STATE_START_POS);
            SkiJumperData.Instance().GetActiveSkiJumper().DeActivate();
            SetGameState(GameState.STATE_FINAL_RESULTS);
        }
    }

    /// <summary>
    /// Same routing as AfterReplay for when no replay was shown, so there is no replay bar to hide;
    /// other jump numbers do nothing.
    /// </summary>
    void SkipReplay()
    {
        if (myJumpNumber == 1)
        {
            SetGameState(GameState.STATE_NEXT_JUMP);
        }
        else if (myJumpNumber == 2)
        {
            GameCamera.Instance().setState(GameCamera.CameraState.STATE_START_POS);
            SetGameState(GameState.STATE_FINAL_RESULTS);
        }
    }

    void UpdateStateJumpSummary()
    {
        // The summary lasts 14 seconds on tracks with an advert screen, otherwise 6, and a tap can
        // end it after 4 seconds.
        var summaryTime = (TrackData.Instance().HasAdvertScreen()) ? 14.0f : 6.0f;
        bool tapped = Input.GetMouseButtonUp(0);

        if (myGameStateTime > summaryTime || (tapped && myGameStateTime > 4.0f))
        {
            if (SaveData.Instance().GetReplaySwitch() == Settings.SettingsSwitchState.SWITCH_OFF)
            {
                SkipReplay();
            }
            else
            {
                StartCoroutine(FadeToNewState(GameState.STATE_REPLAY, 0.5f, 0.0f, 0.5f));
            }
        }
    }

    void UpdateStateFinalResults()
    {
    }

    void UpdateStateWaitToStart()
    {
    }

    void UpdateStateNothing()
    {
    }

    void UpdateStatePodium()
    {

    }

    /// <summary>
    /// Counts down any ad wait, then calls Init, which leaves STATE_INIT so Init runs once per
    /// entry.
    /// </summary>
    void UpdateStateInit()
    {
        if(myAdvertMaybeWaitingTimer > 0.0f)
        {
            myAdvertMaybeWaitingTimer -= Time.deltaTime;
        }
        else
        {
            Init();
        }
    }
    
    /// <summary>
    /// Shows the track intro screen after 1.5 s; a tap leaves with a 1 s fade and otherwise it
    /// leaves at 4 s with a 2 s fade.
    /// </summary>
    void UpdateStateIntro()
    {
        if(myGameStateTime > myIntroTrackDisplayTime && !UIGameManager.Instance().isScreenEnabled(UIGameManager.Screen.TRACK_INTRO))
        {
            UIGameManager.Instance().EnableScreen(UIGameManager.Screen.TRACK_INTRO, true, true);
        }
        
        if(Input.GetMouseButtonUp(0))
        {
            UIGameManager.Instance().EnableScreen(UIGameManager.Screen.TRACK_INTRO, false, false );
            StartCoroutine(FadeToNewState(GameState.STATE_PREVIEW, 1.0f, 0.0f, 0.25f, TransitionManager.TransitionFormula.QUADRATIC_IN, TransitionManager.TransitionFormula.QUADRATIC_OUT));
        }
        else if (myGameStateTime > myIntroTime)
        {
            UIGameManager.Instance().EnableScreen(UIGameManager.Screen.TRACK_INTRO, false, false);
            StartCoroutine(FadeToNewState(GameState.STATE_PREVIEW, 2.0f, 0.0f, 0.25f, TransitionManager.TransitionFormula.QUADRATIC_IN, TransitionManager.TransitionFormula.QUADRATIC_OUT));
        }
    }
    

    /// <summary>
    /// Leaves the preview after 5 seconds or on a tap.
    /// </summary>
    void UpdateStatePreview()
    {
        if (myGameStateTime > myPreviewTime || Input.GetMouseButtonUp(0))
        {
            StartCoroutine(FadeToNewState(GameState.STATE_WAIT_START, 0.5f, 0.0f, 0.5f));
        }
    }
    
    /// <summary>
    /// Fades to black, changes state while the screen is black, optionally holds, then fades back
    /// out; a negative hold time leaves the screen black for the next state to reveal.
    /// </summary>
    public IEnumerator FadeToNewState(GameState aNewState, float aFadeToBlackTime, float aHoldBlackTime, float aFadeOutTime, TransitionManager.TransitionFormula aFormulaOut = TransitionManager.TransitionFormula.QUADRATIC, TransitionManager.TransitionFormula aFormulaIn = TransitionManager.TransitionFormula.QUADRATIC)
    {
        GameState save = myGameState;

        // Parking on STATE_NOTHING stops the current handler from running again and starting
        // another fade while this one plays.
        myGameState = GameState.STATE_NOTHING;

        TransitionManager.Instance().SetTransitionFomula(aFormulaOut);

        TransitionManager.Instance().SetColor(Color.black);
        TransitionManager.Instance().TransitionIn(TransitionManager.Effect.FADE, aFadeToBlackTime);

        yield return new WaitForSeconds(aFadeToBlackTime);

        // Restoring the saved state first means SetGameState runs the old state's exit actions and
        // compares against the real previous state.
        myGameState = save;
        SetGameState(aNewState);

        // When ad audio muting is on, waits one extra frame before going on.
        if (AudioManager.Instance().isMutedForAdverts())
        {
            yield return null;
        }

        // Zero hold fades out at once; a positive hold waits first.
        if (aHoldBlackTime >= 0)
        {
            if (aHoldBlackTime > 0)
            {
                yield return new WaitForSeconds(aHoldBlackTime);
            }

            TransitionManager.Instance().SetTransitionFomula(aFormulaIn);
            TransitionManager.Instance().TransitionOut(TransitionManager.Effect.FADE, aFadeOutTime);
        }
    }

    /// <summary>
    /// Hides the loading screen and fades the black screen out over one second after a half-second
    /// pause.
    /// </summary>
    public IEnumerator InitialTransitionIn()
    {
        LoadingScreen.Hide();

        TransitionManager.Instance().SetCanvas(myMainCanvas.gameObject);

        TransitionManager.Instance().SetTransitionFomula(TransitionManager.TransitionFormula.QUADRATIC);
        TransitionManager.Instance().SetColor(Color.black);

        yield return new WaitForSeconds(0.5f);

        TransitionManager.Instance().TransitionOut(TransitionManager.Effect.FADE, 1.0f);

        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    /// Saves progress, fades to black, tears down the jumper, camera, canvas and ad boards, then
    /// loads the given scene.
    /// </summary>
    public IEnumerator FadeAndExit(int aSceneIndex)
    {
        SaveData.Instance().Save();
        SkiCareer.Save();

        myGameState = GameState.STATE_NOTHING;

        TransitionManager.Instance().SetTransitionFomula(TransitionManager.TransitionFormula.QUADRATIC);

        TransitionManager.Instance().SetColor(Color.black);
        TransitionManager.Instance().TransitionIn(0.5f);

        yield return new WaitForSeconds(0.5f);

        Hud.Instance().EnableConcentrate(false, 0);
        GameCamera.Instance().Disable();
        Destroy(myActiveJumper.GetPhysicsObject().gameObject);
        Destroy(myActiveJumper.gameObject);
        SkiJumperData.Instance().RemoveSkiJumper();
        GameCanvas.Destroy();
        InGameAdBoards.Instance().Reset();

        Camera.main.gameObject.SetActive(false);
        
        // Parenting this object to a new object in the active scene moves it out of the
        // DontDestroyOnLoad scene, so it is unloaded with that scene.
        GameObject destroyObj = new GameObject();
        this.gameObject.transform.parent = destroyObj.transform;

        AudioManager.Instance().StopAll();

        Loader.LoadNewScene(aSceneIndex);
    }

    public void OnDisplayFullResults()
    {
        UIGameManager.Instance().SetActiveOverlayScreen(UIGameManager.Screen.CUP_RESULTS_LEADERBOARD);
    }


    public SkiJumper GetCurrentJumper()
    {
        return myActiveJumper.GetComponent<SkiJumper>();
    }


    /// <summary>
    /// Unity drives the whole state machine from this per-frame call.
    /// </summary>
    void Update()
    {
        UpdateState();
    }

}
