/*
 * Edits the player profile: on enable it fills the name field from the save data, and on the first
 * Update it scrolls the flag list to the saved nation. Accept stores the selected nation and, if
 * valid, the new name, marks the profile as created, saves, and moves to whatever screen was set
 * to follow profile creation; the first time, it also opens the game mode overlay.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EditProfileScreen : MonoBehaviour
{

    public InputField myPlayerNameInputField;

    // flag objects
    public CustomScrollRect2 myFlagObjects;
    private int myUpdatesSinceEnable;

    private void Start()
    {

    }

    private void Update()
    {
        // The first frame after enabling, once the flag list has collected its flags, it shows the saved nation.
        if (myUpdatesSinceEnable++ == 0)
            myFlagObjects.SnapScrollToChild((int)SaveData.Instance().getProfileNation());
    }

    /// <summary>
    /// Only the space character counts, so a tab makes it return false; an empty string returns
    /// true.
    /// </summary>
    public bool ConsistsOfWhiteSpace(string s)
    {
        foreach (char c in s)
        {
            if (c != ' ')
            {
                return false;
            }
        }
        return true;
    }

    private void OnEnable()
    {
        // Reset on each enable so Update snaps the flag list once per showing.
        myUpdatesSinceEnable = 0;
        myPlayerNameInputField.text = SaveData.Instance().getProfileUsername();
    }

    private void OnGui()
    {
        
    }


    

    public void onProfileEditAccept()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);

        NationData.Country selectedCountry = myFlagObjects.GetItemSelected().GetComponent<ComponentProfileEditFlag>().myNation;

        SaveData.Instance().SetProfileNation(selectedCountry);


        // A blank or all-space name is rejected and the field is restored to the saved name.
        if ((myPlayerNameInputField.text != string.Empty) && !ConsistsOfWhiteSpace(myPlayerNameInputField.text) )
        {
            SaveData.Instance().SetProfileUsername(myPlayerNameInputField.text);
        }
        else
        {
            myPlayerNameInputField.text = SaveData.Instance().getProfileUsername();
        }
        // The profile is marked created and saved whether or not the name changed.
        SaveData.Instance().SetHasCreatedProfile();
        SaveData.Instance().Save();
        UIFEManager.Instance().SetActiveScreen(UIFEManager.Instance().GetAfterCreateProfileScreen(), true);

        //Only open the GameModeScreen/tutorial setup popup if the players profile was just being created (!hasPlayedTut), 
        //Notification pops up first, so open this last
        if(!SaveData.Instance().hasPlayedTutorial())
        {
            SaveData.Instance().SetHasPlayedTutorial();
            SaveData.Instance().Save();
            UIFEManager.Instance().SetActiveOverlayScreen(UIFEManager.Screen.OVERLAY_GAME_MODE);
        }

    }

    public void onProfileEditBack()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        UIFEManager.Instance().SetActiveScreen(UIFEManager.Screen.MAIN_MENU);
    }


}
