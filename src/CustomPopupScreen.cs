/*
 * A generic popup: Configure shows either the OK button alone or OK and Cancel, then sets the
 * title and message, and both buttons simply close the overlay with a click.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomPopupScreen : MonoBehaviour {

    public Text myTitleText;
    public Text myMessageText;
    public GameObject myOKButton;
    public GameObject myCancelButton;

    public  enum CustomPopupType
    {
        OK,
        OK_CANCEL
    }

    public void Configure(CustomPopupType aType, string aTitleString, string aMessageString)
    {
        // Both types show OK; the type only decides whether Cancel is visible. The title and
        // message are set whatever the type.
        switch(aType)
        {
            case CustomPopupType.OK:
                myOKButton.SetActive(true);
                myCancelButton.SetActive(false);
                break;

            case CustomPopupType.OK_CANCEL:
                myOKButton.SetActive(true);
                myCancelButton.SetActive(true);
                break;
        }

        myTitleText.text = aTitleString;
        myMessageText.text = aMessageString;
    }


    public void onButtonOKPressed()
    {
        UIFEManager.Instance().CloseOverlayScreenWithClick(); 
    }

    public void onButtonCancelPressed()
    {
        UIFEManager.Instance().CloseOverlayScreenWithClick();
    }


	void Start () {
		
	}
	

	void Update () {
		
	}
}
