/*
 * A tabbed statistics overlay with stats, trophies, standings and two online tabs. SetTab first
 * resets every title to white and every button to black, and sends OnMessageClose to the
 * previously selected tab's objects. It then activates the new tab and highlights it with black
 * text on a white button. mySelectedTab starts as TAB_NONE, so the first SetTab, called from
 * Start, has nothing to close. The tab handlers play the menu click and call SetTab, and the
 * online one also opens the leaderboards through SkiSocial. Back closes the overlay through
 * whichever UI manager is present.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatisticsScreen : MonoBehaviour
{
    public GameObject myStatsTab;
    public GameObject myTrophiesTab;
    public GameObject myStandingTab;
    public GameObject myOnlineGoogleTab;

    public Text myStatsTitleText;
    public Text myTrophiesTitleText;
    public Text myStandingTitleText;
    public Text myOnlineTitleText;
    public Text myOnlineGoogleTitleText;

    public Image myStatsButton;
    public Image myTrophiesButton;
    public Image myStandingsButton;
    public Image myOnlineButton;
    public Image myOnlineGoogleButton;

    /// <summary>
    /// TAB_NONE means no tab is selected; SetTab treats it as having nothing to close.
    /// </summary>
    public enum Tab
    {
        TAB_STATS = 0,
        TAB_TROPHIES = 1,
        TAB_STANDINGS = 2,
        TAB_ONLINE = 3,
        TAB_ONLINE_GOOGLE = 4,
        TAB_NONE = 5,
    }
    Tab mySelectedTab = Tab.TAB_NONE;

	void Start ()
	{
        // Resetting to TAB_NONE ensures the first SetTab passes its same-tab check without
        // broadcasting a close, and Standings becomes the opening tab.
        mySelectedTab = Tab.TAB_NONE;
        SetTab(Tab.TAB_STANDINGS);

        // Hides the generic online button and shows the Google one.
        myOnlineButton.gameObject.SetActive(false);
        myOnlineGoogleButton.gameObject.SetActive(true);
    }

    void Update ()
    {

    }

    public void OnBackPressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);

        // Closes through UIFEManager when an instance exists, otherwise through UIGameManager, so
        // the same screen works under either manager.
        if (UIFEManager.hasInstance())
        {
            UIFEManager.Instance().CloseOverlayScreen();
        }
        else
        {
            UIGameManager.Instance().CloseOverlayScreen();
        }
    }

    public void OnStatsTabPressed()
    {
        // Pressing the tab that is already visible does nothing, not even the click; the trophies
        // and standings handlers do the same.
        if (myStatsTab.activeSelf)
            return;

        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);
        SetTab(Tab.TAB_STATS);
    }

    public void OnTrophiesTabPressed()
    {
        if (myTrophiesTab.activeSelf)
            return;

        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);
        SetTab(Tab.TAB_TROPHIES);
    }

    public void OnStandingsPressed()
    {
        if (myStandingTab.activeSelf)
            return;

        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);
        SetTab(Tab.TAB_STANDINGS);
    }

    public void OnOnlinePressed()
    {
        // There is no already-open check here: each press plays the click and calls
        // DisplayLeaderboards, even when SetTab returns early because TAB_ONLINE is already
        // selected.
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);
        SetTab(Tab.TAB_ONLINE);

        SkiSocial.Instance().DisplayLeaderboards();
    }

    public void OnOnlineGooglePressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);
        SetTab(Tab.TAB_ONLINE_GOOGLE);
    }

    void SetTab(Tab aTab)
    {
        // Reselecting the current tab returns before any colours change.
        if (aTab == mySelectedTab)
        {
            return;
        }

        myStatsTitleText.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        myTrophiesTitleText.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        myStandingTitleText.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        myOnlineTitleText.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        myOnlineGoogleTitleText.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        myStatsButton.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
        myTrophiesButton.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
        myStandingsButton.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
        myOnlineButton.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
        myOnlineGoogleButton.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);


        // The outgoing tab's whole hierarchy receives OnMessageClose with 0.1, and SetTab never
        // deactivates it itself. TAB_ONLINE and TAB_NONE have no case, since neither has a tab
        // object.
        switch ( mySelectedTab )
        {
            case StatisticsScreen.Tab.TAB_STATS:        myStatsTab.BroadcastMessage("OnMessageClose", 0.1f); break;
            case StatisticsScreen.Tab.TAB_TROPHIES:     myTrophiesTab.BroadcastMessage("OnMessageClose", 0.1f); break;
            case StatisticsScreen.Tab.TAB_STANDINGS:    myStandingTab.BroadcastMessage("OnMessageClose", 0.1f); break;
            case StatisticsScreen.Tab.TAB_ONLINE_GOOGLE: myOnlineGoogleTab.BroadcastMessage("OnMessageClose", 0.1f); break;
        }

        mySelectedTab = aTab;

        switch (mySelectedTab)
        {
            case StatisticsScreen.Tab.TAB_STATS:
                myStatsTab.SetActive(true);
                myStatsTitleText.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
                myStatsButton.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                break;
            case StatisticsScreen.Tab.TAB_TROPHIES:
                myTrophiesTab.SetActive(true);
                myTrophiesTitleText.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
                myTrophiesButton.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                break;
            case StatisticsScreen.Tab.TAB_STANDINGS:
                myStandingTab.SetActive(true);
                myStandingTitleText.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
                myStandingsButton.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                break;
            // TAB_ONLINE activates no object; only its title and button are highlighted.
            case StatisticsScreen.Tab.TAB_ONLINE:
                myOnlineTitleText.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
                myOnlineButton.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                break;
            case StatisticsScreen.Tab.TAB_ONLINE_GOOGLE:
                myOnlineGoogleTab.SetActive(true);
                myOnlineGoogleTitleText.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
                myOnlineGoogleButton.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                break;
        }
    }
}
