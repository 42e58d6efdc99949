/*
 * Drives the front-end menu screens held in the inherited myScreens list, indexed by the Screen
 * enum. It tracks three slots by index (the main screen, one overlay drawn over it and one menu
 * bar), with -1 meaning empty. Opening an overlay takes input from the other two, and closing it
 * gives input back. Start picks the first screen from the game mode, and Update checks each frame
 * whether a rate-game or returning-player popup should open. A static instance, set in Awake and
 * cleared in OnDestroy, lets other code reach the manager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UIFEManager : UIManager
{
	/// <summary>
	/// Values are indexes into myScreens, so the list order must follow this enum; FE_MAX_OVERLAYS
	/// equals 23, the number of entries before it.
	/// </summary>
	public enum Screen
	{
		MAIN_MENU = 0,
		QUICK_JUMP = 1,
		SETTINGS = 2,
		OVERLAY_STORE = 3,
		TOP_BAR_INFORMATION = 4,
		PROFILE = 5,
		PROFILE_EDIT = 6,
		CAREER_MENU = 7,
		OVERLAY_RESET_PROFILE_POPUP = 8,
		CUP_LEVEL_SELECT = 9,
		OVERLAY_STATS = 10,
		OVERLAY_CUP_FINISHED = 11,
		OVERLAY_CUP_UNLOCKED = 12,
		OVERLAY_PROFILE_INFO = 13,
		OVERLAY_CAREER_FINISHED = 14,
		OVERLAY_GAME_MODE = 15,
		OVERLAY_STORE_MESSAGE = 16,
		OVERLAY_REMOVE_ADS = 17,
		OVERLAY_WATCH_ADS = 18,
		OVERLAY_RATE_GAME = 19,
		OVERLAY_RETURN_CUSTOMER = 20,
		OVERLAY_PRE_NOTIFICATIONS = 21,
		OVERLAY_CUSTOM_POPUP = 22,

		FE_MAX_OVERLAYS
	}
	public Text myDebugText;

	private static UIFEManager s_instance = null;
	private Screen myAfterCreateProfileScreen = Screen.PROFILE;
	/// <summary>
	/// Screen that ReturnToPreviousScreen goes back to; only SetActiveScreen updates it.
	/// </summary>
	private int myReturnToScreenIndex = -1;
	private int myActiveScreenIndex = -1;
	private int myActiveOverlayScreenIndex = -1;
	private int myActiveMenuBar = -1;

	/// <summary>
	/// Static, so the rate popup opens at most once per run, even if this manager is recreated with
	/// a new scene.
	/// </summary>
	private static bool myHasShownRateAppPopup = false;

	public void SetDebugString( string aString )
	{
		myDebugText.text = aString;
	}

	public void SetStoreMessageString( string aString )
	{
		myScreens[(int)Screen.OVERLAY_STORE_MESSAGE].GetComponent<StoreMessageScreen>().SetMessage(aString);
	}

	public void configureAndOpenCustomPopup(CustomPopupScreen.CustomPopupType aType, string aTitleString, string aMessageString)
	{
		CustomPopupScreen popup = getCustomPopup();
		popup.Configure(aType, aTitleString, aMessageString);
		SetActiveOverlayScreen(Screen.OVERLAY_CUSTOM_POPUP);
	}

	public CustomPopupScreen getCustomPopup()
	{
		return myScreens[(int)Screen.OVERLAY_CUSTOM_POPUP].GetComponent<CustomPopupScreen>();

	}

	/* Unity functions */

	void Awake()
	{
		s_instance = this;
	}

	void OnDestroy()
	{
		s_instance = null;
	}

	public static UIFEManager Instance()
	{
		return s_instance;
	}

	public static bool hasInstance()
	{
		if(s_instance == null)
		{
			return false;
		}
		return true;
	}

	void Start()
	{
		myActiveScreenIndex = -1;
		myActiveOverlayScreenIndex = -1;
		myActiveMenuBar = -1;

		AudioManager.Instance().PlayMusic( AudioManager.AudioMusicClips.MUSIC_FE , true );

		GameHandler.GameMode mode = GameHandler.Instance().GetGameMode();
		// Checked on every front-end start; the null test guards against getSeason returning null.
		if( SkiCareer.getSeason() != null && SkiCareer.getSeason().HaveGoldsInWholeSeason() )
		{
			SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementChampion);
		}

		TrackSaveData.CheckBeatAllHillRecords();

		switch(mode)
		{
		case GameHandler.GameMode.QUICK_JUMP:
			DisableScreen((int)Screen.MAIN_MENU);
			SetActiveScreen(Screen.QUICK_JUMP);
			SetActiveMenuBar(Screen.TOP_BAR_INFORMATION);
			break;
		case GameHandler.GameMode.CUP:
			DisableScreen((int)Screen.MAIN_MENU);
			// A finished cup not yet announced as complete sends the player to the career menu
			// instead of level select.
			if(GameHandler.Instance().GetSkiCup().haveFinished() && !GameHandler.Instance().GetSkiCup().hasNotifiedAsComplete())
			{
				SetActiveScreen(Screen.CAREER_MENU);
			}
			else
			{
				SetActiveScreen(Screen.CUP_LEVEL_SELECT);
			}
			break;
		default:
			SetActiveScreen(Screen.MAIN_MENU);
			break;
		}
		// In quick-jump mode the bar was already set above, so this call returns at once.
		SetActiveMenuBar(Screen.TOP_BAR_INFORMATION);
	}

	void Update()
	{
		TriggerPopups();
	}

	/* Public functions */
	private void TriggerPopups()
	{
		// At most one branch fires per frame, in priority order, and each needs no overlay open.
		// Both return-customer branches clear their trigger (the flag or the time reward) and
		// save, so the popup does not reopen next frame.
		if (!myHasShownRateAppPopup
			&& !SaveData.Instance ().hasRatedGame () 
			&& TrackData.myNumerOfDecentJumps >= 3
			&& !Instance ().isOverlayScreenActive ()) 
		{
			myHasShownRateAppPopup = true;
			Instance ().SetActiveOverlayScreen (Screen.OVERLAY_RATE_GAME);
		} 
		else if (SaveData.isUpdatedVersion && !Instance ().isOverlayScreenActive ()) 
		{
			Instance().SetActiveOverlayScreen(Screen.OVERLAY_RETURN_CUSTOMER);
			SaveData.isUpdatedVersion = false;
			LocalNotifications.Instance().resetTimeReward();
			SaveData.Instance().Save();
		} 
		else if (LocalNotifications.Instance ().hasTimeReward () && !Instance ().isOverlayScreenActive ())
		{
			Instance().SetActiveOverlayScreen(Screen.OVERLAY_RETURN_CUSTOMER);
			LocalNotifications.Instance ().resetTimeReward ();
			SaveData.Instance().Save();
		}
	}

	public void SetAfterCreateProfileScreen(Screen aScreen)
	{
		myAfterCreateProfileScreen = aScreen;
	}

	public Screen GetAfterCreateProfileScreen()
	{
		return myAfterCreateProfileScreen;
	}

	public void SendActiveScreenMessage(string aMessage, int aParam)
	{
		SendScreenMessage(myActiveScreenIndex, aMessage, aParam);
	}

	/// <summary>
	/// Passes false, so the screen being left becomes the new return target; calling twice flips
	/// between the same two screens.
	/// </summary>
	public void ReturnToPreviousScreen()
	{
		if(myActiveScreenIndex == myReturnToScreenIndex)
		{
			return;
		}
		SetActiveScreen((Screen)myReturnToScreenIndex, false);
	}

	/// <summary>
	/// Switching to the screen already active does nothing, and the return target is left
	/// untouched.
	/// </summary>
	public void SetActiveScreen(Screen aScreenToSwitchOn, bool dontStorePreviousScreen = false)
	{
		if(myActiveScreenIndex == (int)aScreenToSwitchOn)
		{
			return;
		}

		if(!dontStorePreviousScreen)
		{
			myReturnToScreenIndex = myActiveScreenIndex;
		}

		if(myActiveScreenIndex != -1)
		{
			DisableScreen(myActiveScreenIndex);
		}

		myActiveScreenIndex = (int)aScreenToSwitchOn;
		EnableScreen((int)aScreenToSwitchOn);
	}

	public bool isOverlayScreenActive(Screen aScreen)
	{
		return ((int)aScreen == myActiveOverlayScreenIndex);
	}

	public bool isOverlayScreenActive()
	{
		return myActiveOverlayScreenIndex != -1;
	}

	/// <summary>
	/// The overlay is enabled on top without disabling the main screen or the menu bar; only their
	/// input is blocked.
	/// </summary>
	public void SetActiveOverlayScreen(Screen aScreenToSwitchOn)
	{
		if(myActiveOverlayScreenIndex == (int)aScreenToSwitchOn)
		{
			return;
		}

		if(myActiveOverlayScreenIndex != -1)
		{
			DisableScreen(myActiveOverlayScreenIndex);
		}

		myActiveOverlayScreenIndex = (int)aScreenToSwitchOn;
		EnableScreen((int)aScreenToSwitchOn);

		if(myActiveScreenIndex != -1)
		{
			SetInputFocus(myActiveScreenIndex, false);
		}

		if(myActiveMenuBar != -1)
		{
			SetInputFocus(myActiveMenuBar, false);
		}
	}

	public void SetActiveMenuBar(Screen aScreenToSwitchOn)
	{
		if(myActiveMenuBar == (int)aScreenToSwitchOn)
		{
			return;
		}

		if(myActiveMenuBar != -1)
		{
			DisableScreen(myActiveMenuBar);
		}

		myActiveMenuBar = (int)aScreenToSwitchOn;
		EnableScreen(myActiveMenuBar);

		SetInputFocus(myActiveMenuBar, true);
	}

	public void SetMenuBarFocus(bool aState)
	{
		if(myActiveMenuBar == -1)
		{
			return;
		}

		SetInputFocus(myActiveMenuBar, aState);
	}

	public void CloseOverlayScreenWithClick()
	{
		AudioManager.Instance().PlayEffect(
			AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1 );

		CloseOverlayScreen();
	}

	/// <summary>
	/// Hides the overlay and restores input at once, but the coroutine keeps the overlay index set
	/// for 0.5 s. During that delay isOverlayScreenActive stays true and TriggerPopups waits.
	/// </summary>
	public void CloseOverlayScreen()
	{
		if(myActiveOverlayScreenIndex == -1)
		{
			return;
		}

		DisableScreen(myActiveOverlayScreenIndex);
		StartCoroutine( ReleaseOverlayScreenOnTimer(myActiveOverlayScreenIndex) );

		if(myActiveScreenIndex != -1)
		{
			SetInputFocus(myActiveScreenIndex, true);
		}

		if(myActiveMenuBar != -1)
		{
			SetInputFocus(myActiveMenuBar, true);
		}
	}

	public IEnumerator ReleaseOverlayScreenOnTimer  (int aClosingIndex)
	{
		yield return new WaitForSeconds(0.5f);
		// only the overlay this timer was started for; a popup opened since then stays open
		if(myActiveOverlayScreenIndex == aClosingIndex)
		{
			myActiveOverlayScreenIndex = -1;
		}
	}

	/// <summary>
	/// The active index changes immediately while the actual swap happens 0.5 s later in the
	/// coroutine. The return target is not updated, and nothing happens while no screen is active.
	/// </summary>
	public void FadeAndSwitchScreens(Screen aNewScreenIndex)
	{
		if((int)aNewScreenIndex == myActiveScreenIndex)
		{
			return;
		}

		if(myActiveScreenIndex == -1)
		{
			return;
		}

		StartCoroutine(FadeAndSwitchScreensAsync(myActiveScreenIndex, (int)aNewScreenIndex));
		myActiveScreenIndex = (int)aNewScreenIndex;
	}

	public void FadeAndLoadScene(int aSceneIndex)
	{
		StartCoroutine(FadeAndLoadSceneAsync(aSceneIndex));
	}
}
