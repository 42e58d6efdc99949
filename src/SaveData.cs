/*
 * Keeps the player's profile, settings, currencies, equipped item indices, lifetime stats and cup
 * trophies in one private struct and copies it to and from PlayerPrefs, one key per field. Awake
 * registers the singleton and checks whether the stored "Version" is older than the current one.
 * Start loads track and career data, then either overlays the stored keys onto the struct or
 * writes a fresh default save, and clears the rated-game flag after a version bump. The accessors
 * only change the in-memory struct, which reaches PlayerPrefs only through SavegameData, run by
 * Save, Start and ResetProfile. Play time comes from a static session-minute mark taken at each
 * save, so totals between saves are read live from Globals.sessionTimeMinutes.
 */
using UnityEngine;
using System;

/// <summary>
/// Scene component reached through the static Instance(); every getter and setter works on the
/// myLoadSaveData struct, so changes stay in memory until a save runs.
/// </summary>
public class SaveData : MonoBehaviour
{
	// singleton ///////////////////////////////////////////////////////////////
	private static SaveData s_instance = null;
	
	// enums ///////////////////////////////////////////////////////////////////
	public enum Flags
	{
		/// <summary>
		/// Each member is its own bit so several can share the single int stored under the "Flags"
		/// key; a new flag needs the next unused bit, and changing an existing value changes what
		/// saved data means.
		/// </summary>
		CREATED_PROFILE = (1<<0),
		SHOWN_PROFILE_POPUP = (1<<1),
		PLAYED_TUTORIAL = (1<<2),
		GAME_RATED = (1<<3),
		ATTEMPTED_REGISTER_FOR_NOTICICATIONS = (1<<4),
	}

	/// <summary>
	/// Saved as its int value under "Language", so member order is part of the save format; a new
	/// default save picks ENGLISH.
	/// </summary>
	public enum GameLanguage
	{
		DEFAULT,
		ENGLISH,
		GERMAN,
	}

	// structs /////////////////////////////////////////////////////////////////
	private struct LoadSaveData
	{
		/// <summary>
		/// Every field here is meant to round-trip through LoadGameData and SavegameData by its own
		/// PlayerPrefs key; a new field must be added to both, and to SetGameDefaultData, or it
		/// starts from its type's zero value.
		/// </summary>
		public int myVersionNumber;
		public GameLanguage myProfileLanguage;
		public string myProfileUsername;
		public NationData.Country myProfileNation;
		public float myControlSensitivityValue;
		public SaveData.Flags myFlags;
		public Settings.SettingsGameMode myGamePlayMode;
		public Settings.SettingsControlSystem myControlSystem;
		public Settings.SettingsSwitchState myReplaysSwitch;
		public Settings.SettingsSwitchState myMusicSwitch;
		public Settings.SettingsSwitchState mySfxSwitch;
		public Settings.SettingsSwitchState myCommentSwitch;
		public Settings.SettingsSwitchState myWatchAdsSwitch;
		public int mySuitIndex;
		public int myBootsIndex;
		public int myGlovesIndex;
		public int myHelmetIndex;
		public int mySkisIndex;
		public int myDollars;
		public int mySP;
		/// <summary>
		/// Gameplay clamps this to 0..1 in addFlow, but giveFullFlow writes 2, so it can briefly
		/// sit above 1.
		/// </summary>
		public float myFlow;		
		/// <summary>
		/// Counts remaining events with doubled coins; SethasEventCoinDoubler sets it to 10 and
		/// DecreaseEventCoinDoubler lowers it by one down to 0.
		/// </summary>
		public int myDoubleCoinsForNumEvents;
		public int myFullFlowCounter;
		public int myDoubleCoinsBought; // IAP
		public int myNoAdsBought; // IAP
		public int myGoldMedals;
		public int mySilverMedals;
		public int myBronzeMedals;
		/// <summary>
		/// Held in kilometres, because StatsIncreaseTotalFlightDistance divides its metre input by
		/// 1000 before adding.
		/// </summary>
		public float myTotalFlightDist;
		/// <summary>
		/// Minutes counted up to the last save; the readers add timeSinceSave on top for the live
		/// total.
		/// </summary>
		public float myMinutesPlayed;
		public int myTotalDollars;
		public int myTotalSP;
		public int myTotalJumps; // Every Jump
		public int myJumpsWithFlow; // Flow >= 100
		public int myTelemarkLandings; // Cool Landing
		public int myFalls; // Fall on jump
		public int myHillRecords;
		public int myPerfectScores;
		public float myLongestJump;
		public float myHighestSpeed;
		public int myQuickPlayUnlockIndex;
		public int myTrophyContinetalCup;
		public int myTrophyWorldCup;
		public int myTrophyFourHillsCup;
		public int myTrophyTeamTourCup;
		public int myTrophySkiFlyingCup;
		public int myNumberOfCareersCompleted;
	}

	// Cheapo timer
	static float s_lastSaveTime = 0;
	
	// members /////////////////////////////////////////////////////////////////
	private int SaveDataVersionNumber = 1451;
	/// <summary>
	/// A struct, so it is always edited in place through this field; copying it to a local and
	/// changing the copy would leave the saved state untouched.
	/// </summary>
	private LoadSaveData myLoadSaveData = new LoadSaveData();		// USE THIS TO SAVE THINGS
	
	/// <summary>
	/// Static flag that Awake computes and Start reads; it is true only when an earlier save exists
	/// with a lower version number.
	/// </summary>
	public static bool isUpdatedVersion;
	public int myTrophyContinetalCup;
	public int myTrophyWorldCup;
	public int myTrophyGourHillsCup;
	public int myTrophyTeamTourCup;
	public int myTrophySkiFlyingCup;

	/// <summary>
	/// Returns whichever SaveData ran Awake last, or null if none has.
	/// </summary>
	public static SaveData Instance()
	{
		return s_instance;
	}

	// Use this for initialization
	void Awake ()
	{
		// Registered in Awake so that other components' Start methods, which run later, can
		// already reach the singleton.
		s_instance = this;
		isUpdatedVersion = false;
		// A fresh install has no "Version" key, so isUpdatedVersion stays false and Start takes
		// the default-data path instead.
		if(PlayerPrefs.HasKey("Version"))
		{
			Int32 version = PlayerPrefs.GetInt("Version");
			
			// Only an older stored version counts as an update; an equal one leaves the flag
			// false.
			if(version < SaveDataVersionNumber)
			{
				isUpdatedVersion = true;
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
		// Anchors the play-time clock so the first save adds only the minutes since this Start.
		s_lastSaveTime = Globals.sessionTimeMinutes();
		bool resetDefaultData = true;
		// Track and career data load before the profile and do not depend on the branch below.
		TrackSaveData.Load();
		SkiCareer.Load();

		// The "Version" key marks an existing save; LoadGameData then fills the struct without
		// defaults being applied first, so any key missing from storage leaves its field at zero
		// or null.
		if(PlayerPrefs.HasKey("Version"))
		{
			Int32 version = PlayerPrefs.GetInt("Version");
			LoadGameData();
			
			resetDefaultData = false;
		}
		
		// A first launch writes the defaults to disk right away, so the next launch finds
		// "Version" and takes the load path.
		if(resetDefaultData)
		{
			SetGameDefaultData(false);
			SavegameData();
		}

		// After a version bump the rated flag is cleared and saved, which lets OnClickRateGame
		// grant its reward again.
		if( isUpdatedVersion )
		{
			ResetHasRatedGame();
			SavegameData();
		}
	}

	// Last time date called when the game was paused
	public void SaveTimeLastHere( int aTimeReward )
	{
		// DateTime is stored as its ToBinary long rendered as a string, since PlayerPrefs has no
		// 64-bit integer type; Save flushes it at once rather than waiting for the next full save.
		PlayerPrefs.SetString( "timeLastHere", System.DateTime.Now.ToBinary().ToString( ) );
        // Stores the reward interval that getRewardSeconds later returns in place of its 24-hour
        // default.
        PlayerPrefs.SetInt("timeRewardTime", aTimeReward);
		PlayerPrefs.Save();
	}

	// Seconds since player left game
	public int getSecondsSinceLastHere()
	{
        // Without a stored pause time there is nothing to measure from, so the method falls
        // through to 0.
        if (PlayerPrefs.HasKey("timeLastHere"))
        {
            DateTime currentDateTime = DateTime.Now;
            // Convert.ToInt64 throws a FormatException if the stored string is not a plain
            // integer.
            long timeBinary = Convert.ToInt64(PlayerPrefs.GetString("timeLastHere"));
            DateTime lastTimeSeen = DateTime.FromBinary(timeBinary);
            // Both times are local clock times, so moving the device clock back yields a negative
            // span and a negative result.
            TimeSpan timeDifference = currentDateTime.Subtract(lastTimeSeen);

            int days = timeDifference.Days;
            int hours = timeDifference.Hours;
            int min = timeDifference.Minutes;
            int sec = timeDifference.Seconds;

            // Rebuilds whole seconds from the span's parts and drops milliseconds; for 1 day, 2 h,
            // 3 min and 4 s this gives 86400 + 7200 + 180 + 4 = 93784.
            return (days * 86400) + (hours * 3600) + (60 * min) + sec;
        }

        return 0;

	}

    public int getRewardSeconds()
    {
        // Falls back to 86400 seconds, one day, when SaveTimeLastHere has never stored an
        // interval.
        int rewardSeconds = 24 * 60 * 60;

        if (PlayerPrefs.HasKey("timeRewardTime"))
        {
            rewardSeconds = PlayerPrefs.GetInt("timeRewardTime");
        }

        return rewardSeconds;
    }

    // Get Set Profile Info

	public GameLanguage GetLanguage()
	{
		return myLoadSaveData.myProfileLanguage;
	}

	public void SetLanguage(GameLanguage aLanguage)
	{
		myLoadSaveData.myProfileLanguage = aLanguage;
	}

	public void SetHasCreatedProfile()
	{
		// OR sets only this bit and leaves every other flag as it was; none of the flag setters
		// save on their own.
		myLoadSaveData.myFlags |= Flags.CREATED_PROFILE;
	}

	public bool hasShownProfilePopup()
	{
		return testFlags(Flags.SHOWN_PROFILE_POPUP);
	}

	public void SetHasShowProfilePopup()
	{
		myLoadSaveData.myFlags |= Flags.SHOWN_PROFILE_POPUP;
	}

	public bool hasCreatedProfile()
	{
		return testFlags(Flags.CREATED_PROFILE);
	}

	public bool hasPlayedTutorial()
	{
		return testFlags(Flags.PLAYED_TUTORIAL);
	}

	public void SetHasPlayedTutorial()
	{
		myLoadSaveData.myFlags |= Flags.PLAYED_TUTORIAL;
	}

	public bool hasRatedGame()
	{
		return testFlags(Flags.GAME_RATED);
	}

	public void SetHasRatedGame()
	{
        myLoadSaveData.myFlags |= Flags.GAME_RATED;
	}

	public void ResetHasRatedGame()
	{
		// AND with the complement clears just this bit; with CREATED_PROFILE, PLAYED_TUTORIAL and
		// GAME_RATED set (binary 1101), the result is 0101.
		myLoadSaveData.myFlags &= ~Flags.GAME_RATED;
	}	

	public void OnClickRateGame()
	{
		// The reward is given only while the flag is clear, so one per flag lifetime; Start clears
		// it again after a version update.
		if(hasRatedGame())
		{
			return;
		}

		// Uses the silent variant, so no counting sound plays, and the 30 SP also goes into the
		// lifetime SP total.
		addSPSilently(30);
		Instance().SetHasRatedGame();
		// Persists the reward and flag before the app hands off to the store, so leaving the app
		// cannot lose them.
		Instance().Save();

		// Opens the store listing built from this build's Application.identifier.
		Application.OpenURL("market://details?id=" + Application.identifier);
	}

	public bool hasAttemptedToRegisterForNotifications()
	{
		return testFlags(Flags.ATTEMPTED_REGISTER_FOR_NOTICICATIONS);
	}

	public void SetHasAttemptedToRegisterForNotifications()
	{
		myLoadSaveData.myFlags |= Flags.ATTEMPTED_REGISTER_FOR_NOTICICATIONS;
	}

	public void SetProfileUsername(string aName)
	{
		myLoadSaveData.myProfileUsername = aName;
	}

	public Sprite getProfileNationFlag()
	{
		// Delegates to the NationData singleton, so that component must exist when a flag sprite
		// is requested.
		return NationData.Instance().GetFlag(myLoadSaveData.myProfileNation);
	}

	public NationData.Country getProfileNation()
	{
		return myLoadSaveData.myProfileNation;
	}

	public void SetProfileNation(NationData.Country aNation)
	{
		myLoadSaveData.myProfileNation = aNation;
	}

	public string getProfileUsername()
	{
		return myLoadSaveData.myProfileUsername;
	}

	public int getQuickJumpUnlockIndex()
	{
		return myLoadSaveData.myQuickPlayUnlockIndex;
	}

	public int getSP()
	{
		return myLoadSaveData.mySP;
	}

	public void addSPSilently(int aAmount)
	{
		if( aAmount == 0 )
		{
			return;
		}
		// Sets this TopBarInformation static to 20 instead of playing the counting sound that
		// addSP uses.
		TopBarInformation.myDelayIncerasingSPTime = 20f;
		// Nothing stops a negative amount here; it would lower both the balance and the lifetime
		// total.
		myLoadSaveData.mySP += aAmount;
		StatsIncreaseTotalSP(aAmount);
	}

	public void addSP(int aAmount)
	{
		if( aAmount == 0 )
		{
			return;
		}
		// The counting sound plays only while a UIFEManager instance exists, so grants made
		// outside that UI stay silent.
		if(UIFEManager.hasInstance())
		{
			AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_COUNT, 1);
		}

		myLoadSaveData.mySP += aAmount;

		StatsIncreaseTotalSP(aAmount);
	}

	public void removeSP(int aAmount)
	{
		if( aAmount == 0 )
		{
			return;
		}
		if(UIFEManager.hasInstance())
		{
			AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_COUNT, 1);
		}

		// Spending does not lower myTotalSP, which keeps counting all SP ever earned.
		myLoadSaveData.mySP -= aAmount;
		// Clamps at zero rather than refusing the spend; removing 25 from a balance of 10 leaves
		// 0.
		if(myLoadSaveData.mySP < 0)
		{
			myLoadSaveData.mySP = 0;
		}
	}

	public int getCash()
	{
		return myLoadSaveData.myDollars;
	}

	public void addCash(int aAmount)
	{
		if( aAmount == 0 )
		{
			return;
		}
		if(UIFEManager.hasInstance())
		{
			AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_COUNT, 1);
		}

		myLoadSaveData.myDollars += aAmount;

		// The lifetime cash total grows with every grant, including the starting 400 seeded by
		// SetGameDefaultData.
		StatsIncreaseTotalCash(aAmount);
	}

	public void removeCash(int aAmount)
	{
		if( aAmount == 0 )
		{
			return;
		}
		if(UIFEManager.hasInstance())
		{
			AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_COUNT, 1);
		}

		myLoadSaveData.myDollars -= aAmount;

		// Same zero floor as removeSP; callers that need to block an unaffordable purchase must
		// compare getCash first.
		if(myLoadSaveData.myDollars < 0)
		{
			myLoadSaveData.myDollars = 0;
		}
	}

	public bool hasBoughtDoubleCoins()
	{
		// Stored as an int because PlayerPrefs has no bool; any positive value counts as bought.
		return myLoadSaveData.myDoubleCoinsBought > 0;
	}

	public void SetHasBoughtDoubleCoins()
	{
		myLoadSaveData.myDoubleCoinsBought = 1;
	}

	public bool hasBoughtNoAds()
	{
		return myLoadSaveData.myNoAdsBought > 0;
	}

	public void SetHasBoughtNoAds()
	{
		myLoadSaveData.myNoAdsBought = 1;
	}

	public bool hasEventCoinDoubler()
	{
		return myLoadSaveData.myDoubleCoinsForNumEvents > 0;
	}
	
	public void SethasEventCoinDoubler()
	{
		// Sets the count to 10 instead of adding, so calling it with 3 events left brings the
		// total back to 10, not 13.
		myLoadSaveData.myDoubleCoinsForNumEvents = 10;
	}

	public void DecreaseEventCoinDoubler()
	{
		// Stops at zero, so extra calls after the doubler runs out do nothing.
		if(myLoadSaveData.myDoubleCoinsForNumEvents > 0)
		{
			myLoadSaveData.myDoubleCoinsForNumEvents -= 1;
		}
	}
	
	public int getEventCoinDoublerNumberLeft()
	{
		return myLoadSaveData.myDoubleCoinsForNumEvents;
	}

	public bool hasCoinDoubler()
	{
		// True for either a permanent purchase or a remaining event-based doubler.
		if(hasBoughtDoubleCoins() || hasEventCoinDoubler() )
		{
			return true;
		}
		return false;
	}

	public void giveFullFlow()
	{
		// Writes 2, above the 0..1 range addFlow keeps, so two useFlow calls are needed before
		// flow is empty: 2 gives 1, then 0.
		myLoadSaveData.myFlow = 2;
		myLoadSaveData.myFullFlowCounter = 2;
	}

	public int getFlowCounter()
	{
		return myLoadSaveData.myFullFlowCounter;
	}

	/// <summary>
	/// Floors at zero so the counter never goes negative.
	/// </summary>
	public void reduceFlowCounter()
	{
		if(myLoadSaveData.myFullFlowCounter > 0)
		{
			myLoadSaveData.myFullFlowCounter--;
		}
	}

	public float getFlow()
	{
		return myLoadSaveData.myFlow;
	}

	public float setFlow( float aValue )
	{
		return myLoadSaveData.myFlow = aValue;
	}

	public void addFlow(float aValue)
	{
		// Flow only builds in MODE_PRO; in other modes the call is ignored.
		if( Instance().GetGamePlayMode() != Settings.SettingsGameMode.MODE_PRO )
		{
			return;
		}
		// Clamping to 0..1 means 0.8 + 0.5 gives 1, and in pro mode even addFlow(0) pulls a value
		// of 2 from giveFullFlow down to 1.
		myLoadSaveData.myFlow = Mathf.Clamp(myLoadSaveData.myFlow+aValue, 0f, 1f);
	}
	
	public void useFlow()
	{
		// Uses one full unit of flow and floors at zero, so 0.6 becomes 0, not -0.4.
		myLoadSaveData.myFlow -= 1.0f;
		if(myLoadSaveData.myFlow < 0)
		{
			myLoadSaveData.myFlow = 0;
		}
	}

	public void ResetProfile()
	{
		// Passing true keeps the purchase fields described in SetGameDefaultData; the reset is
		// written to disk before the visual model and the track and career data are rebuilt.
		SetGameDefaultData(true);
		SavegameData();

		// Re-applies the just-zeroed item indices to the SkiJumperData model so the visible jumper
		// matches the reset profile.
		Instance().dressInCurrentCostume();
		TrackSaveData.CreateNew();
		SkiCareer.CreateNew();
	}

	// private functions ///////////////////////////////////////////////////////
	private bool testFlags(Flags someFlags)
	{
		// Returns true when any bit of someFlags is set, not all of them, so passing a combination
		// of flags tests for at least one.
		int flagsVal = (int) myLoadSaveData.myFlags;
		int testVal = (int)someFlags;
		int result = flagsVal&testVal;
			
		return result != 0;
	}

	public void setSuitIndex(int aIndex)
	{
		myLoadSaveData.mySuitIndex = aIndex;
	}

	public int getSuitIndex()
	{
		return myLoadSaveData.mySuitIndex;
	}

	public void setBootsIndex(int aIndex)
	{
		myLoadSaveData.myBootsIndex = aIndex;
	}

	public int getBootsIndex()
	{
		return myLoadSaveData.myBootsIndex;
	}

	public void setGlovesIndex(int aIndex)
	{
		myLoadSaveData.myGlovesIndex = aIndex;
	}

	public int getGlovesIndex()
	{
		return myLoadSaveData.myGlovesIndex;
	}

	public void setHelmetIndex(int aIndex)
	{
		myLoadSaveData.myHelmetIndex = aIndex;
	}

	public int getHelmetIndex()
	{
		return myLoadSaveData.myHelmetIndex;
	}

	public SkiJumperData.Costume getCostume()
	{
		// The constructor takes suit, gloves, boots, helmet, skis in that order, which differs
		// from the field order; keep it when editing.
		return new SkiJumperData.Costume(getSuitIndex(),getGlovesIndex(),getBootsIndex(),getHelmetIndex(),getSkisIndex());
	}

	public int getItemIndexForType(ItemsData.Type aType)
	{
		switch( aType )
		{
		case ItemsData.Type.BOOTS:
			return getBootsIndex();
		case ItemsData.Type.HELMETS:
			return getHelmetIndex();
		case ItemsData.Type.SUITS:
			return getSuitIndex();
		case ItemsData.Type.GLOVES:
			return getGlovesIndex();
		case ItemsData.Type.SKIS:
			return getSkisIndex();
		}
		// Types not listed fall back to index 0, the same index a fresh profile uses.
		return 0;
	}

	public int getSkillModCombinedTotal()
	{
		// Sums all five skills, each over all five equipped items, so one call makes 25 item
		// lookups.
		return getSkillMod(ItemsData.Skill.FLIGHT)
			+ getSkillMod(ItemsData.Skill.FOCUS)
				+ getSkillMod(ItemsData.Skill.INRUN)
					+ getSkillMod(ItemsData.Skill.LANDING)
						+ getSkillMod(ItemsData.Skill.TAKEOFF);
	}

	public int getSkillMod(ItemsData.Skill aSkill)
	{
		switch( aSkill )
		{
		case ItemsData.Skill.FLIGHT:
			// Each skill is the sum of that mod across the five equipped items, looked up by type
			// and stored index; boots giving 1, suit 2 and the rest 0 yields 3.
			return ItemsData.Instance().GetItem(ItemsData.Type.BOOTS,getBootsIndex()).myFlightMod
					+ ItemsData.Instance().GetItem(ItemsData.Type.SUITS,getSuitIndex()).myFlightMod
						+ ItemsData.Instance().GetItem(ItemsData.Type.GLOVES,getGlovesIndex()).myFlightMod
							+ ItemsData.Instance().GetItem(ItemsData.Type.HELMETS,getHelmetIndex()).myFlightMod
								+ ItemsData.Instance().GetItem(ItemsData.Type.SKIS,getSkisIndex()).myFlightMod;
		case ItemsData.Skill.FOCUS:
			return ItemsData.Instance().GetItem(ItemsData.Type.BOOTS,getBootsIndex()).myFocusMod
					+ ItemsData.Instance().GetItem(ItemsData.Type.SUITS,getSuitIndex()).myFocusMod
						+ ItemsData.Instance().GetItem(ItemsData.Type.GLOVES,getGlovesIndex()).myFocusMod
							+ ItemsData.Instance().GetItem(ItemsData.Type.HELMETS,getHelmetIndex()).myFocusMod
								+ ItemsData.Instance().GetItem(ItemsData.Type.SKIS,getSkisIndex()).myFocusMod;
		case ItemsData.Skill.INRUN:
			return ItemsData.Instance().GetItem(ItemsData.Type.BOOTS,getBootsIndex()).myInRunMod
					+ ItemsData.Instance().GetItem(ItemsData.Type.SUITS,getSuitIndex()).myInRunMod
						+ ItemsData.Instance().GetItem(ItemsData.Type.GLOVES,getGlovesIndex()).myInRunMod
							+ ItemsData.Instance().GetItem(ItemsData.Type.HELMETS,getHelmetIndex()).myInRunMod
								+ ItemsData.Instance().GetItem(ItemsData.Type.SKIS,getSkisIndex()).myInRunMod;
		case ItemsData.Skill.LANDING:
			return ItemsData.Instance().GetItem(ItemsData.Type.BOOTS,getBootsIndex()).myLandingMod
					+ ItemsData.Instance().GetItem(ItemsData.Type.SUITS,getSuitIndex()).myLandingMod
						+ ItemsData.Instance().GetItem(ItemsData.Type.GLOVES,getGlovesIndex()).myLandingMod
							+ ItemsData.Instance().GetItem(ItemsData.Type.HELMETS,getHelmetIndex()).myLandingMod
								+ ItemsData.Instance().GetItem(ItemsData.Type.SKIS,getSkisIndex()).myLandingMod;
		case ItemsData.Skill.TAKEOFF:
			return ItemsData.Instance().GetItem(ItemsData.Type.BOOTS,getBootsIndex()).myTakeOffMod
					+ ItemsData.Instance().GetItem(ItemsData.Type.SUITS,getSuitIndex()).myTakeOffMod
						+ ItemsData.Instance().GetItem(ItemsData.Type.GLOVES,getGlovesIndex()).myTakeOffMod
							+ ItemsData.Instance().GetItem(ItemsData.Type.HELMETS,getHelmetIndex()).myTakeOffMod
								+ ItemsData.Instance().GetItem(ItemsData.Type.SKIS,getSkisIndex()).myTakeOffMod;
		}
		// Any skill not matched above contributes nothing.
		return 0;
	}

	// Visually set the current selected costume
	public void dressInCurrentCostume()
	{
		// Reads the struct fields directly, so it shows whatever indices are in memory, saved or
		// not.
		SkiJumperData.Instance().SetItem(SkiJumperData.ItemMaterial.HELMET, myLoadSaveData.myHelmetIndex);
        SkiJumperData.Instance().SetItem(SkiJumperData.ItemMaterial.SUIT, myLoadSaveData.mySuitIndex);
        SkiJumperData.Instance().SetItem(SkiJumperData.ItemMaterial.GLOVES, myLoadSaveData.myGlovesIndex);
        SkiJumperData.Instance().SetItem(SkiJumperData.ItemMaterial.BOOTS, myLoadSaveData.myBootsIndex);
        SkiJumperData.Instance().SetItem(SkiJumperData.ItemMaterial.SKIS, myLoadSaveData.mySkisIndex);
	}

	public void setSkisIndex(int aIndex)
	{
		myLoadSaveData.mySkisIndex = aIndex;
	}

	public int getSkisIndex()
	{
		return myLoadSaveData.mySkisIndex;
	}

	// Settings

	public void SetGamePlayMode( Settings.SettingsGameMode aMode )
	{
		// Like the other settings setters, this changes memory only; the value is lost unless Save
		// runs afterwards.
		myLoadSaveData.myGamePlayMode = aMode;
	}

	public Settings.SettingsGameMode GetGamePlayMode()
	{
		return myLoadSaveData.myGamePlayMode;
	}

	public void SetControlSystem( Settings.SettingsControlSystem aSystem )
	{
		myLoadSaveData.myControlSystem = aSystem;
	}

	public Settings.SettingsControlSystem GetControlSystem()
	{
		return myLoadSaveData.myControlSystem;
	}

	public Settings.SettingsSwitchState GetReplaySwitch()
	{
		return myLoadSaveData.myReplaysSwitch;
	}

	public void	SetReplaySwitch( Settings.SettingsSwitchState aState )
	{
		myLoadSaveData.myReplaysSwitch = aState;
	}

	public Settings.SettingsSwitchState GetMusicSwitch()
	{
		return myLoadSaveData.myMusicSwitch;
	}

	public void SetMusicSwitch( Settings.SettingsSwitchState aState )
	{
		myLoadSaveData.myMusicSwitch = aState;
	}

	public Settings.SettingsSwitchState GetSfxSwitch()
	{
		return myLoadSaveData.mySfxSwitch;
	}

	public void SetSfxSwitch( Settings.SettingsSwitchState aState )
	{
		myLoadSaveData.mySfxSwitch = aState;
	}

	public Settings.SettingsSwitchState GetCommentSwitch()
	{
		return myLoadSaveData.myCommentSwitch;
	}

	public void SetCommentSwitch( Settings.SettingsSwitchState aState )
	{
		myLoadSaveData.myCommentSwitch = aState;
	}

	public Settings.SettingsSwitchState GetWatchAdsSwitch()
	{
		return myLoadSaveData.myWatchAdsSwitch;
	}

	public void SetWatchAdsSwitch( Settings.SettingsSwitchState aState )
	{
		myLoadSaveData.myWatchAdsSwitch = aState;
	}

	public void SetControlSensitivity( float aValue )
	{
		myLoadSaveData.myControlSensitivityValue = aValue;
	}

	public float GetControlSensitivity()
	{
		return myLoadSaveData.myControlSensitivityValue;
	}

	public void StatsIncreaseNumJumps()
	{
		myLoadSaveData.myTotalJumps++;

		// Uses flow at the moment of the call, so a jump only counts as a flow jump if useFlow has
		// not already dropped it below 1.
		if(getFlow() >= 1.0f)
		{
			myLoadSaveData.myJumpsWithFlow++;

            // Once the count reaches 15, every later flow jump reports the achievement again
            // rather than just the first.
            if (myLoadSaveData.myJumpsWithFlow >= 15)
            {
                SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementFeelFlow);
            }
				
		}
	}

	public float StatsGetTotalJumps()
	{
		// The int counter is widened to float, so callers get a whole-number float.
		return myLoadSaveData.myTotalJumps;
	}

	public float StatsGetTotalJumpsWithFlow()
	{
		return myLoadSaveData.myJumpsWithFlow;
	}

	public void StatsIncreaseTelemarkLandings()
	{
		myLoadSaveData.myTelemarkLandings++;
	}

	public int StatsGetTotalTelemarkLandings()
	{
		return myLoadSaveData.myTelemarkLandings;
	}

	public void StatsIncreaseNumFalls()
	{
		myLoadSaveData.myFalls++;
	}
	
	public float StatsGetTotalFalls()
	{
		return myLoadSaveData.myFalls;
	}

	public void StatsIncreaseTotalCash( int aValue )
	{
		myLoadSaveData.myTotalDollars += aValue;
	}
	
	public int StatsGetTotalCash()
	{
		return myLoadSaveData.myTotalDollars;
	}

	public void StatsIncreaseTotalSP( int aValue )
	{
		myLoadSaveData.myTotalSP += aValue;
	}
	
	public int StatsGetTotalSP()
	{
		return myLoadSaveData.myTotalSP;
	}

	public void StatsIncreaseTotalFlightDistance( float aDistanceInMeters )
	{
		// Converts metres to kilometres before adding; a 125 m jump adds 0.125.
		myLoadSaveData.myTotalFlightDist += aDistanceInMeters/1000.0f;
	}
	
	public float StatsGetTotalFlightDistance()
	{
		return myLoadSaveData.myTotalFlightDist;
	}

	public void StatsIncreaseHillRecords()
	{
		myLoadSaveData.myHillRecords++;
	}
	
	public int StatsGetTotalHillRecords()
	{
		return myLoadSaveData.myHillRecords;
	}

	public void StatsIncreasePerfectScores()
	{
		myLoadSaveData.myPerfectScores++;
	}
	
	public int StatsGetTotalPerfectScores()
	{
		return myLoadSaveData.myPerfectScores;
	}

	public void StatsSetLongestJump(float aDistance)
	{
		// Only a strictly longer jump replaces the record; an equal distance leaves it as is.
		if(aDistance > myLoadSaveData.myLongestJump)
		{
			myLoadSaveData.myLongestJump = aDistance;
		}
	}	
	
	public float StatsGetLongestJump()
	{
		return myLoadSaveData.myLongestJump;
	}
	
	public void StatsSetHighestSpeed( float aSpeed )
	{
		// Same rule as the longest jump: only a strictly higher speed is kept.
		if(aSpeed > myLoadSaveData.myHighestSpeed)
		{
			myLoadSaveData.myHighestSpeed = aSpeed;
		}
	}	
	
	public float StatsGetHighestSpeed()
	{
		return myLoadSaveData.myHighestSpeed;
	}

	public float StatsGetMinutesPlayed()
	{
		// Adds the minutes not yet saved so the figure is live between saves.
		float totalMinPlayed = myLoadSaveData.myMinutesPlayed + Instance().timeSinceSave();
		// Returns only the minutes within the current hour, cut to a whole number; a total of
		// 135.7 gives 135.7 - 2 * 60 = 15.7, returned as 15.
		return (int)(totalMinPlayed-(int)(totalMinPlayed/60)*60);
	}	
	
	public int StatsGetHoursPlayed()
	{
		float totalMinPlayed = myLoadSaveData.myMinutesPlayed + Instance().timeSinceSave();
		// The cast applies before the division, so 135.7 becomes 135 and 135 / 60 gives 2 hours;
		// paired with the method above this reads 2 h 15 min.
		return (int)totalMinPlayed/60;
	}

	public void StatsAddTimePlayed(float someMinutes)
	{
		// Adds time directly on top of the session minutes that SavegameData adds on each save.
		myLoadSaveData.myMinutesPlayed += someMinutes;
	}

	/// Career

	public int getNumberOfCareersCompleted()
	{
		return myLoadSaveData.myNumberOfCareersCompleted;
	}

	public void increaseNumberOfCareersCompleted()
	{
		// Memory only; the count is kept on disk by the next save.
		myLoadSaveData.myNumberOfCareersCompleted++;
	}

	/// Achievemnts
	public void updateTrophiesFromSocial()
	{
		bool isChanged = false;
		// Only promotes a trophy from 0 to 1 when the social service reports the achievement done;
		// it never clears a trophy already held locally.
		if(myLoadSaveData.myTrophyContinetalCup == 0 && SkiSocial.Instance().hasCompletedAchievement(SkiSocial.kAchievementCompletedContintentalCup))
		{
			myLoadSaveData.myTrophyContinetalCup = 1;
		}

		if(myLoadSaveData.myTrophyFourHillsCup == 0 && SkiSocial.Instance().hasCompletedAchievement(SkiSocial.kAchievementCompleted4Hills))
		{
			myLoadSaveData.myTrophyFourHillsCup = 1;
		}
		
		if(myLoadSaveData.myTrophySkiFlyingCup == 0 && SkiSocial.Instance().hasCompletedAchievement(SkiSocial.kAchievementCompletedSkiFlyingCup))
		{
			myLoadSaveData.myTrophySkiFlyingCup = 1;
		}

		if(myLoadSaveData.myTrophyTeamTourCup == 0 && SkiSocial.Instance().hasCompletedAchievement(SkiSocial.kAchievementCompletedTeamTour))
		{
			myLoadSaveData.myTrophyTeamTourCup = 1;
		}

		if(myLoadSaveData.myTrophyWorldCup == 0 && SkiSocial.Instance().hasCompletedAchievement(SkiSocial.kAchievementCompletedWorldCup))
		{
			myLoadSaveData.myTrophyWorldCup = 1;
		}

		if(isChanged)
		{
			Save();
		}
	}

	public void SetTrophyForCup(SkiCup.SkiCupType aCup)
	{
		switch(aCup)
		{
		// Sets the local trophy and also reports the matching achievement, so the two stay in step
		// for the listed cups.
		case SkiCup.SkiCupType.CONTINENTAL_CUP:
			myLoadSaveData.myTrophyContinetalCup = 1;
			SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementCompletedContintentalCup);
			break;
		case SkiCup.SkiCupType.WORLD_CUP:
			myLoadSaveData.myTrophyWorldCup = 1;
			SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementCompletedWorldCup);
			break;
		case SkiCup.SkiCupType.SKI_FLYING_CUP:
			myLoadSaveData.myTrophySkiFlyingCup = 1;
			SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementCompletedSkiFlyingCup);
			break;
		// TOURNAMENT_CUP maps to the FourHills trophy field and the kAchievementCompleted4Hills
		// achievement.
		case SkiCup.SkiCupType.TOURNAMENT_CUP:
			myLoadSaveData.myTrophyFourHillsCup = 1;
			SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementCompleted4Hills);
			break;
		case SkiCup.SkiCupType.TEAM_TOUR_CUP:
			myLoadSaveData.myTrophyTeamTourCup = 1;
			SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementCompletedTeamTour);
			break;
		}
	}

	public bool HasTrophyForCup(SkiCup.SkiCupType aCup)
	{
		switch(aCup)
		{
		case SkiCup.SkiCupType.CONTINENTAL_CUP:
			return myLoadSaveData.myTrophyContinetalCup > 0;
		case SkiCup.SkiCupType.WORLD_CUP:
			return myLoadSaveData.myTrophyWorldCup > 0;
		case SkiCup.SkiCupType.SKI_FLYING_CUP:
			return myLoadSaveData.myTrophySkiFlyingCup > 0;
		case SkiCup.SkiCupType.TOURNAMENT_CUP:
			return myLoadSaveData.myTrophyFourHillsCup > 0;
		case SkiCup.SkiCupType.TEAM_TOUR_CUP:
			return myLoadSaveData.myTrophyTeamTourCup > 0;
		}

		// Cup types without a case are reported as not won.
		return false;
	}

	// Save Load
	private void SetGameDefaultData(bool aIsResetProfileFlag)
	{
		// Stamps the current version number; SavegameData writes the same number under "Version".
		myLoadSaveData.myVersionNumber = SaveDataVersionNumber;
		myLoadSaveData.myGamePlayMode = Settings.SettingsGameMode.MODE_CASUAL;
		myLoadSaveData.myControlSystem = Settings.SettingsControlSystem.TOUCH;
		myLoadSaveData.myReplaysSwitch = Settings.SettingsSwitchState.SWITCH_ON;
		myLoadSaveData.myMusicSwitch = Settings.SettingsSwitchState.SWITCH_ON;
		myLoadSaveData.mySfxSwitch = Settings.SettingsSwitchState.SWITCH_ON;
		myLoadSaveData.myCommentSwitch = Settings.SettingsSwitchState.SWITCH_OFF;
		myLoadSaveData.myWatchAdsSwitch = Settings.SettingsSwitchState.SWITCH_ON;
		myLoadSaveData.myControlSensitivityValue = 0.5f;
		myLoadSaveData.myProfileLanguage = GameLanguage.ENGLISH;
		// The default name comes from LocalizedTextManager, so that singleton must exist before a
		// first launch or a profile reset.
		myLoadSaveData.myProfileUsername = LocalizedTextManager.Instance().GetString("TEXT_SKI_JUMPER");
		myLoadSaveData.myProfileNation = NationData.Country.AUSTRIA;
		// Clears every flag, so a reset profile shows again as not created, tutorial not played
		// and game not rated.
		myLoadSaveData.myFlags = (SaveData.Flags) 0;

		myLoadSaveData.myBootsIndex = 0;
		myLoadSaveData.myGlovesIndex = 0;
		myLoadSaveData.myHelmetIndex = 0;
		myLoadSaveData.mySuitIndex = 0;
		myLoadSaveData.mySkisIndex = 0;

		// Starting balance; it also seeds myTotalDollars further down.
		myLoadSaveData.myDollars = 400;

		// A profile reset keeps the no-ads and double-coins purchases and any remaining event coin
		// doublers. Only a brand-new save clears them.
		if( !aIsResetProfileFlag )
		{
			myLoadSaveData.myDoubleCoinsBought = 0;
			myLoadSaveData.myNoAdsBought = 0;
			myLoadSaveData.myDoubleCoinsForNumEvents = 0;
		}

		// Starting SP, which likewise seeds myTotalSP.
		myLoadSaveData.mySP = 25;

		myLoadSaveData.myFlow = 0.0f;
		myLoadSaveData.myFullFlowCounter = 0;
		
		myLoadSaveData.myNumberOfCareersCompleted = 0;
		myLoadSaveData.myGoldMedals = 0;
		myLoadSaveData.mySilverMedals = 0;
		myLoadSaveData.myBronzeMedals = 0;
		myLoadSaveData.myTotalFlightDist = 0.0f;
		myLoadSaveData.myMinutesPlayed = 0.0f;
		// Lifetime totals start at the opening balances, so they count the starting money and SP
		// as earned.
		myLoadSaveData.myTotalDollars = myLoadSaveData.myDollars;
		myLoadSaveData.myTotalSP = myLoadSaveData.mySP;
		myLoadSaveData.myTotalJumps = 0;
		myLoadSaveData.myJumpsWithFlow = 0;
		myLoadSaveData.myTelemarkLandings = 0;
		myLoadSaveData.myFalls = 0;
		myLoadSaveData.myHillRecords = 0;
		myLoadSaveData.myPerfectScores = 0;
		myLoadSaveData.myLongestJump = 0.0f;
		myLoadSaveData.myHighestSpeed = 0.0f;
		// Quick play starts at unlock index 1, not 0. The trophy fields are not set here, so a
		// profile reset leaves them as they were.
		myLoadSaveData.myQuickPlayUnlockIndex = 1;
	}

	public void LoadGameData()
	{		
		// Every key is optional; a missing key leaves the field with whatever value it already
		// held, so calling this again throws away unsaved changes only for keys that exist on
		// disk.
		if(PlayerPrefs.HasKey("Version"))
		{
			// The loaded number lives only in the struct; SavegameData writes the current constant
			// instead, so saving brings the stored version up to date.
			myLoadSaveData.myVersionNumber = PlayerPrefs.GetInt("Version");
		}
		if(PlayerPrefs.HasKey("GamePlayMode"))
		{
			// The int is cast straight to the enum, so a stored value outside the enum loads as an
			// unnamed member without an error.
			myLoadSaveData.myGamePlayMode = (Settings.SettingsGameMode) PlayerPrefs.GetInt("GamePlayMode");
		}
		if(PlayerPrefs.HasKey("ControlSystem"))
		{
			myLoadSaveData.myControlSystem = (Settings.SettingsControlSystem) PlayerPrefs.GetInt("ControlSystem");
		}		
		if(PlayerPrefs.HasKey("ReplaysEnabled"))
		{
			myLoadSaveData.myReplaysSwitch = (Settings.SettingsSwitchState) PlayerPrefs.GetInt("ReplaysEnabled");
		}
		if(PlayerPrefs.HasKey("MusicEnabled"))
		{
			myLoadSaveData.myMusicSwitch = (Settings.SettingsSwitchState) PlayerPrefs.GetInt("MusicEnabled");
		}
		if(PlayerPrefs.HasKey("SfxEnabled"))
		{
			myLoadSaveData.mySfxSwitch = (Settings.SettingsSwitchState) PlayerPrefs.GetInt("SfxEnabled");
		}
		if(PlayerPrefs.HasKey("CommentEnabled"))
		{
			myLoadSaveData.myCommentSwitch = (Settings.SettingsSwitchState) PlayerPrefs.GetInt("CommentEnabled");
		}		
		if(PlayerPrefs.HasKey("WatchAdsEnabled"))
		{
			myLoadSaveData.myWatchAdsSwitch = (Settings.SettingsSwitchState) PlayerPrefs.GetInt("WatchAdsEnabled");
		}
		if(PlayerPrefs.HasKey("ControlSensitivity"))
		{
			myLoadSaveData.myControlSensitivityValue = PlayerPrefs.GetFloat("ControlSensitivity");
		}
		if(PlayerPrefs.HasKey("Language"))
		{
			myLoadSaveData.myProfileLanguage = (GameLanguage) PlayerPrefs.GetInt("Language");
		}
		if(PlayerPrefs.HasKey("Username"))
		{
			myLoadSaveData.myProfileUsername = PlayerPrefs.GetString("Username");
		}
		if(PlayerPrefs.HasKey("Nation"))
		{
			myLoadSaveData.myProfileNation = (NationData.Country) PlayerPrefs.GetInt("Nation");
		}
		if(PlayerPrefs.HasKey("Flags"))
		{
			// All five flag bits return as one int, matching how SavegameData writes them.
			myLoadSaveData.myFlags = (SaveData.Flags) PlayerPrefs.GetInt("Flags");
		}
		if(PlayerPrefs.HasKey("mySuitIndex"))
		{
			myLoadSaveData.mySuitIndex = PlayerPrefs.GetInt("mySuitIndex");
		}
		if(PlayerPrefs.HasKey("myBootsIndex"))
		{
			myLoadSaveData.myBootsIndex = PlayerPrefs.GetInt("myBootsIndex");
		}
		if(PlayerPrefs.HasKey("myGlovesIndex"))
		{
			myLoadSaveData.myGlovesIndex = PlayerPrefs.GetInt("myGlovesIndex");
		}
		if(PlayerPrefs.HasKey("myHelmetIndex"))
		{
			myLoadSaveData.myHelmetIndex = PlayerPrefs.GetInt("myHelmetIndex");
		}
		if(PlayerPrefs.HasKey("mySkisIndex"))
		{
			myLoadSaveData.mySkisIndex = PlayerPrefs.GetInt("mySkisIndex");
		}
		if(PlayerPrefs.HasKey("myDollars"))
		{
			myLoadSaveData.myDollars = PlayerPrefs.GetInt("myDollars");
		}		
		if(PlayerPrefs.HasKey("mySP"))
		{
			myLoadSaveData.mySP = PlayerPrefs.GetInt("mySP");
		}
		if(PlayerPrefs.HasKey("myDoubleCoinsBought"))
		{
			myLoadSaveData.myDoubleCoinsBought = PlayerPrefs.GetInt("myDoubleCoinsBought");
		}
		if(PlayerPrefs.HasKey("myNoAdsBought"))
		{
			myLoadSaveData.myNoAdsBought = PlayerPrefs.GetInt("myNoAdsBought");
		}
		if(PlayerPrefs.HasKey("myDoubleCoinsForNumEvents"))
		{
			myLoadSaveData.myDoubleCoinsForNumEvents = PlayerPrefs.GetInt("myDoubleCoinsForNumEvents");
		}
		if(PlayerPrefs.HasKey("myFullFlowCounter"))
		{
			myLoadSaveData.myFullFlowCounter = PlayerPrefs.GetInt("myFullFlowCounter");
		}
		if(PlayerPrefs.HasKey("myFlow"))
		{
			myLoadSaveData.myFlow = PlayerPrefs.GetFloat("myFlow");
		}
		if(PlayerPrefs.HasKey("myGoldMedals"))
		{
			myLoadSaveData.myGoldMedals = PlayerPrefs.GetInt("myGoldMedals");
		}
		if(PlayerPrefs.HasKey("mySilverMedals"))
		{
			myLoadSaveData.mySilverMedals = PlayerPrefs.GetInt("mySilverMedals");
		}
		if(PlayerPrefs.HasKey("myBronzeMedals"))
		{
			myLoadSaveData.myBronzeMedals = PlayerPrefs.GetInt("myBronzeMedals");
		}
		if(PlayerPrefs.HasKey("myTotalFlightDist"))
		{
			myLoadSaveData.myTotalFlightDist = PlayerPrefs.GetFloat("myTotalFlightDist");
		}
		if(PlayerPrefs.HasKey("myMinutesPlayed"))
		{
			// Restores the saved minutes; unsaved time since the last save is not included and is
			// added on the next save.
			myLoadSaveData.myMinutesPlayed = PlayerPrefs.GetFloat("myMinutesPlayed");
		}
		if(PlayerPrefs.HasKey("myTotalDollars"))
		{
			myLoadSaveData.myTotalDollars = PlayerPrefs.GetInt("myTotalDollars");
		}
		if(PlayerPrefs.HasKey("myTotalSP"))
		{
			myLoadSaveData.myTotalSP = PlayerPrefs.GetInt("myTotalSP");
		}
		if(PlayerPrefs.HasKey("myTotalJumps"))
		{
			myLoadSaveData.myTotalJumps = PlayerPrefs.GetInt("myTotalJumps");
		}
		if(PlayerPrefs.HasKey("myJumpsWithFlow"))
		{
			myLoadSaveData.myJumpsWithFlow = PlayerPrefs.GetInt("myJumpsWithFlow");
		}
		if(PlayerPrefs.HasKey("myTelemarkLandings"))
		{
			myLoadSaveData.myTelemarkLandings = PlayerPrefs.GetInt("myTelemarkLandings");
		}
		if(PlayerPrefs.HasKey("myFalls"))
		{
			myLoadSaveData.myFalls = PlayerPrefs.GetInt("myFalls");
		}
		if(PlayerPrefs.HasKey("myHillRecords"))
		{
			myLoadSaveData.myHillRecords = PlayerPrefs.GetInt("myHillRecords");
		}
		if(PlayerPrefs.HasKey("myPerfectScores"))
		{
			myLoadSaveData.myPerfectScores = PlayerPrefs.GetInt("myPerfectScores");
		}
		if(PlayerPrefs.HasKey("myLongestJump"))
		{
			myLoadSaveData.myLongestJump = PlayerPrefs.GetFloat("myLongestJump");
		}
		if(PlayerPrefs.HasKey("myHighestSpeed"))
		{
			myLoadSaveData.myHighestSpeed = PlayerPrefs.GetFloat("myHighestSpeed");
		}
		if(PlayerPrefs.HasKey("myQuickPlayUnlockIndex"))
		{
			myLoadSaveData.myQuickPlayUnlockIndex = PlayerPrefs.GetInt("myQuickPlayUnlockIndex");
		}
		
		if(PlayerPrefs.HasKey("myNumberOfCareersCompleted"))
		{
			myLoadSaveData.myNumberOfCareersCompleted = PlayerPrefs.GetInt("myNumberOfCareersCompleted");
		}
		if(PlayerPrefs.HasKey("myTrophyContinetalCup"))
		{
			myLoadSaveData.myTrophyContinetalCup = PlayerPrefs.GetInt("myTrophyContinetalCup");
		}
		if(PlayerPrefs.HasKey("myTrophyWorldCup"))
		{
			myLoadSaveData.myTrophyWorldCup = PlayerPrefs.GetInt("myTrophyWorldCup");
		}
		if(PlayerPrefs.HasKey("myTrophyFourHillsCup"))
		{
			myLoadSaveData.myTrophyFourHillsCup = PlayerPrefs.GetInt("myTrophyFourHillsCup");
		}
		if(PlayerPrefs.HasKey("myTrophyTeamTourCup"))
		{
			myLoadSaveData.myTrophyTeamTourCup = PlayerPrefs.GetInt("myTrophyTeamTourCup");
		}
		if(PlayerPrefs.HasKey("myTrophySkiFlyingCup"))
		{
			myLoadSaveData.myTrophySkiFlyingCup = PlayerPrefs.GetInt("myTrophySkiFlyingCup");
		}
	}

	/// <summary>
	/// Writes every field and then flushes with PlayerPrefs.Save.
	/// </summary>
	private void SavegameData()
	{		
		// Writes the constant rather than myVersionNumber, so after any save the next Awake sees
		// no version update.
		PlayerPrefs.SetInt("Version", SaveDataVersionNumber);
		PlayerPrefs.SetInt("GamePlayMode",(int) myLoadSaveData.myGamePlayMode);
		PlayerPrefs.SetInt("ControlSystem", (int) myLoadSaveData.myControlSystem);
		PlayerPrefs.SetInt("ReplaysEnabled", (int) myLoadSaveData.myReplaysSwitch);
		PlayerPrefs.SetInt("MusicEnabled", (int) myLoadSaveData.myMusicSwitch);
		PlayerPrefs.SetInt("SfxEnabled", (int) myLoadSaveData.mySfxSwitch);
		PlayerPrefs.SetInt("CommentEnabled", (int) myLoadSaveData.myCommentSwitch);
		PlayerPrefs.SetInt("WatchAdsEnabled", (int)myLoadSaveData.myWatchAdsSwitch);
		PlayerPrefs.SetFloat("ControlSensitivity", myLoadSaveData.myControlSensitivityValue);
		PlayerPrefs.SetInt("Language",(int) myLoadSaveData.myProfileLanguage);
		PlayerPrefs.SetString("Username",myLoadSaveData.myProfileUsername);
		PlayerPrefs.SetInt("Nation", (int) myLoadSaveData.myProfileNation);
		// The flag set is written as a single int, so every bit survives together.
		PlayerPrefs.SetInt("Flags", (int) myLoadSaveData.myFlags);
		PlayerPrefs.SetInt("mySuitIndex",myLoadSaveData.mySuitIndex);
		PlayerPrefs.SetInt("myBootsIndex",myLoadSaveData.myBootsIndex);
		PlayerPrefs.SetInt("myGlovesIndex",myLoadSaveData.myGlovesIndex);
		PlayerPrefs.SetInt("myHelmetIndex",myLoadSaveData.myHelmetIndex);
		PlayerPrefs.SetInt("mySkisIndex",myLoadSaveData.mySkisIndex);
		PlayerPrefs.SetInt("myDollars",myLoadSaveData.myDollars);
		PlayerPrefs.SetInt("mySP",myLoadSaveData.mySP);
		PlayerPrefs.SetFloat("myFlow",myLoadSaveData.myFlow);
		PlayerPrefs.SetInt("myDoubleCoinsBought", myLoadSaveData.myDoubleCoinsBought );
		PlayerPrefs.SetInt("myNoAdsBought", myLoadSaveData.myNoAdsBought);
		PlayerPrefs.SetInt("myDoubleCoinsForNumEvents", myLoadSaveData.myDoubleCoinsForNumEvents);
		PlayerPrefs.SetInt("myFullFlowCounter",myLoadSaveData.myFullFlowCounter);
		PlayerPrefs.SetInt("myGoldMedals",myLoadSaveData.myGoldMedals);
		PlayerPrefs.SetInt("mySilverMedals",myLoadSaveData.mySilverMedals);
		PlayerPrefs.SetInt("myBronzeMedals",myLoadSaveData.myBronzeMedals);
		PlayerPrefs.SetFloat("myTotalFlightDist",myLoadSaveData.myTotalFlightDist);
		PlayerPrefs.SetInt("myTotalSP",myLoadSaveData.myTotalSP);
		PlayerPrefs.SetInt("myTotalDollars",myLoadSaveData.myTotalDollars);
		PlayerPrefs.SetInt("myTotalJumps",myLoadSaveData.myTotalJumps);
		PlayerPrefs.SetInt("myJumpsWithFlow",myLoadSaveData.myJumpsWithFlow);
		PlayerPrefs.SetInt("myTelemarkLandings",myLoadSaveData.myTelemarkLandings);
		PlayerPrefs.SetInt("myFalls",myLoadSaveData.myFalls);
		PlayerPrefs.SetInt("myHillRecords",myLoadSaveData.myHillRecords);
		PlayerPrefs.SetInt("myPerfectScores",myLoadSaveData.myPerfectScores);
		PlayerPrefs.SetFloat("myLongestJump",myLoadSaveData.myLongestJump);
		PlayerPrefs.SetFloat("myHighestSpeed",myLoadSaveData.myHighestSpeed);		
		PlayerPrefs.SetInt("myQuickPlayUnlockIndex",myLoadSaveData.myQuickPlayUnlockIndex);

		// Takes the minutes elapsed since the previous save and moves the mark forward, so each
		// stretch of play is added only once.
		float currentTime = Globals.sessionTimeMinutes();
		float elapsedMinutes = currentTime - s_lastSaveTime;
		s_lastSaveTime = Globals.sessionTimeMinutes();

		// Globals.sessionTimeMinutes feeds both ends, so this difference is in minutes; 3.5
		// minutes since the last save adds 3.5 to the total.
		myLoadSaveData.myMinutesPlayed += elapsedMinutes;
		// Written after the increment so the stored total includes this session's minutes up to
		// now.
		PlayerPrefs.SetFloat("myMinutesPlayed",myLoadSaveData.myMinutesPlayed);
		
		PlayerPrefs.SetInt("myNumberOfCareersCompleted",myLoadSaveData.myNumberOfCareersCompleted);
		PlayerPrefs.SetInt("myTrophyContinetalCup",myLoadSaveData.myTrophyContinetalCup);
		PlayerPrefs.SetInt("myTrophyWorldCup",myLoadSaveData.myTrophyWorldCup);
		PlayerPrefs.SetInt("myTrophyFourHillsCup",myLoadSaveData.myTrophyFourHillsCup);
		PlayerPrefs.SetInt("myTrophyTeamTourCup",myLoadSaveData.myTrophyTeamTourCup);
		PlayerPrefs.SetInt("myTrophySkiFlyingCup",myLoadSaveData.myTrophySkiFlyingCup);

		// Flushes every value set above to disk in one go.
		PlayerPrefs.Save();
	}

	public float timeSinceSave()
	{
		float currentTime = Globals.sessionTimeMinutes();
		// Minutes since the last save, or since Start when no save has run yet in this session.
		return currentTime - s_lastSaveTime;
	}

	public void Save()
	{
		// Public entry point for a full save, used by OnClickRateGame and
		// updateTrophiesFromSocial.
		SavegameData();
	}
}
