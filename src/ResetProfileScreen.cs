/*
 * A confirmation overlay for resetting the profile. Both answers play the menu click and close the
 * overlay, but only Yes first resets the profile through the save data.
 */
using UnityEngine;

public class ResetProfileScreen : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

    public void OnSelectNo()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);
        UIFEManager.Instance().CloseOverlayScreen();
    }

    public void OnSelectYes()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);
        SaveData.Instance().ResetProfile();
        UIFEManager.Instance().CloseOverlayScreen();
    }
}
