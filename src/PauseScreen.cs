/*
 * Runs the in-game pause menu. Enabling it pauses audio, resets the two timers and colours the
 * music and sound toggles from SaveData. Update counts how long the menu has been open and, unless
 * the no-ads purchase is owned, periodically tries to show an interstitial ad. Resume, retry and
 * exit all share the killInput flag, so only the first of them to pass its checks runs per
 * opening. That flag also blocks the toggles. The toggles write the switch to SaveData, start or
 * stop audio, and then call Refresh to recolour the buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseScreen : MonoBehaviour {

    public Image mySfxBgImage;
    public Image mySfxIconImage;

    public Image myMusicBgImage;
    public Image myMusicIconImage;

    /// <summary>
    /// Seconds since the menu was last enabled; OnResumeGame ignores presses until this reaches
    /// 0.5.
    /// </summary>
    private float myPauseTime;
    /// <summary>
    /// Ad countdown in seconds; an ad is attempted once it passes 5, and negative values set after
    /// an ad push the next attempt further out.
    /// </summary>
    private float myPauseShowAdTime;

    /// <summary>
    /// Set by the first resume, retry or exit that goes through, and cleared only by OnEnable, so
    /// repeated taps cannot run two leaving actions.
    /// </summary>
    private bool killInput = false;

    // ------------------------------------------------------------------------

    void OnEnable()
    {
        // Audio is paused on every opening; each leaving handler undoes this with
        // PauseResume(false).
        AudioManager.Instance().PauseResume(true);
        myPauseTime = 0.0f;
        myPauseShowAdTime = 0.0f;
        Refresh();
        // Clearing the flag here re-arms the buttons for the next time the menu is shown.
        killInput = false;
    }

    void Update()
    {
        myPauseTime += Time.deltaTime;

        // The ad timer only advances for players without the no-ads purchase.
        if (SaveData.Instance().hasBoughtNoAds() == false)
        {
            myPauseShowAdTime += Time.deltaTime;
            if (myPauseShowAdTime > 5.0f)
            {
                if (AdManager.IsAdAvailable(AdManager.AdType.INTERSTITIAL))
                {
                    AdManager.ShowAd(AdManager.AdType.INTERSTITIAL, ShowAdFinishedCallback);
                    // Setting -120 means at least 125 more seconds of open menu before the next
                    // attempt passes the 5-second check.
                    myPauseShowAdTime = -120;
                }
                else
                {
                    // With no ad ready, the timer drops back to 3, so the check is retried after
                    // about 2 more seconds.
                    myPauseShowAdTime = 3;
                }
            }
        }
    }

    public void ShowAdFinishedCallback(bool aSuccessFlag)
    {
        // Whether or not the ad succeeded, the countdown restarts at -60, giving 65 seconds until
        // the next attempt.
        myPauseShowAdTime = -60;
    }

    // ------------------------------------------------------------------------

    public void OnPauseGame()
    {
        // The screen is shown first, then GameManager is told the game is paused.
        UIGameManager.Instance().EnableScreen(UIGameManager.Screen.PAUSE_SCREEN, true);
        GameManager.Instance().onPauseGame();
    }

    // ------------------------------------------------------------------------

    public void OnResumeGame()
    {
        if (killInput)
        {
            return;
        }
        else
        {
            // Presses in the first half second are dropped without setting killInput, so a later
            // press still resumes.
            if (myPauseTime < 0.5f)
            {
                return;
            }
            else
            {
                killInput = true;
                AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
                UIGameManager.Instance().EnableScreen(UIGameManager.Screen.PAUSE_SCREEN, false);
                GameManager.Instance().onResumeGame();
                // Audio resumes only after the screen is hidden and the game resumed.
                AudioManager.Instance().PauseResume(false);
            }
        }
    }

    public void OnRetry()
    {
        if(killInput)
        {
            return;
        }
        else
        {
            killInput = true;
            AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
            UIGameManager.Instance().EnableScreen(UIGameManager.Screen.PAUSE_SCREEN, false);
            GameManager.Instance().OnRetry();
            AudioManager.Instance().PauseResume(false);
        }
    }

    // ------------------------------------------------------------------------

    public void OnExit()
    {
        if (killInput)
        {
            return;
        }
        else
        {
            killInput = true;
            AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
            UIGameManager.Instance().EnableScreen(UIGameManager.Screen.PAUSE_SCREEN, false, false);
            AudioManager.Instance().PauseResume(false);
            // The HUD is reset before control goes back to the front end.
            Hud.Instance().Reset();
            GameManager.Instance().OnPauseExitToFE();
        }
    }

    // ------------------------------------------------------------------------

    public void OnToggleSfx()
    {
        if (killInput)
        {
            return;
        }
        else
        {
            // This flips the stored switch. Switching off also stops any effects already playing.
            if (SaveData.Instance().GetSfxSwitch() == Settings.SettingsSwitchState.SWITCH_OFF)
            {
                SaveData.Instance().SetSfxSwitch(Settings.SettingsSwitchState.SWITCH_ON);
            }
            else
            {
                SaveData.Instance().SetSfxSwitch(Settings.SettingsSwitchState.SWITCH_OFF);
                AudioManager.Instance().StopAllSfx();
            }

            Refresh();
        }
    }

    // ------------------------------------------------------------------------

    public void OnToggleMusic()
    {
        if(killInput)
        {
            return;
        }
        else
        {
            if (SaveData.Instance().GetMusicSwitch() == Settings.SettingsSwitchState.SWITCH_OFF)
            {
                // Music is started before the switch is saved as on; turning it off stops the
                // music, then saves off.
                AudioManager.Instance().StartMusic();
                SaveData.Instance().SetMusicSwitch(Settings.SettingsSwitchState.SWITCH_ON);
            }
            else
            {
                AudioManager.Instance().StopMusic();
                SaveData.Instance().SetMusicSwitch(Settings.SettingsSwitchState.SWITCH_OFF);
            }

            Refresh();
        }     
    }

    // ------------------------------------------------------------------------

    private void Refresh()
    {
        // Refresh reads both switches from SaveData each call: off gives a dark grey background
        // and a dimmed grey icon, on gives a black background and a white icon.
        if (SaveData.Instance().GetMusicSwitch() == Settings.SettingsSwitchState.SWITCH_OFF)
        {
            myMusicBgImage.color = new Color(0.2f, 0.2f, 0.2f);
            myMusicIconImage.color = new Color(0.6f, 0.6f, 0.6f);
        }
        else
        {
            myMusicBgImage.color = new Color(0.0f, 0.0f, 0.0f);
            myMusicIconImage.color = new Color(1.0f, 1.0f, 1.0f);
        }

        if (SaveData.Instance().GetSfxSwitch() == Settings.SettingsSwitchState.SWITCH_OFF)
        {
            mySfxBgImage.color = new Color(0.2f, 0.2f, 0.2f);
            mySfxIconImage.color = new Color(0.6f, 0.6f, 0.6f);
        }
        else
        {
            mySfxBgImage.color = new Color(0.0f, 0.0f, 0.0f);
            mySfxIconImage.color = new Color(1.0f, 1.0f, 1.0f);
        }
    }
}
