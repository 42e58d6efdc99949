/*
 * Shows the standings of one ski cup as a scrolling list, with one tab-like button per cup. A
 * button handler highlights its button and calls SetCup, which scrolls toward the player. When the
 * cup changed or a rebuild is forced, SetCup also destroys the old rows, gathers and sorts the
 * cup's competitors by points, and instantiates one entry per competitor. OnEnable picks a cup and
 * forces that rebuild.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class StandingsLeaderboard : MonoBehaviour
{
	public StandingsEntryComponent myStandingsComponentPrefab;
	public GameObject myContent;

	public Image myContinentalCupButton;
	public Image myWorldCupButton;
	public Image my4HillsButton;
	public Image mySkiFlyingButton;
	public Image myTeamTourButton;

	/// <summary>
	/// Cup currently listed; it starts invalid, so the first SetCup call for a real cup always
	/// rebuilds.
	/// </summary>
	private SkiCup.SkiCupType myCup = SkiCup.SkiCupType.SKI_CUP_INVALID;
	private List<StandingsEntryComponent> myListObjects = new List<StandingsEntryComponent>();
	private List<Competitor> myCompetitorList = new List<Competitor>();

	/// <summary>
	/// Rebuilds the list for aCup, or only re-scrolls when aCup is already shown and no rebuild is
	/// forced.
	/// </summary>
	public void SetCup(SkiCup.SkiCupType aCup, bool aForceUpdateFlag)
	{
		// Scrolling runs before the early return, so re-selecting the current cup still jumps back
		// to the player.
		SetScrollToPlayer(SkiCareer.getSkiCup(aCup).GetPlayerPosition(), SkiCareer.getSkiCup(aCup).GetCompetitorCount());

		if(!aForceUpdateFlag && myCup == aCup)
		{
			return;
		}

		myCup = aCup;
		for(int i=0; i<myListObjects.Count; i++)
		{
			GameObject.Destroy(myListObjects[i].gameObject);
		}
		myListObjects.Clear();

		myCompetitorList.Clear();

		// The invalid cup leaves the list empty once the old rows are gone.
		if(aCup == SkiCup.SkiCupType.SKI_CUP_INVALID)
		{
			return;
		}

		CreateCompetitorList();
		// Sort before creating rows, because each row's list index becomes its shown place.
		myCompetitorList.Sort(Competitor.SortCompetitorsByPoints);

		bool haveStarted = SkiCareer.getSkiCup(aCup).haveStarted();
		CreateEntriesFromCompetitors(haveStarted);
	}

	private void buttonsOff()
	{
		buttonOff(myContinentalCupButton, SkiCup.SkiCupType.CONTINENTAL_CUP);
		buttonOff(myWorldCupButton, SkiCup.SkiCupType.WORLD_CUP);
		buttonOff(my4HillsButton, SkiCup.SkiCupType.TOURNAMENT_CUP);
		buttonOff(mySkiFlyingButton, SkiCup.SkiCupType.SKI_FLYING_CUP);
		buttonOff(myTeamTourButton, SkiCup.SkiCupType.TEAM_TOUR_CUP);
	}

	/// <summary>
	/// Resets all five buttons, then marks the chosen one with a white background and a black
	/// label.
	/// </summary>
	private void buttonOn(Image image)
	{
		buttonsOff();
		image.color = new Color(1.0f, 1.0f, 1.0f,1.0f);
		image.gameObject.GetComponentInChildren<Text>().color = new Color(0.0f, 0.0f, 0.0f,1.0f);
	}

	private void buttonOff(Image image, SkiCup.SkiCupType cup)
	{
		image.color = new Color(0.0f, 0.0f, 0.0f,1.0f);
		if(SkiCareer.getSeason().GetCup(cup).isLocked())
		{
			image.gameObject.GetComponentInChildren<Text>().color = new Color(0.6f, 0.6f, 0.6f,1.0f);
		}
		else
		{
			image.gameObject.GetComponentInChildren<Text>().color = new Color(1.0f, 1.0f, 1.0f,1.0f);
		}
	}

	// Called by buttons
	public void onSetCupContinental(bool aForceUpdateFlag = false)
	{
		AudioManager.Instance().PlayEffect(
			AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1 );

		buttonOn(myContinentalCupButton);
		SetCup(SkiCup.SkiCupType.CONTINENTAL_CUP, aForceUpdateFlag);
	}

	public void onSetCupWorldCup(bool aForceUpdateFlag = false)
	{
		// A locked cup ignores the click entirely: no sound, no highlight change and no rebuild.
		if (SkiCareer.getSeason().GetCup(SkiCup.SkiCupType.WORLD_CUP).isLocked())
		{
			return;
		}
		
		AudioManager.Instance().PlayEffect(
			AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1 );

		buttonOn(myWorldCupButton);
		SetCup(SkiCup.SkiCupType.WORLD_CUP, aForceUpdateFlag);
	}

	public void onSetCup4Hills(bool aForceUpdateFlag = false)
	{
		if (SkiCareer.getSeason().GetCup(SkiCup.SkiCupType.TOURNAMENT_CUP).isLocked())
		{
			return;
		}
		
		AudioManager.Instance().PlayEffect(
			AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1 );

		buttonOn(my4HillsButton);
		SetCup(SkiCup.SkiCupType.TOURNAMENT_CUP, aForceUpdateFlag);
	}

	public void onSetCupSkyFlying(bool aForceUpdateFlag = false)
	{
		if (SkiCareer.getSeason().GetCup(SkiCup.SkiCupType.SKI_FLYING_CUP).isLocked())
		{
			return;
		}
		
		AudioManager.Instance().PlayEffect(
			AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1 );

		buttonOn(mySkiFlyingButton);
		SetCup(SkiCup.SkiCupType.SKI_FLYING_CUP, aForceUpdateFlag);
	}

	public void onSetCupTeamTour(bool aForceUpdateFlag = false)
	{
		if (SkiCareer.getSeason().GetCup(SkiCup.SkiCupType.TEAM_TOUR_CUP).isLocked())
		{
			return;
		}
		
		AudioManager.Instance().PlayEffect(
			AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1 );

		buttonOn(myTeamTourButton);
		SetCup(SkiCup.SkiCupType.TEAM_TOUR_CUP, aForceUpdateFlag);
	}
	
	/// <summary>
	/// Chooses the cup to show. It defaults to Continental, switches to the running cup if
	/// GameHandler has one, and uses the screen's saved cup whenever UIFEManager exists, which
	/// takes precedence. Handlers are called with a forced rebuild, and a cup type outside the five
	/// cases does nothing.
	/// </summary>
	void OnEnable()
	{
		SkiCup.SkiCupType actualCup = SkiCup.SkiCupType.CONTINENTAL_CUP;
		SkiCup theSkiCup = GameHandler.Instance().GetSkiCup();
		if(theSkiCup != null)
		{
			actualCup = theSkiCup.getCupType();
		}
		if(UIFEManager.hasInstance())
		{
			actualCup = CupLevelSelect.mySavedScreenCup;
		}
		
		switch(actualCup)
		{
		case SkiCup.SkiCupType.CONTINENTAL_CUP:
			onSetCupContinental(true);
			break;
		case SkiCup.SkiCupType.WORLD_CUP:
			onSetCupWorldCup(true);
			break;
		case SkiCup.SkiCupType.TOURNAMENT_CUP:
			onSetCup4Hills(true);
			break;
		case SkiCup.SkiCupType.SKI_FLYING_CUP:
			onSetCupSkyFlying(true);
			break;
		case SkiCup.SkiCupType.TEAM_TOUR_CUP:
			onSetCupTeamTour(true);
			break;
		}
	}

	private void CreateCompetitorList()
	{
		int count = SkiCareer.getSkiCup(myCup).GetCompetitorCount();
		for(int i=0; i<count; i++)
		{
			myCompetitorList.Add(SkiCareer.getSkiCup(myCup).GetCompetitor(i));
		}
	}

	private void CreateEntriesFromCompetitors(bool aHasStartedFlag)
	{
		for(int i=0; i<myCompetitorList.Count; i++)
		{
			StandingsEntryComponent newEntry = Instantiate(myStandingsComponentPrefab, myContent.transform);
			newEntry.InitCompetitor(i, myCompetitorList[i], aHasStartedFlag);
			myListObjects.Add(newEntry);
		}
	}

	/// <summary>
	/// Scrolls so the player sits about seven rows below the top. For position 20 of 50: 20-1-7 =
	/// 12, norm = 12/(49-14) ≈ 0.343, and the vertical position is about 0.657. Positions 1 to 8
	/// clamp to 0 and stay at the top.
	/// </summary>
	private void SetScrollToPlayer(int aPlayerPosition, int aCompetitorCount)
	{
		aPlayerPosition--;
		aPlayerPosition -= 7;
		if(aPlayerPosition < 0)
		{
			aPlayerPosition = 0;
		}
		float norm = 1.0f / ((aCompetitorCount-1) -7 -7) * aPlayerPosition;
		gameObject.GetComponent<ScrollRect>().normalizedPosition = new Vector2(0.0f, 1.0f-norm);
	}
}
