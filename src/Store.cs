/*
 * Drives the store overlay, which has three tabbed panels: buying stars with real money,
 * exchanging stars for cash, and free offers such as a rewarded video. The tab to show is kept in
 * a static field, so other screens call SetActiveMenu before opening the overlay and OnEnable then
 * applies it through SetMenu. Each frame Update hides one-time offers already owned, shows a
 * message when purchases have been restored, and on the exchange tab redraws the exchange preview
 * when the slider moves. Purchases go through the purchaser singleton, while the exchange and the
 * ad reward change the saved totals directly.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class Store : MonoBehaviour
{

    /// <summary>
    /// Tabs of the store; the value decides which panel SetMenu shows and which nav button it
    /// highlights.
    /// </summary>
    public enum Menu
    {
        BUY_SP, 
        EXCHANGE,
        FREE
    }

    public Button myBuySpButton;
    public Button myExchangeButton;
    public Button myFreeButton;

    public Text myBuySpText;
    public Text myExchangeText;
    public Text myFreeText;

    public GameObject myRateGameObject;
    public GameObject myDoubleAllCashObject;
    public GameObject myBuyAdsObject;

    public Color myBBgColorSelected;
    public Color myIconColorSelected;

    public Color myBBgColorDeSelected;
    public Color myIconColorDeSelected;
    

    public GameObject myBuySpMenu;
    public GameObject myExchangeManu;
    public GameObject myFreeMenu;

    /// <summary>
    /// Static so the chosen tab outlives this component and can be set while the store is closed;
    /// it keeps the last tab opened until changed, starting on buying stars.
    /// </summary>
    private static Menu myActiveMenu = Menu.BUY_SP;

	// Use this for initialization
	void Start ()
    {
        // Prices are filled once, when the store first starts, not on every enable.
        setPrices();
	}

    public static void SetActiveMenu(Store.Menu aMenu)
    {
        myActiveMenu = aMenu;
    }

    /// <summary>
    /// Hides the double-cash and remove-ads offers once owned, and shows the rate offer only to
    /// players who have not rated and have made at least three decent jumps. Each SetActive is
    /// guarded by activeSelf so an object is only touched when its state changes, as this also runs
    /// every frame.
    /// </summary>
    private void CheckAndRemoveNonConsumables()
    {
        if( SaveData.Instance().hasBoughtDoubleCoins() )
        {
            if( myDoubleAllCashObject.activeSelf )
                myDoubleAllCashObject.SetActive(false);
        }

        if( SaveData.Instance().hasBoughtNoAds() )
        {
            if( myBuyAdsObject.activeSelf )
                myBuyAdsObject.SetActive(false);
        }


        if( SaveData.Instance().hasRatedGame() )
        {
            if( myRateGameObject.activeSelf )
                myRateGameObject.SetActive(false);
        }
        else
        {
            if( TrackData.myNumerOfDecentJumps >= 3 )
            {
                if( !myRateGameObject.activeSelf )
                    myRateGameObject.SetActive(true);
            }
            else
            {
                if( myRateGameObject.activeSelf )
                    myRateGameObject.SetActive(false);
            }
        }

    }

    public void OnEnable()
    {
        CheckAndRemoveNonConsumables();

        // -1 marks the preview as stale, so the next Update on the exchange tab redraws the texts
        // without playing the slider sound.
        myLastExchangeSliderValue = -1.0f;
        SetMenu(myActiveMenu);
    }

    /// <summary>
    /// Its value is multiplied by the player's star total to get the number of stars to exchange.
    /// </summary>
    public Slider myExchangeSlider;
    private float myLastExchangeSliderValue;
    public Text myExchangeSpAmountText;
    public Text myExchangeResultText;
    public Text myBuySP1PriceText;
    public Text myBuySP2PriceText;
    public Text myBuySP3PriceText;
    public Text myBuySP4PriceText;
    public Text myBuySP5PriceText;
    public Text myBuyRemovedAdsPriceText;
    public Text myBuyDoubleCoinsPrice;


	// Update is called once per frame
	void Update ()
    {
        // While the purchaser reports restored purchases, the restore success message is shown and
        // the rest of this frame's work is skipped.
        if( Purchaser.Instance().HaveRestoresPurchased() )
        {
            UIFEManager.Instance().SetActiveOverlayScreen(UIFEManager.Screen.OVERLAY_STORE_MESSAGE);
            UIFEManager.Instance().SetStoreMessageString(LocalizedTextManager.Instance().GetString("TEXT_RESTORE_SUCCESS"));
            return;
        }


        CheckAndRemoveNonConsumables();

        if( myActiveMenu == Menu.EXCHANGE )
        {
            float exchangeValue = myExchangeSlider.value;

            // Work is done only when the slider value differs from the last one handled, so a
            // still slider costs nothing.
            if( exchangeValue != myLastExchangeSliderValue )
            {
                // The roulette sound plays only for moves larger than 0.01, and never on the
                // forced redraw after the -1 reset.
                if( myLastExchangeSliderValue != -1.0f )
                {
                    if (Mathf.Abs(exchangeValue - myLastExchangeSliderValue) > 0.01f)
                    {
                        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_ROULETTE, 3);
                    }
                }

                myLastExchangeSliderValue = exchangeValue;


                float exchangeAmount = myExchangeSlider.value * SaveData.Instance().getSP();
                // The cast truncates, so partial stars are never exchanged: slider 0.5 with 13
                // stars gives 6.5, shown as 6 stars.
                int exchangeAmountFixed = (int)exchangeAmount;

                myExchangeSpAmountText.text = exchangeAmountFixed.ToString() + "★";

                int cashNow = SaveData.Instance().getCash();
                // Each star is worth 50 cash; with 1000 cash and 6 stars the result shows 1300$.
                int cashBonus = exchangeAmountFixed * 50;
                myExchangeResultText.text = (cashNow + cashBonus).ToString() + "$";

            }


        }
	}


    /// <summary>
    /// Each price label is bound to one product ID; labels without a localized price end up hidden.
    /// </summary>
    private void setPrices()
    {
        CheckAndSetPrice(myBuyRemovedAdsPriceText, Purchaser.kProductIDNonConsumableRemoveAds);      
        CheckAndSetPrice(myBuySP1PriceText, Purchaser.kProductIDConsumableSP5);
        CheckAndSetPrice(myBuySP2PriceText, Purchaser.kProductIDConsumableSP4);
        CheckAndSetPrice(myBuySP3PriceText, Purchaser.kProductIDConsumableSP3);
        CheckAndSetPrice(myBuySP4PriceText, Purchaser.kProductIDConsumableSP2);
        CheckAndSetPrice(myBuySP5PriceText, Purchaser.kProductIDConsumableSP1);
        CheckAndSetPrice(myBuyDoubleCoinsPrice, Purchaser.kProductIDNonConsumableDoubleCoins);  
	}

    /// <summary>
    /// Shows the localized price for the product in the label, or hides the label when the
    /// purchaser has no price for it.
    /// </summary>
    private void CheckAndSetPrice(Text aTextObject, string aProductString)
    {
        if (Purchaser.Instance().haveLocalizedPriceForProduct(aProductString))
        {
            aTextObject.text = Purchaser.Instance().GetLocalizedPriceForProduct(aProductString);
            aTextObject.gameObject.SetActive(true);
        }
        else
        {
            aTextObject.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Stores the tab and restyles the nav bar: the chosen button and its text get the selected
    /// colors, the other two the deselected ones, and only the chosen panel stays active.
    /// </summary>
    private void SetMenu(Menu aItem)
    {
        myActiveMenu = aItem;

        switch( aItem )
        {
            case Menu.BUY_SP:
                myBuySpButton.gameObject.GetComponent<Image>().color = myBBgColorSelected;
                myBuySpText.color = myIconColorSelected;

                myExchangeButton.gameObject.GetComponent<Image>().color = myBBgColorDeSelected;
                myExchangeText.color = myIconColorDeSelected;

                myFreeButton.gameObject.GetComponent<Image>().color = myBBgColorDeSelected;
                myFreeText.color = myIconColorDeSelected;


                myBuySpMenu.SetActive(true);
                myFreeMenu.SetActive(false);
                myExchangeManu.SetActive(false);
                break;

            case Menu.EXCHANGE:
                myExchangeButton.gameObject.GetComponent<Image>().color = myBBgColorSelected;
                myExchangeText.color = myIconColorSelected;

                myBuySpButton.gameObject.GetComponent<Image>().color = myBBgColorDeSelected;
                myBuySpText.color = myIconColorDeSelected;

                myFreeButton.gameObject.GetComponent<Image>().color = myBBgColorDeSelected;
                myFreeText.color = myIconColorDeSelected;


                myExchangeManu.SetActive(true);
                myFreeMenu.SetActive(false);
                myBuySpMenu.SetActive(false);
                break;

            case Menu.FREE:
                myFreeButton.gameObject.GetComponent<Image>().color = myBBgColorSelected;
                myFreeText.color = myIconColorSelected;

                myExchangeButton.gameObject.GetComponent<Image>().color = myBBgColorDeSelected;
                myExchangeText.color = myIconColorDeSelected;

                myBuySpButton.gameObject.GetComponent<Image>().color = myBBgColorDeSelected;
                myBuySpText.color = myIconColorDeSelected;

                myFreeMenu.SetActive(true);
                myBuySpMenu.SetActive(false);
                myExchangeManu.SetActive(false);
                break;


        }
    }

    // -------------------------------------------------------------
    //  STORE NAVIGATION BUTTONS
    public void onStoreBack()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        UIFEManager.Instance().CloseOverlayScreen();
    }

    // -------------------------------------------------------------
    //  RESTORE
    public void onRestorePressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        // Only starts the restore; its outcome is picked up later by Update through
        // HaveRestoresPurchased.
        Purchaser.Instance().RestorePurchases();
    }

    // -------------------------------------------------------------
    //  EXCHANGE STAR
    public void onAcceptExchangePressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        // Uses the same truncation and 50-cash rate as the preview in Update, so the amount
        // granted matches what the texts showed.
        float exchangeAmount = myExchangeSlider.value * SaveData.Instance().getSP(); 
        int exchangeAmountFixed = (int)exchangeAmount;

        int totalCashBonus = exchangeAmountFixed * 50;
        SaveData.Instance().addCash(totalCashBonus);
        SaveData.Instance().removeSP(exchangeAmountFixed);
        // Cash is added and stars removed before a single save, so both totals are written
        // together.
        SaveData.Instance().Save();
        // the texts are rebuilt from the new totals
        myLastExchangeSliderValue = -1.0f;
    }

    // -------------------------------------------------------------
    //  NAV BAR BUTTONS
    public void OnStoreClickFreeButton()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        SetMenu(Menu.FREE);
    }

    public void OnStoreClickExchangeButton()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        SetMenu(Menu.EXCHANGE);
    }

    public void OnStoreClickBuySPButton()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        SetMenu(Menu.BUY_SP);
    }

    // -------------------------------------------------------------
    //  IAP BUTTON PRESSED
    public void OnClickIAPDoubleAllCash()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        Purchaser.Instance().BuyNonConsumable(Purchaser.kProductIDNonConsumableDoubleCoins);
        SaveData.Instance().Save();
    }

    public void onClickIAPBuySP1()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        Purchaser.Instance().BuyConsumable(Purchaser.kProductIDConsumableSP1);
    }

    public void onClickIAPBuySP2()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        Purchaser.Instance().BuyConsumable(Purchaser.kProductIDConsumableSP2);
    }

    public void onClickIAPBuySP3()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        Purchaser.Instance().BuyConsumable(Purchaser.kProductIDConsumableSP3);
    }

    public void onClickIAPBuySP4()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        Purchaser.Instance().BuyConsumable(Purchaser.kProductIDConsumableSP4);
    }

    public void onClickIAPBuySP5()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        Purchaser.Instance().BuyConsumable(Purchaser.kProductIDConsumableSP5);
    }

    public void onClickIAPBuyRemoveAds()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        Purchaser.Instance().BuyNonConsumable(Purchaser.kProductIDNonConsumableRemoveAds);
    }

    public void onClickRateGame()
    {
        // After the save data records the rating, the rate offer is hidden at once instead of
        // waiting for the next Update.
        SaveData.Instance().OnClickRateGame();
        CheckAndRemoveNonConsumables();
    }

    public void onClickWatchAdsForSP()
    {
        // WATCH AD OFFER FREE SP
        int totalSP = SaveData.Instance().getSP();
        // Totals are read before the ad plays, so this event records the player's state before any
        // reward.
        int totalCash = SaveData.Instance().getCash();

        string playerName = SaveData.Instance().getProfileUsername();
        string analyticsName = "Clicked Watch Ad For SP";

        var analyticsParamiters = new Dictionary<string, object>();
        analyticsParamiters.Add("User", playerName);
        analyticsParamiters.Add("Total SP", totalSP);
        analyticsParamiters.Add("Total Cash", totalCash);

        Analytics.CustomEvent(analyticsName, analyticsParamiters);


        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        // Shows a rewarded video; its outcome is passed to onWatchedAdForFreeSP as a bool.
        AdManager.ShowAdImmediate(AdManager.AdType.REWARDED_VIDEO, onWatchedAdForFreeSP, "FREESP");
    }

    public void onWatchedAdForFreeSP(bool aState)
    {
        // Only a true result grants the reward of 5 stars, which is saved at once; a false result
        // changes nothing.
        if( aState )
        {
            SaveData.Instance().addSP(5);
            SaveData.Instance().Save();

            // Read after the reward, so these totals include the 5 new stars.
            int totalSP = SaveData.Instance().getSP();
            int totalCash = SaveData.Instance().getCash();

            string playerName = SaveData.Instance().getProfileUsername();
            string analyticsName = "Given SP for Watching Ad";

            var analyticsParamiters = new Dictionary<string, object>();
            analyticsParamiters.Add("User", playerName);
            analyticsParamiters.Add("Total SP", totalSP);
            analyticsParamiters.Add("Total Cash", totalCash);

            Analytics.CustomEvent(analyticsName, analyticsParamiters);


        }

    }
}
