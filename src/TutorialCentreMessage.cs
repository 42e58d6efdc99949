/*
 * Shows a localized tutorial hint for two seconds, chosen by control system, then broadcasts
 * OnMessageClose to this object and its children. Timeout shortens the remaining display time.
 */
using UnityEngine;

using UnityEngine.UI;

public class TutorialCentreMessage : MonoBehaviour
{
    public Text myText;

    float myTimer;

	// Use this for initialization
	void Start ()
    {
	
	}

    void SetMessage(string aString)
    {
        myText.text = aString;
        // Two seconds of display, counted down in Update.
        myTimer = 2.0f;

        gameObject.SetActive(true);
    }
	

    public void Left()
    {
		if (SaveData.Instance().GetControlSystem() == Settings.SettingsControlSystem.TILT)
        {
            SetMessage(LocalizedTextManager.Instance().GetString("TEXT_TILT_RIGHT"));
			return;
		}
		else if (SaveData.Instance().GetControlSystem() == Settings.SettingsControlSystem.TOUCH)
        {
            SetMessage(LocalizedTextManager.Instance().GetString("TEXT_SLIDE_LEFT"));
        }
    }

    public void Right()
	{
		if (SaveData.Instance().GetControlSystem() == Settings.SettingsControlSystem.TILT)
        {
            SetMessage(LocalizedTextManager.Instance().GetString("TEXT_TILT_LEFT"));
        }
		else if (SaveData.Instance().GetControlSystem() == Settings.SettingsControlSystem.TOUCH)
        {
            SetMessage(LocalizedTextManager.Instance().GetString("TEXT_SLIDE_RIGHT"));
		}
    }

    public void Timeout()
    {
        // Cuts the remaining time to 0.1, so the message closes almost at once; no effect if 0.1
        // or less already remains.
        if (myTimer > 0.1f)
        {
            myTimer = 0.1f;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	    if (myTimer > 0)
        {
            // The timer ends at or below zero after crossing, so the outer check fails afterwards
            // and the close message is sent only once per SetMessage.
            myTimer -= GameManager.deltaTime();

            if (myTimer <= 0)
            {
                // Passes 0.5 to every OnMessageClose handler on this object and its children; the
                // object itself is not deactivated here.
                gameObject.BroadcastMessage("OnMessageClose", 0.5f);
            }
        }
	}
}
