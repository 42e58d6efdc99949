using UnityEngine;

/// <summary>
/// Pro-mode controls panel: the charge button, the touch direction slider with its tutorial hint,
/// and, in the TILT control system, the device tilt fed to the camera roll. It starts inactive and
/// Hud.EnableControls shows it.
/// </summary>
public class Controls : MonoBehaviour
{
    public enum DirectionSliderState
    {
        HIDDEN,
        ACTIVE,
        ACTIVE_BUT_NOT_INTERACTIVE,
        RESET,
        CENTRE,
        SHOW_TUTORIAL_ANIM,
        HIDE_TUTORIAL_ANIM,
    }

    public ChargeButton myChargeButton;
    public DirectionSlider myDirectionSlider;
    public GameObject mySliderTutorialAnim;

    public void Enable()
    {
        gameObject.SetActive(true);
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }

    public void SetChargeButtonState(ChargeButton.ChargeButtonState aState)
    {
        myChargeButton.SetState(aState);
    }

    public bool isChargeButtonActive()
    {
        return myChargeButton.GetState() == ChargeButton.ChargeButtonState.ACTIVE;
    }

    /// <summary>
    /// HIDDEN and the two ACTIVE states set visibility and input; RESET, CENTRE and the tutorial
    /// hint states leave both alone.
    /// </summary>
    public void SetDirectionSliderState(DirectionSliderState aState)
    {
        switch (aState)
        {
            case DirectionSliderState.HIDDEN:
                myDirectionSlider.SetInteractive(false);
                myDirectionSlider.gameObject.SetActive(false);
                break;

            case DirectionSliderState.ACTIVE:
                myDirectionSlider.gameObject.SetActive(true);
                myDirectionSlider.SetInteractive(true);
                break;

            case DirectionSliderState.ACTIVE_BUT_NOT_INTERACTIVE:
                myDirectionSlider.gameObject.SetActive(true);
                myDirectionSlider.SetInteractive(false);
                break;

            case DirectionSliderState.RESET:
                myDirectionSlider.RestoreOriginalPosition();
                myDirectionSlider.value = 0.5f;
                break;

            case DirectionSliderState.CENTRE:
                myDirectionSlider.CentrePosition();
                break;

            case DirectionSliderState.SHOW_TUTORIAL_ANIM:
                mySliderTutorialAnim.SetActive(true);
                break;

            // Sent on every slider press, so it may find the hint already hidden.
            case DirectionSliderState.HIDE_TUTORIAL_ANIM:
                mySliderTutorialAnim.SetActive(false);
                break;
        }
    }

    public bool isDirectionSliderInteractive()
    {
        return myDirectionSlider.isInteractive();
    }

    /// <summary>
    /// In TILT the sideways tilt steers: level gives 0.5, tilting right raises the value, which
    /// SetCameraAntiRoll turns into a roll to the other side. The sensitivity setting (0..1) sets
    /// how far to tilt for the full roll: at the default 0.5 a tilt of 0.25 g reaches the end.
    /// </summary>
    void Update()
    {
        if (SaveData.Instance().GetControlSystem() == Settings.SettingsControlSystem.TILT)
        {
            float gain = 1.0f + 2.0f * SaveData.Instance().GetControlSensitivity();
            float tilt = 0.5f + Input.acceleration.x * gain;

            GameCamera.Instance().SetCameraAntiRoll(Mathf.Clamp01(tilt));
        }
    }
}
