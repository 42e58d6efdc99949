/*
 * Drives the career cup menu: each frame it reads the cup picked in the scroll list and enables or
 * locks the play button, and on enable it refreshes cup unlocks and each cup's progress bar.
 * Pressing play hands the chosen cup to GameHandler and CupLevelSelect, sets cup game mode, then
 * switches to the cup level select screen; back returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

public class CareerMenu : MonoBehaviour
{
    /// <summary>
    /// Scroll list of cups; its selected index is cast straight to SkiCup.SkiCupType, so the item
    /// order must follow the enum order.
    /// </summary>
    public CustomScrollRect2 myCups;
    public GameObject myPlayButton;
    public Text myPlayButtonText;
    public GameObject myContinentalCupObject;
    public GameObject myWorldCupObject;
    public GameObject myFourHillsCupObject;
    public GameObject mySkiFlyingCupObject;
    public GameObject myTeamTourCupObject;

    void Update()
    {
        // Runs every frame, so the button follows a change of selection or of the cup's lock state
        // at once.
        SkiCup.SkiCupType cup = (SkiCup.SkiCupType)myCups.GetItemSelectedIndex();

        bool locked = SkiCareer.getSkiCup(cup).isLocked();
        if (locked)
        {
            SetPlayState(CupLevelSelect.PlayState.STATE_LOCKED);
            return;
       }
        else
        {
            SetPlayState(CupLevelSelect.PlayState.STATE_PLAY);
        }
    }

    private void OnEnable()
    {
        FECharacter.GetFeCharacter().gameObject.SetActive(true);

        // When CheckForCompleteCup returns true the unlock check is skipped here;
        // OnCupFinishedOKPressed runs it once that overlay is closed.
        if(!SkiCareer.getSeason().CheckForCompleteCup())
        {
            SkiCareer.getSeason().CheckToUnlockCups();
        }

        // Each cup item gets its completion percent from the career data; the cup objects are
        // wired by hand, one per cup type.
        int continentalPercentComplete = SkiCareer.getSkiCup(SkiCup.SkiCupType.CONTINENTAL_CUP).GetCupCompletePercent();
        myContinentalCupObject.GetComponent<ComponentCareerMenuItem>().SetProgress(continentalPercentComplete);

        int percent = SkiCareer.getSkiCup(SkiCup.SkiCupType.TOURNAMENT_CUP).GetCupCompletePercent();
        myFourHillsCupObject.GetComponent<ComponentCareerMenuItem>().SetProgress(percent);


        int skiFlyingPercent = SkiCareer.getSkiCup(SkiCup.SkiCupType.SKI_FLYING_CUP).GetCupCompletePercent();
        mySkiFlyingCupObject.GetComponent<ComponentCareerMenuItem>().SetProgress(skiFlyingPercent);


        int teamTourPercent = SkiCareer.getSkiCup(SkiCup.SkiCupType.TEAM_TOUR_CUP).GetCupCompletePercent();
        myTeamTourCupObject.GetComponent<ComponentCareerMenuItem>().SetProgress(teamTourPercent);

        int worldPercent = SkiCareer.getSkiCup(SkiCup.SkiCupType.WORLD_CUP).GetCupCompletePercent();
        myWorldCupObject.GetComponent<ComponentCareerMenuItem>().SetProgress(worldPercent);

    }

    public void OnCupFinishedOKPressed()
    {
        UIFEManager.Instance().CloseOverlayScreen();

        //Reload after notification
        SkiCareer.getSeason().CheckToUnlockCups();
    }


    public void onBackPressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        UIFEManager.Instance().SetActiveScreen(UIFEManager.Screen.MAIN_MENU);
    }

    public void onPlayPressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);

        // The cup goes to GameHandler and to CupLevelSelect, whose SetCupForEntry also resets its
        // saved event index to 0.
        SkiCup.SkiCupType selctedCup = (SkiCup.SkiCupType)myCups.GetItemSelectedIndex();
        GameHandler.Instance().SetSkiCup(SkiCareer.getSkiCup(selctedCup));
        CupLevelSelect.SetCupForEntry(selctedCup);

        //SetGameMode must go before CupLevelSelect nav
        GameHandler.Instance().SetGameMode(GameHandler.GameMode.CUP);
        // Activating this screen runs CupLevelSelect.OnEnable, which reads the game mode for its
        // title text, hence the order above.
        UIFEManager.Instance().SetActiveScreen(UIFEManager.Screen.CUP_LEVEL_SELECT);
    }

    void SetPlayState(CupLevelSelect.PlayState aPlayState)
    {
        // STATE_FINISHED has no case here, so passing it leaves the button unchanged; Update only
        // ever passes play or locked.
        switch (aPlayState)
        {
            case CupLevelSelect.PlayState.STATE_PLAY:
                myPlayButton.GetComponent<Button>().interactable = true;
                myPlayButtonText.text = LocalizedTextManager.Instance().GetString("TEXT_MENU_PLAY");
                break;
            case CupLevelSelect.PlayState.STATE_LOCKED:
                myPlayButton.GetComponent<Button>().interactable = false;
                myPlayButtonText.text = LocalizedTextManager.Instance().GetString("TEXT_MENU_LOCKED");
                break;
            case CupLevelSelect.PlayState.STATE_RETRY:
                myPlayButton.GetComponent<Button>().interactable = true;
                // Retry goes through the LocalizedText component by key, while the other states
                // write the looked-up string to the Text directly.
                myPlayButtonText.GetComponent<LocalizedText>().SetText("TEXT_MENU_RETRY");
                break;

        }
    }
}
