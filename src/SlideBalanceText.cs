/*
 * Fills three instruction lines with localized text each time the object is enabled. The first
 * line depends on the control setting (slide finger for touch, tilt device for tilt), and the
 * other two are the same for both. Other control systems leave the texts unchanged.
 */
using UnityEngine.UI;
using UnityEngine;

public class SlideBalanceText : MonoBehaviour
{
    public Text myInstructionLine1Text;
    public Text myInstructionLine2Text;
    public Text myInstructionLine3Text;

    void OnEnable()
    {
		// Checked on every enable, so a changed control setting shows up the next time the panel
		// appears.
		if (SaveData.Instance().GetControlSystem() == Settings.SettingsControlSystem.TOUCH)
        {
            myInstructionLine1Text.text = LocalizedTextManager.Instance().GetString("TEXT_SLIDE_FINGER");
            myInstructionLine2Text.text = LocalizedTextManager.Instance().GetString("TEXT_LEFT_RIGHT");
            myInstructionLine3Text.text = LocalizedTextManager.Instance().GetString("TEXT_TO_BALANCE");
        }
        else if (SaveData.Instance().GetControlSystem() == Settings.SettingsControlSystem.TILT)
        {
            myInstructionLine1Text.text = LocalizedTextManager.Instance().GetString("TEXT_TILT_DEVICE");
            myInstructionLine2Text.text = LocalizedTextManager.Instance().GetString("TEXT_LEFT_RIGHT");
            myInstructionLine3Text.text = LocalizedTextManager.Instance().GetString("TEXT_TO_BALANCE");
        }
    }

    void Update()
    {

    }
}
