/*
 * A settings screen whose controls mirror values held in SaveData. Each toggle handler reads one
 * value, writes its opposite, plays the menu click and calls Refresh, which repaints every control
 * from SaveData. Refresh also runs from Start, but OnEnable does not call it. The sensitivity
 * slider is the exception: OnEnable loads it, and only onBackPressed writes it back and saves.
 * Casual mode greys out the control-system button and the slider and makes onControlSystemChange
 * ignore presses, while OnEnable enables New Game and Edit Profile from career and profile state.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    public Text                 myGamePlayModeText;
    public Button               myControlSystemButton;
    public Text                 myControlSystemText;
    public Image                myControlSystemIcon;
    public Button               myReplayButton;
    public Image                myReplayImage;
    public Button               myMusicButton;
    public Image                myMusicImage;
    public Button               mySfxButton;
    public Image                mySfxImage;
    public Button               myCommentButton;
    public Image                myCommentImage;

    public GameObject           myWatchAdsPanel;
    public Button               myWatchAdsButton;
    public Text                 myWatchAdsText;

    public Button               mySensitivityButton;
    public Text                 mySensitivityText;
    public Slider               mySensitivitySlider;

    public GameObject           myNewGameObject;
    public GameObject           myEditProfileObject;
    

    public Sprite               myTouchSprite;
    public Sprite               myTiltSprite;

    /// <summary>
    /// MODE_NONE is never written by the handlers here; Refresh shows it as the text "NONE" and
    /// leaves the sensitivity and control-system styling untouched.
    /// </summary>
    public enum SettingsGameMode
    {
        MODE_NONE,
        MODE_CASUAL,
        MODE_PRO,
    }

    /// <summary>
    /// NONE is never written by the handlers here; Refresh shows it as "NONE" and keeps the icon's
    /// previous sprite.
    /// </summary>
    public enum SettingsControlSystem
    {
        NONE,
        TOUCH,
        TILT,
    }

    /// <summary>
    /// Anything other than SWITCH_OFF counts as on: Refresh draws NONE as on, and a toggle turns
    /// NONE into SWITCH_OFF.
    /// </summary>
    public enum SettingsSwitchState
    {
        NONE,
        SWITCH_OFF,
        SWITCH_ON,
    }

	// Use this for initialization
	void Start () 
    {
        Refresh();
    }
	
	// Update is called once per frame
	void Update () 
    {
		
	}

    void OnEnable()
    {
        // Sets the slider to the saved value.
        mySensitivitySlider.value = SaveData.Instance().GetControlSensitivity();

        // Disabled buttons get grey, half-transparent text (0.5, 0.5, 0.5, 0.5) and enabled ones
        // opaque white; GetComponentInChildren picks the first Text found under the object.
        if (SaveData.Instance().hasCreatedProfile())
        {
            myEditProfileObject.GetComponent<Button>().interactable = true;
            myEditProfileObject.GetComponentInChildren<Text>().color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            myEditProfileObject.GetComponent<Button>().interactable = false;
            myEditProfileObject.GetComponentInChildren<Text>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }

        // New Game is offered only once the career season is complete; onNewGamePressed repeats
        // this check.
        if (SkiCareer.getSeason().hasCompletedCareer())
        {
            myNewGameObject.GetComponent<Button>().interactable = true;
            myNewGameObject.GetComponentInChildren<Text>().color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            myNewGameObject.GetComponent<Button>().interactable = false;
            myNewGameObject.GetComponentInChildren<Text>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
    }

    public void onBackPressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);

        // The slider value is written and saved only on this exit; leaving through New Game,
        // Tutorial or Edit Profile does not store it.
        SaveData.Instance().SetControlSensitivity(mySensitivitySlider.value);
        SaveData.Instance().Save();

        UIFEManager.Instance().SetMenuBarFocus(true);
        UIFEManager.Instance().SetActiveScreen(UIFEManager.Screen.MAIN_MENU, false);
    }

    public void onGamePlayModeChange()
    {
        // Any mode other than casual, MODE_NONE included, becomes casual; only casual becomes pro.
        if (SaveData.Instance().GetGamePlayMode() == SettingsGameMode.MODE_CASUAL)
        {
            SaveData.Instance().SetGamePlayMode(SettingsGameMode.MODE_PRO);
        }
        else
        {
            SaveData.Instance().SetGamePlayMode(SettingsGameMode.MODE_CASUAL);
        }

        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);
        Refresh();
    }

    public void onControlSystemChange()
    {
        // In casual mode the press is ignored entirely: no change, no sound and no repaint.
        if (SaveData.Instance().GetGamePlayMode() == SettingsGameMode.MODE_CASUAL)
        {
            return;
        }

        // TILT and NONE both switch to TOUCH; only TOUCH switches to TILT.
        if (SaveData.Instance().GetControlSystem() == SettingsControlSystem.TOUCH)
        {
            SaveData.Instance().SetControlSystem(SettingsControlSystem.TILT);
        }
        else
        {
            SaveData.Instance().SetControlSystem(SettingsControlSystem.TOUCH);
        }

        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);
        Refresh();
    }

    public void onReplaysChange()
    {
        if (SaveData.Instance().GetReplaySwitch() == SettingsSwitchState.SWITCH_OFF)
        {
            SaveData.Instance().SetReplaySwitch(SettingsSwitchState.SWITCH_ON);
        }
        else
        {
            SaveData.Instance().SetReplaySwitch(SettingsSwitchState.SWITCH_OFF);
        }

        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);
        Refresh();
    }

    public void OnMusicChange()
    {
        if (SaveData.Instance().GetMusicSwitch() == SettingsSwitchState.SWITCH_OFF)
        {
            // Music is started or stopped immediately, in addition to storing the switch.
            AudioManager.Instance().StartMusic();
            SaveData.Instance().SetMusicSwitch(SettingsSwitchState.SWITCH_ON);
        }
        else
        {
            AudioManager.Instance().StopMusic();
            SaveData.Instance().SetMusicSwitch(SettingsSwitchState.SWITCH_OFF);
        }

        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);
        Refresh();
    }

    public void OnSfxChange()
    {
        if (SaveData.Instance().GetSfxSwitch() == SettingsSwitchState.SWITCH_OFF)
        {
            SaveData.Instance().SetSfxSwitch(SettingsSwitchState.SWITCH_ON);
        }
        else
        {
            SaveData.Instance().SetSfxSwitch(SettingsSwitchState.SWITCH_OFF);
            // Effects already playing are stopped when effects are turned off; the click below is
            // still requested afterwards.
            AudioManager.Instance().StopAllSfx();
        }

        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);
        Refresh();
    }

    public void OnCommentChange()
    {
        if (SaveData.Instance().GetCommentSwitch() == SettingsSwitchState.SWITCH_OFF)
        {
            SaveData.Instance().SetCommentSwitch(SettingsSwitchState.SWITCH_ON);
        }
        else
        {
            SaveData.Instance().SetCommentSwitch(SettingsSwitchState.SWITCH_OFF);
        }

        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);
        Refresh();
    }

    public void OnWatchAdsChange()
    {
        // The click plays before the branch, so the purchase path and the toggle path both sound
        // it.
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);

        // Without the remove-ads purchase, the button starts that purchase instead of toggling,
        // and Refresh is not called on this path.
        if (!SaveData.Instance().hasBoughtNoAds())
        {
            Purchaser.Instance().BuyConsumable(Purchaser.kProductIDNonConsumableRemoveAds);
        }
        else
        {
            // Once the purchase is owned, the button toggles like the other switches.
            if (SaveData.Instance().GetWatchAdsSwitch() == SettingsSwitchState.SWITCH_OFF)
            {
                SaveData.Instance().SetWatchAdsSwitch(SettingsSwitchState.SWITCH_ON);
            }
            else
            {
                SaveData.Instance().SetWatchAdsSwitch(SettingsSwitchState.SWITCH_OFF);
            }
            Refresh();
        }
    }

    /// <summary>
    /// Redraws every control from the save data. The slider is set from it as the page opens, so a
    /// slider change that has not been saved yet stays.
    /// </summary>
    public void Refresh()
    {
        // MODE_NONE only sets the label, so the sensitivity and control-system styling keep
        // whatever the last refresh left.
        switch (SaveData.Instance().GetGamePlayMode())
        {
            case SettingsGameMode.MODE_CASUAL:
                myGamePlayModeText.text = LocalizedTextManager.Instance().GetString("TEXT_CASUAL");
                SwitchSensitivityOff();
                break;

            case SettingsGameMode.MODE_PRO:
                myGamePlayModeText.text = LocalizedTextManager.Instance().GetString("TEXT_PRO");
                SwitchSensitivityOn();
                break;

            case SettingsGameMode.MODE_NONE:
                myGamePlayModeText.text = "NONE";
                break;
        }

        // NONE only sets the label; the icon keeps its previous sprite.
        switch(SaveData.Instance().GetControlSystem())
        {
            case SettingsControlSystem.TOUCH:
                myControlSystemText.text = "TOUCH";
                myControlSystemIcon.sprite = myTouchSprite;
                break;

            case SettingsControlSystem.TILT:
                myControlSystemText.text = "TILT";
                myControlSystemIcon.sprite = myTiltSprite;
                break;

            case SettingsControlSystem.NONE:
                myControlSystemText.text = "NONE";
                break;
        }

        if (SaveData.Instance().GetReplaySwitch() == SettingsSwitchState.SWITCH_OFF)
        {
            ButtonOff(myReplayButton, myReplayImage);
        }
        else
        {
            ButtonOn(myReplayButton, myReplayImage);
        }

        if (SaveData.Instance().GetMusicSwitch() == SettingsSwitchState.SWITCH_OFF)
        {
            ButtonOff(myMusicButton, myMusicImage );
        }
        else
        {
            ButtonOn(myMusicButton, myMusicImage);
        }

        if (SaveData.Instance().GetSfxSwitch() == SettingsSwitchState.SWITCH_OFF)
        {
            ButtonOff(mySfxButton, mySfxImage);
        }
        else
        {
            ButtonOn(mySfxButton, mySfxImage);
        }

        if (SaveData.Instance().GetCommentSwitch() == SettingsSwitchState.SWITCH_OFF)
        {
            ButtonOff(myCommentButton, myCommentImage);
        }
        else
        {
            ButtonOn(myCommentButton, myCommentImage);
        }

        // The ads button colours its label text rather than an icon, and also sets that label to
        // "Off" or "On".
        if (SaveData.Instance().GetWatchAdsSwitch() == SettingsSwitchState.SWITCH_OFF)
        {
            ButtonOff( myWatchAdsButton, myWatchAdsText );
            myWatchAdsText.text = "Off";
        }
        else
        {
            ButtonOn(myWatchAdsButton, myWatchAdsText);
            myWatchAdsText.text = "On";
        }
        
    }

    /// <summary>
    /// Off style: background image dark grey (0.3) at 0.66 alpha and foreground opaque grey (0.4);
    /// the Text and Image-plus-Text overloads below apply the same colours to the foreground they
    /// receive.
    /// </summary>
    void ButtonOff(Button aBackgroundImage, Image aImage )
    {
        aBackgroundImage.image.color = new Color(0.3f, 0.3f, 0.3f, 0.66f);
        aImage.color = new Color(0.4f, 0.4f, 0.4f, 1.0f);
    }

    /// <summary>
    /// On style: background lighter grey (0.66) at 0.66 alpha and foreground opaque white; the
    /// overloads below mirror it.
    /// </summary>
    void ButtonOn(Button aBackgroundImage, Image aImage)
    {
        aBackgroundImage.image.color = new Color(0.66f, 0.66f, 0.66f, 0.66f);
        aImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }

    void ButtonOff(Button aBackgroundImage, Text aText)
    {
        aBackgroundImage.image.color = new Color(0.3f, 0.3f, 0.3f, 0.66f);
        aText.color = new Color(0.4f, 0.4f, 0.4f, 1.0f);
    }

    void ButtonOn(Button aBackgroundImage, Text aText)
    {
        aBackgroundImage.image.color = new Color(0.66f, 0.66f, 0.66f, 0.66f);
        aText.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }

    void ButtonOff(Button aBackgroundImage, Image aImage, Text aText )
    {
        aBackgroundImage.image.color = new Color(0.3f, 0.3f, 0.3f, 0.66f);
        aImage.color = new Color(0.4f, 0.4f, 0.4f, 1.0f);
        aText.color = new Color(0.4f, 0.4f, 0.4f, 1.0f);
    }

    void ButtonOn(Button aBackgroundImage, Image aImage, Text aText)
    {
        aBackgroundImage.image.color = new Color(0.66f, 0.66f, 0.66f, 0.66f);
        aText.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        aImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }

    /// <summary>
    /// Casual styling: greys out the sensitivity button, its text and every Image under the slider,
    /// and disables the Slider component so it stops taking input. It also greys out the
    /// control-system button, matching the early return in onControlSystemChange.
    /// </summary>
    void SwitchSensitivityOff()
    {
        mySensitivityButton.image.color = new Color(0.3f, 0.3f, 0.3f, 0.6f);
        mySensitivityText.color = new Color(0.3f, 0.3f, 0.3f, 1.0f);

        Image [] sliderImages = mySensitivitySlider.GetComponentsInChildren<Image>();
        foreach( Image x in sliderImages )
        {
            x.color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
        }

        mySensitivitySlider.enabled = false;

        ButtonOff( myControlSystemButton, myControlSystemIcon, myControlSystemText );
    }

    /// <summary>
    /// Pro styling: restores white foregrounds and re-enables the slider, but the sensitivity
    /// button's background uses 0.4 grey rather than the 0.66 of ButtonOn.
    /// </summary>
    void SwitchSensitivityOn()
    {
        mySensitivityButton.image.color = new Color(0.4f, 0.4f, 0.4f, 0.66f);
        mySensitivityText.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);


        Image[] sliderImages = mySensitivitySlider.GetComponentsInChildren<Image>();
        foreach (Image x in sliderImages)
        {
            x.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }

        mySensitivitySlider.enabled = true;
        
        ButtonOn( myControlSystemButton, myControlSystemIcon, myControlSystemText );
    }

    public void OnTutorialPressed()
    {
        // Save runs before StartTutorial, so the current save data is written before the tutorial
        // begins.
        SaveData.Instance().Save();
        Analytics.CustomEvent("Played Tutorial From Settings");
        GameHandler.Instance().StartTutorial();
    }

    public void onNewGamePressed()
    {
        // Repeats the OnEnable condition, so with an incomplete career nothing happens, not even
        // the click.
        if (SkiCareer.getSeason().hasCompletedCareer())
        {
            AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);
            // A new career is created and saved before returning to the main menu with the menu
            // bar focused.
            SkiCareer.CreateNew();
            SaveData.Instance().Save();

            UIFEManager.Instance().SetMenuBarFocus(true);
            UIFEManager.Instance().SetActiveScreen(UIFEManager.Screen.MAIN_MENU, false);
        }
    }

    public void onEditProfilePressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);
        UIFEManager.Instance().SetActiveScreen(UIFEManager.Screen.PROFILE_EDIT, false);
    }

    public void onResetProfilePressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);
        // Opens the reset-profile popup as an overlay rather than switching screens.
        UIFEManager.Instance().SetActiveOverlayScreen(UIFEManager.Screen.OVERLAY_RESET_PROFILE_POPUP);
    }
}
