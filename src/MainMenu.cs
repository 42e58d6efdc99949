/*
 * Runs the main menu: on start it fades the screen in from black, and its buttons route to quick
 * jump, settings and career mode. First-time players are sent through the game mode overlay before
 * quick jump, and through the profile editor before the career menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.Video;
using UnityEngine.UI;


using UnityEngine.Advertisements;

using System.Collections;

using UnityEngine.Analytics;

using System.Collections.Generic;

public class MainMenu : MonoBehaviour
{



    void Start()
    {
        StartCoroutine(InitialTransitionIn());
    }

    void Update()
    {

   
    }

    public void onTestFBPress()
    {
        // Opens an OK-only popup with fixed text to check that the custom popup shows.
        UIFEManager.Instance().configureAndOpenCustomPopup(CustomPopupScreen.CustomPopupType.OK, "Hello", "Testing to see if the custom popup windiow and text works");

    }




    public void onQuickJumpPressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);

        // The first press only marks the tutorial as played and opens the game mode overlay; quick
        // jump opens on later presses.
        if(!SaveData.Instance().hasPlayedTutorial())
        {
            SaveData.Instance().SetHasPlayedTutorial();
            SaveData.Instance().Save();
            UIFEManager.Instance().SetActiveOverlayScreen(UIFEManager.Screen.OVERLAY_GAME_MODE);
        }
        else
        {
            UIFEManager.Instance().SetActiveScreen(UIFEManager.Screen.QUICK_JUMP);
        }
    }

    public void onSettingsPressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        UIFEManager.Instance().SetActiveScreen(UIFEManager.Screen.SETTINGS);
    }

    public void onCareerModePressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);

        if (!SaveData.Instance().hasCreatedProfile())
        {
            // The follow-up screen is set before opening the profile editor, which reads it
            // through GetAfterCreateProfileScreen on accept.
            UIFEManager.Instance().SetAfterCreateProfileScreen(UIFEManager.Screen.CAREER_MENU);
            UIFEManager.Instance().SetActiveScreen(UIFEManager.Screen.PROFILE_EDIT);

            
        }
        else
        {
            UIFEManager.Instance().SetActiveScreen(UIFEManager.Screen.CAREER_MENU);
            
        }
    }

    public IEnumerator InitialTransitionIn()
    {
        // Looks the canvas up by the object name "Canvas", so the scene needs an object with that
        // exact name.
        GameObject canvas = GameObject.Find("Canvas");
        TransitionManager.Instance().SetCanvas(canvas);
        TransitionManager.Instance().SetTransitionInHeld();

        //go from black to full opacity
        TransitionManager.Instance().SetTransitionFomula(TransitionManager.TransitionFormula.QUADRATIC);
        TransitionManager.Instance().SetColor(new Color(0, 0, 0, 1.0f));
        TransitionManager.Instance().TransitionOut(1.0f);


        yield return new WaitForSeconds(1);


    }
}
