/*
 * Training results screen. Each enable resets flow, sets the title and balance tab by game mode,
 * and turns the concentration values into whole percentages, averaged over two jumps in pro mode.
 * Each percentage gets a rating text and colour, and pro mode adds balance. The average of all
 * shown percentages is sent as an AppsFlyer event. Start reports the training achievement, and the
 * two buttons hide the screen before leaving or retrying.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

public class TrainingResults : MonoBehaviour {

    public Text myFocusTextResultRating;
    public Text myFocusTextResultScore;

    public Text myTakeOffTextResultRating;
    public Text myTakeOffTextResultScore;

    public Text myLandingTextResultRating;
    public Text myLandingTextResultScore;

    public Text myBalanceTextResultRating;
    public Text myBalanceTextResultScore;

    public Text MyTitleText;

    public GameObject myTiltIcon;

    public GameObject myProBalanceTab;

    /// <summary>
    /// Integer average of the three or four percentages shown, sent with the completion event.
    /// </summary>
    private int myAverageScore;

    void Awake()
    {
        
    }


	// Use this for initialization
	void Start ()
    {
        // Start runs once per object lifetime, after the first OnEnable, so later openings do not
        // report again.
        SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementTrained);
	}

    // Update is called once per frame
    void Update ()
    {
	    
	}

    void OnEnable()
    {
        // Flow is reset to zero on every showing of the results.
        SaveData.Instance().setFlow(0.0f);

        if (SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO)
        {
            myProBalanceTab.SetActive(true);
            MyTitleText.text = LocalizedTextManager.Instance().GetString("TEXT_PRO_TRAINING");

            // The tilt icon appears only in pro mode with tilt controls.
            if (SaveData.Instance().GetControlSystem() == Settings.SettingsControlSystem.TILT)
            {
                myTiltIcon.SetActive(true);
            }
            else
            {
                myTiltIcon.SetActive(false);
            }       
        }
        else
        {
            myTiltIcon.SetActive(false);
            MyTitleText.text = LocalizedTextManager.Instance().GetString("TEXT_CASUAL_TRAINING");
            myProBalanceTab.SetActive(false);
        }

        // The cast cuts off decimals, so 0.876 becomes 87.
        int concentrationLaunch = (int)(GameManager.Instance().GetPlayerConcentrationLaunch1() * 100.0f);
        int concentrationTakeoff = (int)(GameManager.Instance().GetPlayerConcentrationJump1() * 100.0f);
        int concentrationLanding = (int)(GameManager.Instance().GetPlayerConcentrationLand1() * 100.0f);

        if (SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO)
        {
            // In pro mode the second jump is added and halved with integer division: 87 and 88
            // give 175 / 2 = 87.
            concentrationLaunch += (int)(GameManager.Instance().GetPlayerConcentrationLaunch2() * 100.0f);
            concentrationTakeoff += (int)(GameManager.Instance().GetPlayerConcentrationJump2() * 100.0f);
            concentrationLanding += (int)(GameManager.Instance().GetPlayerConcentrationLand2() * 100.0f);

            concentrationLaunch /= 2;
            concentrationTakeoff /= 2;
            concentrationLanding /= 2;
        }

        myFocusTextResultScore.text = string.Empty + concentrationLaunch + " %";
        myTakeOffTextResultScore.text = string.Empty + concentrationTakeoff + " %";
        myLandingTextResultScore.text = string.Empty + concentrationLanding + " %";

        myFocusTextResultRating.text = getRatingForScore(concentrationLaunch);
        myTakeOffTextResultRating.text = getRatingForScore(concentrationTakeoff);
        myLandingTextResultRating.text = getRatingForScore(concentrationLanding);

        myFocusTextResultRating.color = getColorForScore(concentrationLaunch);
        myTakeOffTextResultRating.color = getColorForScore(concentrationTakeoff);
        myLandingTextResultRating.color = getColorForScore(concentrationLanding);

        if (SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO)
        {
            // Balance is averaged as floats before being turned into a percentage, unlike the
            // concentrations, which are cut to integers first.
            float balance = 0.5f * (GameManager.Instance().GetPlayerBalance1() + GameManager.Instance().GetPlayerBalance2());

            int balanceScore = (int)(balance * 100.0f);

            myBalanceTextResultRating.text = getRatingForScore(balanceScore);
            myBalanceTextResultRating.color = getColorForScore(balanceScore);

            myBalanceTextResultScore.text = string.Empty + balanceScore + " %";

            // For example, 85, 90, 70 and 95 give 340 / 4 = 85.
            myAverageScore = (balanceScore + concentrationLaunch + concentrationTakeoff + concentrationLanding) / 4;
        }
        else
        {
            // Casual mode has no balance, so only three values are averaged.
            myAverageScore = (concentrationLaunch + concentrationTakeoff + concentrationLanding) / 3;
        }

        Dictionary<string, string> eventParameters = new Dictionary<string, string>();
        // The average is sent with a percent sign, for example "85%".
        eventParameters.Add("af_success", myAverageScore.ToString() + "%");
        AppsFlyer.trackRichEvent("af_tutorial_completion", eventParameters);
    }

    /// <summary>
    /// Bands with inclusive lower bounds: 95 or more, 86 to 94, 50 to 85, and below 50. So 86 rates
    /// great, and 85 falls in the next band down.
    /// </summary>
    public string getRatingForScore(int aScore)
    {
        if(aScore >= 95)
        {
            return LocalizedTextManager.Instance().GetString("TEXT_EXCELLENT");
        }
        else if(aScore >= 86)
        {
            return LocalizedTextManager.Instance().GetString("TEXT_GREAT");
        }
        else if(aScore >= 50)
        {
            return LocalizedTextManager.Instance().GetString("TEXT_COULD_BE_BETTER");
        }
        else
        {
            return LocalizedTextManager.Instance().GetString("TEXT_TUTORIAL_POOR");
        }
    }

    /// <summary>
    /// Scores from 86 up are green, and everything below is red, including the 50 to 85 band.
    /// </summary>
    public Color getColorForScore(int aScore)
    {
        Color RED = new Color(1.0f, 0.0f, 0.0f, 1.0f);
        Color GREEN = new Color(0.0f, 1.0f, 0.0f, 1.0f);

        if (aScore >= 95)
        {
            return GREEN;
        }
        else if (aScore >= 86)
        {
            return GREEN;
        }
        else
        {
            return RED;
        }
    }
    

    public void OnResultsExit()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        // The screen is hidden before GameManager changes state.
        UIGameManager.Instance().EnableScreen(UIGameManager.Screen.TUTORIAL_RESULTS, false, false);
        GameManager.Instance().OnResultsExitToFE();
    }

    public void OnResultsRetry()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        UIGameManager.Instance().EnableScreen(UIGameManager.Screen.TUTORIAL_RESULTS, false, false);
        GameManager.Instance().OnRetry();
    }
    
}
