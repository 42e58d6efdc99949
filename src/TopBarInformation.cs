/*
 * Runs the top bar that shows cash, stars, flow and player level, plus buttons that open the
 * store, stats and profile screens. The shown values live in static fields, so they carry over
 * when the bar is rebuilt with a new screen; Update eases each one a step per frame toward the
 * saved value and redraws it through the Set methods. Level changes pass through SetLevel, which
 * also reports level achievements. The store buttons set the static store tab before opening the
 * store overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarInformation : MonoBehaviour
{
    private static TopBarInformation s_instance = null;

    public Text myCashString;
    public Text mySPString;
    public Image myFlow;
    public Image myLevel;
    public Text myLevelText;

    public Image myFlowIcon;
    public Sprite myFlowSingleImage;
    public Sprite myFlowDoubleImage;
    /// <summary>
    /// Tracks which flow sprite is shown, so Update swaps sprites only when the flow counter
    /// reaches or leaves the value 2.
    /// </summary>
    private bool mySingleFlow = true;

    private static float myCashDisplayValue;
    private static float myLevelDisplayValue;
    private static float myFlowDisplayValue;
    private static float mySPDisplayValue;

    /// <summary>
    /// Set by the first Awake; display values are seeded from the save data only then, and later
    /// instances keep animating from what was last shown.
    /// </summary>
    private static bool once = false;
    /// <summary>
    /// Public and static so other code can hold back the star count-up; Update spends it down by
    /// the frame time only while stars are rising.
    /// </summary>
    public static float myDelayIncerasingSPTime;


    void Awake()
    {
        s_instance = this;
        if (!once)
        {
            myDelayIncerasingSPTime = 0.0f;

            once = true;
            myCashDisplayValue = SaveData.Instance().getCash();
            mySPDisplayValue = SaveData.Instance().getSP();
            myFlowDisplayValue = SaveData.Instance().getFlow();
            myLevelDisplayValue = SkiCareer.getLevel();
        }
        else
        {
            // On a rebuilt bar, the count sound plays when cash has grown since it was last shown,
            // as the count-up is about to start.
            if (SaveData.Instance().getCash() > myCashDisplayValue)
            {
                AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_COUNT);
            }
        }
        SetCashAmmount((int)myCashDisplayValue);
        SetSPAmmount((int)mySPDisplayValue);
        SetFlow(myFlowDisplayValue);

        // Level is reset to the saved value here, so unlike cash and stars it does not animate
        // across a rebuild.
        myLevelDisplayValue = SkiCareer.getLevel();
        SetLevel(myLevelDisplayValue);
    }

    public void SetCashAmmount( int aNumber )
    {
        // The n0 format adds group separators for the current culture, such as 12,345.
        myCashString.text = string.Empty + aNumber.ToString("n0");
    }

    public void SetSPAmmount(int aNumber)
    {
        mySPString.text = string.Empty + aNumber.ToString("n0");
    }

    public void SetFlow( float aFillAmount )
    {
        // Capped at 1 so a flow above full still shows a full bar.
        myFlow.fillAmount = Mathf.Min(aFillAmount, 1.0f);
    }

    /// <summary>
    /// Splits a level value into its whole part, shown as text, and its fraction, shown as the bar
    /// fill: 12.4 shows 12 with the bar 0.4 full.
    /// </summary>
    public void SetLevel( float aLevel )
    {
        int currentLevelInt = (int)aLevel;
        // fillAmount still holds the fraction from the previous call, so the new level is compared
        // with it before it is overwritten; a level of 20 or more reports the beginner and
        // intermediate achievements, and so on in steps of 10 up to 50.
        if( aLevel > myLevel.fillAmount )
        {
            if (currentLevelInt >= 10)
                SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementBeginner);
            
            if (currentLevelInt >= 20)
                SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementIntermediate);

            if (currentLevelInt >= 30)
                SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementAdvanced);

            if (currentLevelInt >= 40)
                SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementProfrssional);

            if (currentLevelInt >= 50)
                SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementMentor);
        }

        myLevelText.text = (currentLevelInt).ToString(); 

        aLevel -= currentLevelInt;
        myLevel.fillAmount = aLevel;
    }

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {

        if( mySingleFlow && SaveData.Instance().getFlowCounter() == 2 )
        {
            mySingleFlow = false;
            myFlowIcon.sprite = myFlowDoubleImage;
        }
        else if( !mySingleFlow && SaveData.Instance().getFlowCounter() != 2 )
        {
            mySingleFlow = true;
            myFlowIcon.sprite = myFlowSingleImage;
        }

        int cashAmmount = SaveData.Instance().getCash();

        if( cashAmmount != (int)myCashDisplayValue )
        {
            // EASE IN, EASE OUT ANIMATIONS BABY YEAH!
            if( cashAmmount > myCashDisplayValue )
            {
                // Speed is a tenth of the gap scaled by frame time, with a floor of 1 per frame: a
                // gap of 1000 at 32 frames per second moves 100 per frame, so large gains slow as
                // they close in.
                float speed = 0.1f * Mathf.Abs(myCashDisplayValue - cashAmmount) * ( 32.0f * Time.deltaTime);
                if( speed < 1.0f )
                    speed = 1.0f;


                // Clamped so the shown cash never passes the saved value while rising.
                myCashDisplayValue = Mathf.Min(myCashDisplayValue + speed, cashAmmount);
            }
            else
            {
                // Falling uses a larger factor, so losses count down faster than gains count up.
                float speed = 0.1f * Mathf.Abs(myCashDisplayValue - cashAmmount) * ( 100.0f * Time.deltaTime);
                if( speed < 1.0f )
                    speed = 1.0f;

                myCashDisplayValue = Mathf.Max(myCashDisplayValue - speed, 0);
                
            }

            SetCashAmmount((int)myCashDisplayValue);
        }

        int spAmmount = SaveData.Instance().getSP();

        if( spAmmount != mySPDisplayValue )
        {
            // EASE IN, EASE OUT ANIMATIONS BABY YEAH!
            if( spAmmount > mySPDisplayValue )
            {
                if( myDelayIncerasingSPTime > 0.0f )
                {
                    myDelayIncerasingSPTime -= Time.deltaTime;
                }
                else
                {
                    float speed = 0.1f * Mathf.Abs(mySPDisplayValue - spAmmount) * ( 40.0f * Time.deltaTime);
                    if( speed < 1.0f )
                        speed = 1.0f;


                    mySPDisplayValue = Mathf.Min(mySPDisplayValue + speed, spAmmount);
                }
            }
            else
            {
                float speed = 0.1f * Mathf.Abs(mySPDisplayValue - spAmmount) * ( 100.0f * Time.deltaTime);
                if( speed < 1.0f )
                    speed = 1.0f;

                mySPDisplayValue = Mathf.Max(mySPDisplayValue - speed, 0);

            }

            SetSPAmmount((int)mySPDisplayValue);
        }

        // DO LEVEL
        float newLevel = SkiCareer.getLevel();

        if( newLevel != myLevelDisplayValue )
        {
            if( newLevel > myLevelDisplayValue )
            {  
                // Level rises by a fifth of the gap per second, but at least 1/60 of a level per
                // frame, so small gains still finish quickly; a drop is shown at once.
                float speed = 2.0f * Mathf.Abs(myLevelDisplayValue - newLevel) * ((1.0f/10.0f) * Time.deltaTime);
                if( speed < (1.0f/60.0f) )
                    speed = (1.0f/60.0f);

                myLevelDisplayValue = Mathf.Min(myLevelDisplayValue + speed, newLevel);
            }
            else
            {
                myLevelDisplayValue = newLevel;
            }

            SetLevel(myLevelDisplayValue);
        }

        // DO FLOW
        float newFlow = SaveData.Instance().getFlow();

        if( newFlow != myFlowDisplayValue )
        {
            if( newFlow > myFlowDisplayValue )
            {  
                // Flow uses the same 1/60 floor per frame both ways, with twice the time factor
                // when falling.
                float speed = 0.1f * Mathf.Abs(myFlowDisplayValue - newFlow) * ((1.0f/10.0f) * Time.deltaTime);
                if( speed < (1.0f/60.0f) )
                    speed = (1.0f/60.0f);

                myFlowDisplayValue = Mathf.Min(myFlowDisplayValue + speed, newFlow);
            }
            else
            {
                float speed = 0.1f * Mathf.Abs(myFlowDisplayValue - newFlow) * ((1.0f/5.0f) * Time.deltaTime);
                if( speed < (1.0f/60.0f) )
                    speed = (1.0f/60.0f);

                myFlowDisplayValue = Mathf.Max(myFlowDisplayValue - speed, 0);
            }

            SetFlow(myFlowDisplayValue);
        }
	}


    public void onStoreButtonPressedDollars()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        Store.SetActiveMenu(Store.Menu.EXCHANGE);
        onStoreButtonPressed();
    }
    
    public void onStoreButtonPressedSP()
    {
        Store.SetActiveMenu(Store.Menu.BUY_SP);
        onStoreButtonPressed();
    }
    public void onStoreButtonPressedFREE()
    {
        Store.SetActiveMenu(Store.Menu.FREE);
        onStoreButtonPressed();
    }

    public void onStoreButtonPressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        UIFEManager.Instance().SetActiveOverlayScreen(UIFEManager.Screen.OVERLAY_STORE);
    }


    public void onStatsButtonPressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        UIFEManager.Instance().SetActiveOverlayScreen(UIFEManager.Screen.OVERLAY_STATS);
    }

    public void onProfileButtonPressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);

        // Players without a profile are sent to the profile editor instead of the profile view.
        if( !SaveData.Instance().hasCreatedProfile() )
        {
            UIFEManager.Instance().SetActiveScreen(UIFEManager.Screen.PROFILE_EDIT);
        }
        else
        {
            UIFEManager.Instance().SetActiveScreen(UIFEManager.Screen.PROFILE);  
        }

    }

}
