/*
 * Puts Heyzap and Unity Ads behind one set of static methods that forward to a single persistent
 * instance chosen in Awake. With no enabled instance, the static methods do nothing or return
 * false. Showing an ad checks a minimum interval and availability, and starts a fetch when nothing
 * is ready. The caller's callback and the ad type are stored until the network reports back.
 * Heyzap events arrive as state strings, and Unity Ads results are translated into the same
 * strings, so timing, muting and callback delivery share one handler.
 */
using UnityEngine;
using System;

using Heyzap;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
	/// <summary>
	/// Set only by the first enabled manager to run Awake; it stays null while advertising is
	/// disabled, so every static entry point does nothing or returns false.
	/// </summary>
	private static AdManager s_instance = null;

	[Header("Advertising")]
	public bool				m_enabled		= false;
	public Provider			m_provider		= Provider.HeyZap;

	[Header("HeyZap")]
	public bool			m_disableAutoCache = false;
	public bool			m_simulateOnPc = false;
	public string		m_publisherId;

	[Header("UnityAds")]
	public string		m_unityAppleGameId;
	public string		m_unityGoogleGameId;

	[Header("Manager")]
	public float		m_secondsBetweenAds;
	
	public GameObject	m_pretendAdvertPrefab;

	/// <summary>
	/// Callback of the ad currently showing; it is invoked at most once and then cleared, either on
	/// hide for non-rewarded ads or on the reward result.
	/// </summary>
	private ShowAdFinishedCallback m_showAdCallback;
	
	private AdType		m_showAdType;

	/// <summary>
	/// True while a Heyzap fetch is outstanding; it blocks further CacheAdvert requests until an
	/// "available" or "fetch_failed" event clears it.
	/// </summary>
	private bool		m_isCaching		= false;
	private bool		m_pausedFlag	= false;
	/// <summary>
	/// Time.time of the last show, hide or reward event; zero means no ad has been seen yet, which
	/// lets the first ad bypass the interval check.
	/// </summary>
	private float		m_lastShowTime	= 0.0f;
	
	// Global access
	public static bool IsEnabled
	{
		get { return (s_instance) ? s_instance.m_enabled : false; }
	}
	
	public enum AdType
	{
		INTERSTITIAL,
		VIDEO,
		REWARDED_VIDEO
	}

	public enum Provider
	{
		HeyZap,
		UnityAds
	}
	
	public delegate void ShowAdFinishedCallback (bool aSuccessFlag);

	public static void CacheAd(AdType aType, string aName = null)
	{
		if (s_instance)
		{
			s_instance.CacheAdvert(aType, aName);
		}
	}

	public static bool ShowAd(AdType aType, string aName = null)
	{
		return s_instance ? s_instance.ShowAdvert(aType, null, aName, false) : false;
	}
	
	public static bool ShowAd(AdType aType, ShowAdFinishedCallback aCompleteCallback, string aName = null)
	{
		return s_instance ? s_instance.ShowAdvert(aType, aCompleteCallback, aName, false) : false;
	}
	
	public static bool ShowAdImmediate(AdType aType, string aName = null)
	{
		return s_instance ? s_instance.ShowAdvert(aType, null, aName, true) : false;
	}
	
	public static bool ShowAdImmediate(AdType aType, ShowAdFinishedCallback aCompleteCallback, string aName = null)
	{
		return s_instance ? s_instance.ShowAdvert(aType, aCompleteCallback, aName, true) : false;
	}

	public static bool IsAdAvailable(AdType aType, string aName = null)
	{
		return s_instance ? s_instance.IsAdvertAvailable(aType, aName) : false;
	}

	public static void Pause(bool aPauseFlag)
	{
		if (s_instance)
		{
			s_instance.PauseHeyzap(aPauseFlag);
		}
	}
		
	public static void ShowTestUI()
	{
		if ( s_instance != null && s_instance.m_provider == Provider.HeyZap )
		{
			HeyzapAds.ShowMediationTestSuite();
		}		
	}
	
	// Use this for initialization
	protected void Awake()
	{
		// Later or disabled managers leave the singleton untouched, so a duplicate in a later
		// scene does not replace the persistent one.
		if (s_instance == null && m_enabled)
		{
			s_instance = this;
			DontDestroyOnLoad(this);

			if ( m_provider == Provider.HeyZap )
			{
				HZInterstitialAd.SetDisplayListener(new HZInterstitialAd.AdDisplayListener(HeyzapDelegate));
				HZIncentivizedAd.SetDisplayListener(new HZIncentivizedAd.AdDisplayListener(HeyzapDelegate));
				HZVideoAd.SetDisplayListener(new HZVideoAd.AdDisplayListener(HeyzapDelegate));
					
				// With automatic fetch off nothing is loading yet, so caching starts false;
				// otherwise Heyzap fetches from the start and caching stays true until the first
				// fetch event.
				if (m_disableAutoCache)
				{
					HeyzapAds.Start(m_publisherId, HeyzapAds.FLAG_DISABLE_AUTOMATIC_FETCH);
					m_isCaching = false;
				}
				else
				{
					HeyzapAds.Start(m_publisherId, 0);
					m_isCaching = true;
				}
			}
			else if ( m_provider == Provider.UnityAds )
			{
				string gameId = "unknown";
				gameId = m_unityGoogleGameId;
				
				Advertisement.Initialize(gameId, false);
			}
		}
	}
	
	/// <summary>
	/// Central event handler: show records the time and mutes, hide unmutes and releases
	/// non-rewarded callbacks with false, fetch events clear the caching flag, and failures or
	/// reward results deliver the callback. Unrecognised states are ignored.
	/// </summary>
	private void HeyzapDelegate(string aState, string aTag)
	{
		if (aState.Equals("show"))
		{
			PauseApp(true);
			MuteApp(true);
		}
		else if (aState.Equals("hide"))
		{
			PauseApp(false);
			MuteApp(false);
		}
		else if (aState.Equals("failed"))
		{
			RewardAdWatched(false);
		}
		else if (aState.Equals("available"))
		{
			AdFetchCompleted(true);
		}
		else if (aState.Equals("fetch_failed"))
		{
			AdFetchCompleted(false);
		}
		else if (aState.Equals("audio_starting"))
		{
			MuteApp(true);
		}
		else if (aState.Equals("audio_finished"))
		{
			MuteApp(false);
		}
		else if (aState.Equals("incentivized_result_complete"))
		{
			RewardAdWatched(true);
		}
		else if (aState.Equals("incentivized_result_incomplete"))
		{
			RewardAdWatched(false);
		}
	}

	/// <summary>
	/// Replays a Unity Ads result as Heyzap states: audio finished and hide first, then a complete
	/// or incomplete result for rewarded videos only. Skipped and failed are handled alike.
	/// </summary>
	private void UnityAdsCallback(ShowResult aResult)
	{
		HeyzapDelegate("audio_finished", null);
		HeyzapDelegate("hide", null);

		switch (aResult)
		{
		case ShowResult.Finished:
			if (m_showAdType == AdType.REWARDED_VIDEO)
			{
				HeyzapDelegate("incentivized_result_complete", null);
			}
			break;
			
		case ShowResult.Skipped:
			if (m_showAdType == AdType.REWARDED_VIDEO)
			{
				HeyzapDelegate("incentivized_result_incomplete", null);
			}
			break;
			
		case ShowResult.Failed:
			if (m_showAdType == AdType.REWARDED_VIDEO)
			{
				HeyzapDelegate("incentivized_result_incomplete", null);
			}
			break;
		}
	}
	
	/// <summary>
	/// Pauses nothing itself: it records the time and, when unpausing a non-rewarded ad, reports
	/// false to the stored callback; rewarded ads wait for RewardAdWatched instead.
	/// </summary>
	private void PauseApp(bool aPauseFlag)
	{
		m_lastShowTime = Time.time;
		
		if (!aPauseFlag && m_showAdType != AdType.REWARDED_VIDEO)
		{
			if (m_showAdCallback != null)
			{
				m_showAdCallback(false);
				m_showAdCallback = null;
			}
		}
	}
	
	private void RewardAdWatched(bool aWatchedFlag)
	{
		m_lastShowTime = Time.time;
		
		if (m_showAdCallback != null)
		{
			m_showAdCallback(aWatchedFlag);
			m_showAdCallback = null;
		}
	}

	private void AdFetchCompleted(bool aSuccessFlag)
	{
		m_isCaching = false;
	}

	private void MuteApp(bool aSilenceAppFlag)
	{
		AudioManager.Instance().PauseResume(aSilenceAppFlag);
	}
	
	/// <summary>
	/// Only Heyzap fetches are issued here, so Unity Ads requests are ignored. Heyzap background
	/// work is resumed first so the fetch can run.
	/// </summary>
	private void CacheAdvert(AdType aType, string aName)
	{
		if (!m_isCaching && m_provider == Provider.HeyZap)
		{
			PauseHeyzap(false);

			switch (aType)
			{
			case AdType.INTERSTITIAL:
				m_isCaching = true;
				HZInterstitialAd.Fetch(aName);
				break;
				
			case AdType.VIDEO:
				m_isCaching = true;
				HZVideoAd.Fetch(aName);
				break;
				
			case AdType.REWARDED_VIDEO:
				m_isCaching = true;
				HZIncentivizedAd.Fetch(aName);
				break;
			}
		}
	}
	
	/// <summary>
	/// Order matters: Heyzap work resumes, the interval is checked unless forced, and availability
	/// is checked before callback and type are stored for the handlers. If nothing is available, a
	/// fetch starts and false is returned.
	/// </summary>
	private bool ShowAdvert(AdType aType, ShowAdFinishedCallback aCompleteCallback, string aName, bool anImmediateFlag)
	{
		PauseHeyzap(false);
		
		if (!anImmediateFlag && !ShouldShowAdvert())
		{
			return false;
		}

		if (IsAdAvailable(aType, aName))
		{
			m_showAdCallback = aCompleteCallback;
			m_showAdType = aType;

			if ( m_provider == Provider.HeyZap )
			{
				switch (aType)
				{
				case AdType.INTERSTITIAL:
					HZInterstitialAd.ShowWithOptions(GetNormalOptions(aName));
					break;
					
				case AdType.VIDEO:
					HZVideoAd.ShowWithOptions(GetNormalOptions(aName));
					break;
					
				case AdType.REWARDED_VIDEO:
					HZIncentivizedAd.ShowWithOptions(GetRewardedOptions(aName));
					break;
				}
			}
			else if ( m_provider == Provider.UnityAds )
			{
				// Unity Ads raises no display events here, so audio-start and show are raised by
				// hand; UnityAdsCallback raises the matching end events.
				HeyzapDelegate("audio_starting", null);
				HeyzapDelegate("show", null);
				
				ShowOptions options = new ShowOptions { resultCallback = UnityAdsCallback };

				switch (aType)
				{
				case AdType.INTERSTITIAL:
					Advertisement.Show(options);
					break;
					
				case AdType.VIDEO:
					Advertisement.Show("video", options);
					break;
							
				case AdType.REWARDED_VIDEO:
					Advertisement.Show("rewardedVideo", options);
					break;
				}
			}

			return true;
		}
		else
		{
			CacheAdvert(aType, aName);
		}
		
		return false;
	}

	private bool IsAdvertAvailable(AdType aType, string aName)
	{
		bool advertAvailableFlag = false;

		if (m_provider == Provider.HeyZap)
		{
			switch (aType)
			{
			case AdType.INTERSTITIAL:
				advertAvailableFlag = HZInterstitialAd.IsAvailable(aName);
				break;
				
			case AdType.VIDEO:
				advertAvailableFlag = HZVideoAd.IsAvailable(aName);
				break;
				
			case AdType.REWARDED_VIDEO:
				advertAvailableFlag = HZIncentivizedAd.IsAvailable(aName);
				break;
			}
		}
		else if ( m_provider == Provider.UnityAds )
		{
			switch (aType)
			{
			case AdType.INTERSTITIAL:
				advertAvailableFlag = Advertisement.IsReady();
				break;
				
			case AdType.VIDEO:
				advertAvailableFlag = Advertisement.IsReady("video");
				break;
				
			case AdType.REWARDED_VIDEO:
				advertAvailableFlag = Advertisement.IsReady("rewardedVideo");
				break;
			}
		}

		return advertAvailableFlag;
	}
	
	private void PauseHeyzap(bool aPauseFlag)
	{
		// Compares with the stored flag, so Pause/ResumeExpensiveWork runs only on a real change,
		// and never for Unity Ads.
		if (aPauseFlag != s_instance.m_pausedFlag && m_provider == Provider.HeyZap)
		{
			m_pausedFlag = aPauseFlag;

			if (aPauseFlag)
			{
				HeyzapAds.PauseExpensiveWork();
			}
			else
			{
				HeyzapAds.ResumeExpensiveWork();
			}
		}
	}
	
	/// <summary>
	/// Example: with m_secondsBetweenAds 30 and a last event at 100 s, a request at 120 s gives 20
	/// &lt; 30 and is refused, while one at 131 s passes.
	/// </summary>
	private bool ShouldShowAdvert()
	{
		// Don't show advert if minimum time hasn't passed
		if (m_lastShowTime > 0.0f && (Time.time - m_lastShowTime) < m_secondsBetweenAds)
		{
			return false;
		}

		return true;
	}

	private static HZShowOptions GetNormalOptions(string aName)
	{
		HZShowOptions showOptions = new HZShowOptions();

		if (aName != null)
		{
			showOptions.Tag = aName;
		}
		
		return showOptions;
	}
	
	private static HZIncentivizedShowOptions GetRewardedOptions(string aName)
	{
		HZIncentivizedShowOptions showOptions = new HZIncentivizedShowOptions();

		if (aName != null)
		{
			showOptions.Tag = aName;
		}
		
		return showOptions;
	}
}
