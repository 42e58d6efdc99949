/*
 * Scene-wide HUD singleton that other code reaches through Instance() to show, hide or reconfigure
 * sub-panels. Most methods forward to the controls, tutorial, concentration, wind, pause or
 * challenge components. Tutorial steps set the tutorial state together with matching charge-button
 * and direction-slider states. Pausing saves whether the concentration UI was showing so resuming
 * can restore it. Each frame Update shows the tap-screen prompt only while the controls are active
 * and the direction slider is not interactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hud : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance() returns null before Awake or after
    /// destruction; a later Hud's Awake replaces an earlier one.
    /// </summary>
    private static Hud s_instance = null;

    public Text myDebugText;
    public ConcentrationUI myConcentrateUI;
    public Wind myWindHud;
    public Controls myControlsHud;
    public TutorialHud myTutorialHud;
    public Pause myPauseHud;
    public GameObject myTapScreenObject;
    public Challenge myChallengeBanner;
    /// <summary>
    /// Written only by onPauseGame and read by onResumeGame; false until the first pause.
    /// </summary>
    bool myConcentationActiveStatePrePause;
 
    void Awake()
    {
        s_instance = this;
    }

    void OnDestroy()
    {
        s_instance = null;
    }
    
    public static Hud Instance()
    {
        return s_instance;
    }

    public void Reset()
    {
        // Hides the concentration UI, passing index 0.
        EnableConcentrate(false, 0);
    }

    public void DisablePause()
    {
        myPauseHud.gameObject.SetActive(false);
    }

    public void EnablePause()
    {
        myPauseHud.gameObject.SetActive(true);
    }

    // hides concentration (if active) while paused
    public void onPauseGame()
    {
        // Call before onResumeGame; resuming reactivates the concentration UI only if this call
        // found it active.
        if (myConcentrateUI.gameObject.activeSelf) 
        {
            myConcentrateUI.gameObject.SetActive(false);
            myConcentationActiveStatePrePause = true;
        } 
        else 
        {
            myConcentationActiveStatePrePause=false;
        }
    }

    // restores concentration (if necessary) when returning from pause
    public void onResumeGame()
    {
        if (myConcentationActiveStatePrePause) 
        {
            myConcentrateUI.gameObject.SetActive(true);
        }
    }

    public void EnableWind()
    {
        myWindHud.gameObject.SetActive(true);
    }

	public void DisableWind()
	{
		myWindHud.gameObject.SetActive(false);
	}
	
    public void EnableControls()
    {
        myControlsHud.Enable();        
    }

    public void DisableControls()
    {
		myControlsHud.Disable();
    }

    public void ShowChargeButton()
    {
        // A flow of 1.0 or more makes the charge button usable; below that it is shown but not
        // interactive.
        if(SaveData.Instance().getFlow() >= 1.0f)
        {
            myControlsHud.SetChargeButtonState(ChargeButton.ChargeButtonState.ACTIVE);
        }else
        {
            myControlsHud.SetChargeButtonState(ChargeButton.ChargeButtonState.ACTIVE_BUT_NOT_INTERACTIVE);
        }
    }

    public void HideChargeButton()
    {
        myControlsHud.SetChargeButtonState(ChargeButton.ChargeButtonState.HIDDEN);
    }

    public bool isChargeButtonActive()
    {
        return myControlsHud.isChargeButtonActive();
    }



    public void HideDirectionSlider()
    {
        myControlsHud.SetDirectionSliderState(Controls.DirectionSliderState.HIDDEN);
    }

    public void ShowDirectionSliderNonInteractive()
    {
        myControlsHud.SetDirectionSliderState(Controls.DirectionSliderState.ACTIVE_BUT_NOT_INTERACTIVE);
    }

    public void ShowDirectionSliderInteractive()
    {
        myControlsHud.SetDirectionSliderState(Controls.DirectionSliderState.ACTIVE);
    }

    public void ResetDirectionSliderPosition()
    {
        myControlsHud.SetDirectionSliderState(Controls.DirectionSliderState.RESET);
    }

    public void EnableTutorial()
    {
        myTutorialHud.gameObject.SetActive(true);
    }

    public void DisableTutorial()
    {
        myTutorialHud.gameObject.SetActive(false);
    }

    public void TutorialTitle()
    {
        myTutorialHud.SetState(TutorialHud.TutorialHudState.STATE_INTRO);
    }

    public void TutorialInstructTapCircleGreen()
    {
        myTutorialHud.SetState(TutorialHud.TutorialHudState.STATE_INSTRUCT_TAP_CIRCLE_GREEN);

        // In pro mode the charge button is shown but disabled during this step; other modes hide
        // it.
        if(SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO)
        {
            myControlsHud.SetChargeButtonState(ChargeButton.ChargeButtonState.ACTIVE_BUT_NOT_INTERACTIVE);
        }else
        {
            myControlsHud.SetChargeButtonState(ChargeButton.ChargeButtonState.HIDDEN);
        }
        
    }

    public void TutorialInstructTapChargedButton()
    {
        // Overwrites the stored flow with 1.0 so the charge button can be pressed in this tutorial
        // step.
        SaveData.Instance().setFlow(1.0f);
        myTutorialHud.SetState(TutorialHud.TutorialHudState.STATE_INSTRUCT_TAP_CHARGED);
        myControlsHud.SetChargeButtonState(ChargeButton.ChargeButtonState.ACTIVE);
    }

    public void TutorialInstructToBalance()
    {
        myTutorialHud.SetState(TutorialHud.TutorialHudState.STATE_INSTRUCT_TO_BALANCE);
        myControlsHud.SetChargeButtonState(ChargeButton.ChargeButtonState.HIDDEN);

        // Touch gets the slider hint animation and then a centred slider, and tilt gets the tilt
        // arrows. Any other control system gets only the tutorial state change.
        if (SaveData.Instance().GetControlSystem() == Settings.SettingsControlSystem.TOUCH)
        {
            TutorialSliderShowAnimation();

            myControlsHud.SetDirectionSliderState(Controls.DirectionSliderState.CENTRE);
        }
        else if (SaveData.Instance().GetControlSystem() == Settings.SettingsControlSystem.TILT)
        {
            TutorialSliderShowTiltArrows();
        }
        
    }

    public void TutorialInstruct2ndJumpBalance()
    {
        myTutorialHud.SetState(TutorialHud.TutorialHudState.STATE_INTRUCT_HELP_DIRECTION_JUMPING);
    }

    public void TutorialSliderShowAnimation()
    {
        myControlsHud.SetDirectionSliderState(Controls.DirectionSliderState.SHOW_TUTORIAL_ANIM);
    }

    public void TutorialSliderHideAnimation()
    {
        myControlsHud.SetDirectionSliderState(Controls.DirectionSliderState.HIDE_TUTORIAL_ANIM);
    }

    public void TutorialSliderShowTiltArrows()
    {
        myTutorialHud.EnableTiltArrows(true);
    }

    public void TutorialSliderHideTiltArrows()
    {
        myTutorialHud.EnableTiltArrows(false);
    }

    public TutorialHud.TutorialHudState GetlastTutorialState()
    {
        return myTutorialHud.GetLastState();
    }

    public void Destroy()
    {
        // Destroys the whole HUD GameObject; OnDestroy then clears the singleton.
        Destroy(this.gameObject);
    }

    public void OnScreenTapped()
    {
        // Taps are forwarded only while the concentration UI is active.
        if (myConcentrateUI.gameObject.activeSelf)
        {
            myConcentrateUI.OnTouchedScreen();
        }
    }

    public void SetDebugString(string aString)
    {
        // A Unity object tests false when unassigned or destroyed, so a missing debug text is
        // skipped.
        if (myDebugText)
        {
            myDebugText.text = aString;
        }
    }

    void Start()
    {
        // At scene start the concentration, tutorial and pause panels begin hidden.
        EnableConcentrate(false);
        DisableTutorial();
        DisablePause();
    }

    void Update()
    {
        // The tap prompt is shown only when the controls are active and the slider is not
        // interactive, and hidden in every other case.
        if (myControlsHud.isActiveAndEnabled)
        {
            if (myControlsHud.isDirectionSliderInteractive())
            {
                myTapScreenObject.SetActive(false);
            }else
            {
                myTapScreenObject.SetActive(true);
            }
        }else
        {
            myTapScreenObject.SetActive(false);
        }
    }


    public void SetChallenge(string aName, float aDist)
    {
        myChallengeBanner.setNameAndDistance(aName, aDist);
        // The banner text is set before the banner is made visible.
        myChallengeBanner.gameObject.SetActive (true);
    }

    public void EnableConcentrate(bool aState, int aIndex = 0)
    {
        myConcentrateUI.Activate(aState, aIndex);
    }

    public bool isConcentrationHudActive()
    {
        // isActiveAndEnabled is also false when the component is disabled or a parent is inactive,
        // unlike the activeSelf checks above.
        return (myConcentrateUI.isActiveAndEnabled);
    }
}
