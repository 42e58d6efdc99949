using System;
using System.IO;
using Heyzap;
using SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    /// <summary>A first start on a fresh data folder, up to the main menu; returns the folder.</summary>
    internal static string Boot(string aArea)
    {
        string data = Path.Combine(Path.GetTempPath(), "skijump-" + aArea + "-" + Path.GetRandomFileName());
        PlayerHost.Boot(data, SystemLanguage.English);
        return data;
    }

    internal static bool Overlay(UIFEManager.Screen aScreen)
    {
        return UIFEManager.Instance().myScreens[(int)aScreen].activeInHierarchy;
    }

    /// <summary>The quick-jump list (the first run's mode choice made: its own test) and a play of the first hill.</summary>
    internal static void PlayFirstHill()
    {
        SaveData.Instance().SetHasPlayedTutorial();
        PlayerHost.Tap("MainMenu.onQuickJumpPressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("QuickJump.onPlayPressed");
    }

    /// <summary>The player flicks the list up, a little at a time, until the item snaps to the front.</summary>
    static void Pick(CustomScrollRect2 aList, int aIndex)
    {
        PlayerHost.Wait(0.5f); // the list comes up
        for (int i = 0; i < 20 && aList.GetItemSelectedIndex() != aIndex; i++)
        {
            PointerEventData drag = new PointerEventData(null) { delta = new Vector2(0f, 10f) };
            aList.OnBeginDrag(drag);
            aList.OnDrag(drag);
            PlayerHost.Wait(1f / 30f);
            aList.OnEndDrag(drag);
            PlayerHost.Wait(1f);
        }
        Assert.Equal(aIndex, aList.GetItemSelectedIndex());
    }

    [Fact]
    public void GearIsBoughtWithEnoughCashOnlyAndTrainingSpendsSkillPoints()
    {
        string data = Boot("shop");
        SaveData.Instance().SetHasCreatedProfile(); // the profile job's result
        PlayerHost.Tap("TopBarInformation.onProfileButtonPressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("UIFEManager.CloseOverlayScreenWithClick"); // the first visit's info popup
        PlayerHost.Tap("ProfileScreen.onSelectGlovesPressed");
        ProfileScreen profile = UnityEngine.Object.FindObjectOfType<ProfileScreen>();
        Pick(profile.myGlovesItemList, 1); // Club gloves: 600 $, in-run +1

        // 400 $ is not enough: the store opens and nothing changes
        PlayerHost.Tap("ProfileScreen.onSelectButtonPressed");
        Assert.True(Overlay(UIFEManager.Screen.OVERLAY_STORE));
        Assert.Equal(400, SaveData.Instance().getCash());
        Assert.False(SkiCareer.hasItem(ItemsData.Type.GLOVES, 1));
        Assert.Equal(0, SaveData.Instance().getGlovesIndex());
        PlayerHost.Tap("Store.onStoreBack");
        PlayerHost.Wait(1f);

        SaveData.Instance().addCash(950); // the jumps' pay
        int inrun = SkiCareer.getSkillTotal(ItemsData.Skill.INRUN);
        PlayerHost.Tap("ProfileScreen.onSelectButtonPressed");
        Assert.Equal(750, SaveData.Instance().getCash());
        Assert.Equal(1, SaveData.Instance().getGlovesIndex());
        Assert.Equal(inrun + 1, SkiCareer.getSkillTotal(ItemsData.Skill.INRUN));

        // three focus courses: 100, 200 and 350 $, the third also a skill point; the fourth costs 500 $
        PlayerHost.Tap("ProfileScreen.onSelectTrainingPressed");
        Pick(profile.myTrainingItemList, 2);
        for (int i = 0; i < 3; i++) PlayerHost.Tap("ProfileScreen.onSelectButtonPressed");
        PlayerHost.Wait(0.1f);
        Assert.Equal(100, SaveData.Instance().getCash());
        Assert.Equal(24, SaveData.Instance().getSP());
        Assert.Equal(4, SkiCareer.getSkill(ItemsData.Skill.FOCUS));
        Assert.Equal("500", profile.myTrainingItemList.GetItemSelected().GetComponent<ProfileItem>().myMoneyText.text);

        // all of it is saved: a new start reads it back
        PlayerHost.Boot(data, SystemLanguage.English);
        Assert.True(SkiCareer.hasItem(ItemsData.Type.GLOVES, 1));
        Assert.Equal(1, SaveData.Instance().getGlovesIndex());
        Assert.Equal(3, SkiCareer.getTrainingCount(2));
        Assert.Equal(4, SkiCareer.getSkill(ItemsData.Skill.FOCUS));
        Assert.Equal(100, SaveData.Instance().getCash());
        Assert.Equal(24, SaveData.Instance().getSP());
        Directory.Delete(data, true);
    }

    [Fact]
    public void TheStoreSellsNothingUnpaidExchangesSkillPointsAndPaysForAnAd()
    {
        string data = Boot("store");
        PlayerHost.Tap("TopBarInformation.onStoreButtonPressedSP");
        PlayerHost.Wait(1f);

        // billing answers unpaid; restore finds nothing
        PlayerHost.Tap("Store.onClickIAPBuySP3");
        PlayerHost.Tap("Store.OnClickIAPDoubleAllCash");
        PlayerHost.Tap("Store.onRestorePressed");
        PlayerHost.Wait(1f);
        Assert.Equal(25, SaveData.Instance().getSP());
        Assert.Equal(400, SaveData.Instance().getCash());
        Assert.False(SaveData.Instance().hasBoughtDoubleCoins());
        Assert.False(Overlay(UIFEManager.Screen.OVERLAY_STORE_MESSAGE));

        // half the skill points (12 of 25) for 50 $ each
        PlayerHost.Tap("Store.OnStoreClickExchangeButton");
        Store store = UnityEngine.Object.FindObjectOfType<Store>();
        store.myExchangeSlider.value = 0.5f;
        PlayerHost.Wait(0.1f);
        Assert.Equal("1000$", store.myExchangeResultText.text);
        PlayerHost.Tap("Store.onAcceptExchangePressed");
        Assert.Equal(13, SaveData.Instance().getSP());
        Assert.Equal(1000, SaveData.Instance().getCash());
        Assert.Equal(13, PlayerPrefs.GetInt("mySP"));
        PlayerHost.Wait(0.1f); // the exchange shows the new totals (issue 20 item 7)
        Assert.Equal("6★", store.myExchangeSpAmountText.text);
        Assert.Equal("1300$", store.myExchangeResultText.text);

        // a watched ad pays 5 skill points; a skipped one pays nothing
        PlayerHost.Tap("Store.OnStoreClickFreeButton");
        PlayerHost.Tap("Store.onClickWatchAdsForSP");
        Assert.Equal(18, SaveData.Instance().getSP());
        HeyzapAds.testShowResult = HeyzapAds.TestShowResult.SKIPPED;
        try
        {
            PlayerHost.Tap("Store.onClickWatchAdsForSP");
        }
        finally
        {
            HeyzapAds.testShowResult = HeyzapAds.TestShowResult.COMPLETE;
        }
        Assert.Equal(18, SaveData.Instance().getSP());
        Directory.Delete(data, true);
    }

    [Fact]
    public void TheInterstitialBeforeTheSecondJumpPausesTheAudioAndStopsOnceNoAdsIsBought()
    {
        string data = Boot("ads");
        int shown = 0;
        bool quiet = true;
        HeyzapAds.whileShowing = aKind =>
        {
            shown++;
            quiet &= aKind == "interstitial" && AudioManager.Instance().isMutedForAdverts() && !AudioManager.Instance().isMusicPlaying();
        };
        try
        {
            PlayFirstHill();
            Jumps.PlayJump(120f);
            Assert.Equal(0, shown);
            Assert.True(AudioManager.Instance().isMusicPlaying());
            Jumps.ToStart(); // past the summary and replay
            Assert.Equal(1, shown);
            Assert.True(quiet);
            Assert.False(AudioManager.Instance().isMutedForAdverts());
            Assert.True(AudioManager.Instance().isMusicPlaying());

            // no-ads bought (the store's payment gone through): the retry's second jump comes without one
            UnityPurchasing.CompletePurchaseForTest(Purchaser.kProductIDNonConsumableRemoveAds);
            Jumps.PlayJump(118f);
            Jumps.Until(() => Jumps.State() == GameManager.GameState.STATE_FINAL_RESULTS, 60f);
            PlayerHost.Wait(1f);
            PlayerHost.Tap("QuickPlayResults.OnResultsRetry");
            Jumps.PlayJump(120f);
            Jumps.ToStart();
            Assert.Equal(1, shown);
        }
        finally
        {
            HeyzapAds.whileShowing = null;
        }
        Directory.Delete(data, true);
    }

    [Fact]
    public void LeavingSchedulesTheNotificationAndAStartAnHourLaterPaysTheReturnReward()
    {
        string data = Boot("return");
        EngineHost.Pause(true);
        ScheduledNotification notification = Assert.Single(NotificationManager.scheduled);
        Assert.InRange((notification.time - DateTime.Now).TotalSeconds, 3590, 3601);
        Assert.Equal(LocalizedTextManager.Instance().GetString("TEXT_NOTIFY_FREE_SP"), notification.message);

        // back within the hour: the notification is cancelled and no reward comes
        EngineHost.Pause(false);
        PlayerHost.Wait(1f);
        Assert.Empty(NotificationManager.scheduled);
        Assert.False(Overlay(UIFEManager.Screen.OVERLAY_RETURN_CUSTOMER));

        // the app was left an hour and two minutes ago and starts anew
        DateTime left = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("timeLastHere")));
        PlayerPrefs.SetString("timeLastHere", left.AddSeconds(-3720).ToBinary().ToString());
        PlayerPrefs.Save();
        PlayerHost.Boot(data, SystemLanguage.English);
        Assert.True(Overlay(UIFEManager.Screen.OVERLAY_RETURN_CUSTOMER));
        PlayerHost.Tap("ReturnCustomerPopup.onPressedOK");
        PlayerHost.Wait(1f);
        Assert.Equal(45, SaveData.Instance().getSP());
        Assert.False(Overlay(UIFEManager.Screen.OVERLAY_RETURN_CUSTOMER));
        Directory.Delete(data, true);
    }

    [Fact]
    public void TheRatePopupComesOnceARunAfterThreeDecentJumpsAndRewardsOnce()
    {
        string data = Boot("rate");
        // two decent jumps: back in the front end, no popup yet
        PlayFirstHill();
        Jumps.PlayJump(120f);
        Jumps.ToStart();
        Jumps.PlayJump(120f);
        Jumps.Until(() => Jumps.State() == GameManager.GameState.STATE_FINAL_RESULTS, 60f);
        PlayerHost.Wait(1f);
        PlayerHost.Tap("QuickPlayResults.OnResultsExit");
        PlayerHost.Wait(3f);
        Assert.False(Overlay(UIFEManager.Screen.OVERLAY_RATE_GAME));
        // the third: the popup comes when the front end is back, and once only
        PlayerHost.Tap("QuickJump.onPlayPressed");
        Jumps.PlayJump(120f);
        Jumps.ToStart();
        PlayerHost.Tap("Pause.onPauseButtonPressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("PauseScreen.OnExit");
        PlayerHost.Wait(3f);
        Assert.True(Overlay(UIFEManager.Screen.OVERLAY_RATE_GAME));
        PlayerHost.Tap("RateGamePopup.OnCancelClicked");
        PlayerHost.Wait(1f);
        Assert.False(Overlay(UIFEManager.Screen.OVERLAY_RATE_GAME));

        // the next run asks again; OK pays 30 skill points once and marks the game rated
        PlayerHost.Boot(data, SystemLanguage.English);
        TrackData.myNumerOfDecentJumps = 3; // as three decent jumps leave it
        PlayerHost.Wait(1f);
        PlayerHost.Tap("RateGamePopup.OnOKClicked");
        Assert.Equal(55, SaveData.Instance().getSP());
        Assert.True(SaveData.Instance().hasRatedGame());
        PlayerHost.Tap("TopBarInformation.onStoreButtonPressedFREE");
        PlayerHost.Tap("Store.onClickRateGame");
        Assert.Equal(55, SaveData.Instance().getSP());

        PlayerHost.Boot(data, SystemLanguage.English);
        TrackData.myNumerOfDecentJumps = 3;
        PlayerHost.Wait(1f);
        Assert.False(Overlay(UIFEManager.Screen.OVERLAY_RATE_GAME));
        Directory.Delete(data, true);
    }
}
