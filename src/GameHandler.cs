/*
 * Runs the ski-jump game's session state as a single shared instance: which mode is active, the
 * current cup and event, and the scoring for each jump. After each player jump,
 * CalculateJumpResults stores the player's score, makes up random scores for every AI competitor,
 * and re-sorts the standings. After the second jump of a cup event it also awards cup points, cash
 * and skill points, and unlocks the next event. In quick-jump mode there is no event, so only cash
 * is paid. The CupResults accessors read the sorted standings and are only meaningful after
 * CalculateJumpResults has run.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;

using UnityEngine;
using UnityEngine.UI;

public class GameHandler : MonoBehaviour {
	// -----------------------------------------------------------------
	public enum GameMode {
		QUICK_JUMP = 0,
		CUP = 1,
		MULTIPLAYER = 2,
		GAME_MODE_INVALID = 3
	};

	private SkiCup		 	mySkiCup;
	/// <summary>
	/// A null event is how CalculateJumpResults recognises quick-jump play.
	/// </summary>
	private SkiEvent 		mySkiEvent = null;
	private int				myQuickPlayTrackIndex;
	private int				myQuickPlayLevelIndex;

	private static GameHandler 	s_instance	= null;
	
	/// <summary>
	/// Standings in cup competitor order. Index 0 is always the player, and index i holds
	/// competitor i of mySkiCup.
	/// </summary>
	private List<CupEventPoints> myEventJumpPoints		= new List<CupEventPoints>();
	/// <summary>
	/// A copy of myEventJumpPoints sorted from highest to lowest, rebuilt after every jump. Place
	/// queries index into this list.
	/// </summary>
	private List<CupEventPoints> mySortedEventJumpPoints = new List<CupEventPoints>();

	private GameMode    	myGameMode = GameMode.GAME_MODE_INVALID;

	/// <summary>
	/// Cup points by finishing place. Index 0 is first place, and only the first 30 places score.
	/// </summary>
	private static readonly int[] myCupPointsPerPlace = { 100, 80, 60, 50, 45, 40, 36, 32, 29, 26, 24, 22, 20, 18, 16, 15, 14, 13, 12, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1 };


	public List<CupEventPoints> GetSortedResultList()
	{
		return mySortedEventJumpPoints;
	}

	public void StartTutorial()
	{
		// Clearing the cup and event here, together with the tutorial flag, makes
		// CalculateJumpResults return before it scores anything.
		SetSkiCup(null);
		SetSkiEvent(null);
		SetGameMode(GameMode.GAME_MODE_INVALID);
		TrackData.Instance().SetTutorial(true);
		TrackData.Instance().SetTrack(0);
		UIFEManager.Instance().FadeAndLoadScene((int)Globals.Scene.GAME);
	}

	public void SetGameMode(GameMode aMode)
	{
		myGameMode = aMode;
	}

	public GameMode GetGameMode()
	{
		return myGameMode;
	}

	public string getGameModeTitleText()
	{
		if(GetGameMode() == GameMode.QUICK_JUMP)
		{
			return LocalizedTextManager.Instance().GetString("TEXT_MENU_QJ");
		}
		else if(GetGameMode() == GameMode.CUP)
		{
			return GetCupString(mySkiCup.getCupType());
		}
		else
		{
			return "UNDEFINED";
		}
	}
	public string GetCupString(SkiCup.SkiCupType aCupType)
	{
		switch(aCupType)
		{
		case SkiCup.SkiCupType.CONTINENTAL_CUP:
			return LocalizedTextManager.Instance().GetString("TEXT_MENU_CONTINENTAL_CUP");
		case SkiCup.SkiCupType.TOURNAMENT_CUP:
			return LocalizedTextManager.Instance().GetString("TEXT_MENU_TOURNAMENT");
		case SkiCup.SkiCupType.WORLD_CUP:
			return LocalizedTextManager.Instance().GetString("TEXT_MENU_WORLD_CUP");
		case SkiCup.SkiCupType.SKI_FLYING_CUP:
			return LocalizedTextManager.Instance().GetString("TEXT_MENU_SKI_FLYING");
		case SkiCup.SkiCupType.TEAM_TOUR_CUP:
			return LocalizedTextManager.Instance().GetString("TEXT_MENU_TEAM_TOUR");
		}
		return "UNDEFINED";
	}

	void Awake()
	{
		// Only the first GameHandler to wake becomes the instance, and later ones leave it
		// unchanged.
		if (s_instance)
			return;

		s_instance = this;
	}
	
	public static GameHandler Instance()
	{
		return s_instance;
	}

	public void SetSkiEvent(SkiEvent anEvent)
	{
		mySkiEvent = anEvent;
	}

	public void SetSkiCup(SkiCup aCup)
	{
		mySkiCup = aCup;
	}

	public void SetQuickPlayLevelIndex(int aIndex)
	{
		myQuickPlayTrackIndex = aIndex;
	}

	public int GetQuickPlayLevelIndex()
	{
		return myQuickPlayTrackIndex;
	}

	public SkiCup GetSkiCup()
	{
		return mySkiCup;
	}

	// Random result generator for CUP event
	public void CalculateJumpResults(JumpResult jumpResults, int aJumpNumber)
	{
		// Tutorial jumps are never scored or paid.
		if(TrackData.Instance().isTutorial())
		{
			return;
		}
		// Check if we are in a quick jump mode
		if(mySkiEvent == null)
		{
			// Quick jump pays cash once per round, after the second jump.
			if(!TrackData.Instance().isTutorial() && aJumpNumber == 2)
			{
				AwardQuickJumpCash();
			}
			return;
		}
		
		float trackKDist = TrackData.Instance().GetCurrentTrackRealReferenceKDist();
		
		// First clear up if this is the first jump
		if(aJumpNumber == 1)
		{
			// Clear previous list
			if(myEventJumpPoints.Count > 0)
			{
				myEventJumpPoints.Clear();
			}
			
			// Jump 1 rebuilds the standings from the cup's competitors with zero points, so a new
			// event starts clean.
			if(mySkiCup != null)
			{
				// Prepare base list
				int competitorCount = mySkiCup.GetCompetitorCount();
				for(int i = 0; i < competitorCount; ++i)
				{
					CupEventPoints eventPoints = new CupEventPoints(mySkiCup.GetCompetitor(i), 0.0f, 0.0f);
					myEventJumpPoints.Add(eventPoints);
				}
			}
		}
		
		// The first competitor is the player
		if(aJumpNumber == 1)
		{
			// Only the player's score for the current jump is taken from the passed result.
			myEventJumpPoints[0].myJump1Points = jumpResults.myJumpScore1;
		}
		else
		{
			myEventJumpPoints[0].myJump2Points = jumpResults.myJumpScore2;
		}

		for(int i = 1; i < myEventJumpPoints.Count; ++i)
		{
		float level = myEventJumpPoints[i].myCompetitor.GetLevel();
		// Competitor level is scaled by 60, so level 30 gives 0.5 and level 60 gives 1.0.
		float level_frac = level / 60.0f;

		float kPointDistLowBound = 0.75f;
		float kPointDistUpperBound = 0.81f;



		bool isPlayerClose = false;
		bool isPlayerDefendingCurrentWorldCup = false;
		int playerPoints = mySkiCup.GetCompetitor(0).GetPoints();
		// Once the player has 200 cup points, an AI within 75 points jumps harder (its lower bound
		// rises to 0.79). An AI more than 300 points ahead jumps weaker (0.70 to 0.78).
		if(playerPoints >= 200)
		{
			int aiPoints = mySkiCup.GetCompetitor(i).GetPoints();
			if(Mathf.Abs(playerPoints - aiPoints) <= 75)
			{
				kPointDistLowBound = 0.79f;
				isPlayerClose = true;
			}
			else if(aiPoints > playerPoints && (aiPoints - playerPoints)> 300)
			{
				isPlayerDefendingCurrentWorldCup = true;
				kPointDistLowBound = 0.70f;
				kPointDistUpperBound = 0.78f;
			}
		}


		// Example: level 30 with the default bounds gives lb = 0.75 + 0.23 = 0.98 and ub = 1.04.
		// On a track where trackKDist is 120, the AI distance falls between 117.6 and 124.8.
		float lb = kPointDistLowBound + level_frac * 0.46f;
		float ub = kPointDistUpperBound + level_frac * 0.46f;


		float result = UnityEngine.Random.Range(trackKDist * lb,trackKDist * ub);

		JumpResult aiResult = new JumpResult();
		// Each part roll starts at 0.84 + 0.35 * level_frac, loses up to 0.05, is capped at 1.0,
		// then loses up to another 0.07. At level 30 this gives about 0.895 to 1.0.
		float part1Roll = Mathf.Min(0.84f + 0.35f * level_frac - UnityEngine.Random.Range(0.00f, 0.05f), 1.0f) - UnityEngine.Random.Range(0.0f, 0.07f);
		float part2Roll = Mathf.Min(0.84f + 0.35f * level_frac - UnityEngine.Random.Range(0.00f, 0.05f), 1.0f) - UnityEngine.Random.Range(0.0f, 0.07f);
		float part3Roll = Mathf.Min(0.84f + 0.35f * level_frac - UnityEngine.Random.Range(0.00f, 0.05f), 1.0f) - UnityEngine.Random.Range(0.0f, 0.07f);


		// The roll succeeds about 4% of the time, and never for an AI flagged as close to the
		// player unless it is also flagged as far ahead.
		bool isBackJump = (!isPlayerClose || isPlayerDefendingCurrentWorldCup) && (UnityEngine.Random.Range(0,100.0f) > 96);
		aiResult.SetResult(aJumpNumber, result, trackKDist, part1Roll, part2Roll, part3Roll, 1.0f, isBackJump);

		if(aJumpNumber == 1)
		{
			myEventJumpPoints[i].myJump1Points = aiResult.GetJumpScore(aJumpNumber);
		}
		else 
		{
			myEventJumpPoints[i].myJump2Points = aiResult.GetJumpScore(aJumpNumber);
		}

		}

		// Re-sorting after every jump keeps the place queries current for both the halfway and the
		// final results.
		UpdateSortedList();

		if(aJumpNumber == 2)
		{

			int resultPosition = CupResultsGetPlayerPosition();
			// A best position of 0 means the event has not been finished yet.
			if(mySkiEvent.myBestPosition == 0 || resultPosition < mySkiEvent.myBestPosition)
			{
				mySkiEvent.myBestPosition = resultPosition;
			}

			float totalScore = CupResultsGetPlayerTotalPoints();
			if(totalScore > mySkiEvent.myPoints)
			{
				mySkiEvent.myPoints = totalScore;
			}

			// award points to each users (some have points already)
			for(int i = 0; i < myCupPointsPerPlace.Length; ++i)
			{
				// Place i in the final sorted standings gets myCupPointsPerPlace[i], so first gets
				// 100 and second gets 80.
				int points = myCupPointsPerPlace[i];
				mySortedEventJumpPoints[i].myCompetitor.AddPoints(points);
			}

			float cashForLevel = SkiCareer.getCashForLevel((int)SkiCareer.getLevel());
			// Cash is the career level's base amount scaled by the place multiplier, which uses
			// the finishing position and the field size.
			int cash = (int)(cashForLevel * SkiCareer.getPlaceMultiplier(resultPosition, CupResultsGetNumCompetitors()));

			// The event doubler is used up on each paid event. With bought double coins on top,
			// the payout is four times the base.
			if(SaveData.Instance().hasEventCoinDoubler())
			{
				SaveData.Instance().DecreaseEventCoinDoubler();
				cash *= 2;
			}
			if (SaveData.Instance().hasBoughtDoubleCoins())
			{
				cash *= 2;
			}

			SaveData.Instance().addCash( cash );
			// Only a top-three finish earns a skill point.
			if(resultPosition <= 3)
			{
				SaveData.Instance().addSP(1);
			}

			// Finishing an event unlocks the next event in the cup, and career progress is saved
			// in either case.
			if(mySkiCup.hasNextEvent(mySkiEvent))
			{
				mySkiCup.UnlockNextEvent(mySkiEvent);
			}
			else
			{
				Debug.Log("Cup Complete");
			}
			SkiCareer.Save();
		}
	}

	public int CupResultsGetNumCompetitors()
	{
		return myEventJumpPoints.Count;
	}

	public int CupResultsGetPlayerPosition()
	{
		// Positions are 1-based, so sorted index 0 is position 1.
		int playerIndex = FindPlayerIndexInSortedList();
		return playerIndex + 1;
	}

	/// <summary>
	/// Ranks the player by second-jump points alone, ignoring the first jump, on a separate list so
	/// the main standings stay as they are.
	/// </summary>
	public int CupResultsGetPlayerPositionFor2ndJump()
	{
		List<CupEventPoints> sortedList = new List<CupEventPoints>();
		for(int i = 0; i < myEventJumpPoints.Count; ++i)
		{
			CupEventPoints eventPoints = new CupEventPoints(myEventJumpPoints[i].myCompetitor, 0.0f, myEventJumpPoints[i].myJump2Points);
			sortedList.Add(eventPoints);
		}
		
		// sort from highest to lowest
		// http://msdn.microsoft.com/en-us/library/344s4o3e.aspx
		sortedList.Sort(CupEventPoints.SortByHighest);

		// find player
		int playerIndex = 0;
		// The player is the entry whose AI index is -1.
		while(playerIndex < sortedList.Count && sortedList[playerIndex].myCompetitor.GetAIPlayerIndex() != -1)
		{
			++playerIndex;
		}
		return playerIndex + 1;
	}

	public float 	CupResultsGetPlayerTotalPoints()
	{
		int playerIndex = FindPlayerIndexInSortedList();
		return mySortedEventJumpPoints[playerIndex].myJump1Points + mySortedEventJumpPoints[playerIndex].myJump2Points;
	}

	public string 	CupResultsGetNameForPlace(int aPlaceIndex)
	{
		return mySortedEventJumpPoints[aPlaceIndex].myCompetitor.GetName();
	}

	public Sprite	CupResultsNationFlagForPlace(int aPlaceIndex)
	{
		return mySortedEventJumpPoints[aPlaceIndex].myCompetitor.GetNationalityFlag();
	}

	public Competitor	CupResultsCompetitorForPlace(int aPlaceIndex)
	{
		return mySortedEventJumpPoints[aPlaceIndex].myCompetitor;
	}

	public int		CupResultsLevelForPlace(int aPlaceIndex)
	{
		return mySortedEventJumpPoints[aPlaceIndex].myCompetitor.GetLevel();
	}

	public float 	CupResultsPointsForPlace(int aPlaceIndex)
	{
		return mySortedEventJumpPoints[aPlaceIndex].myJump1Points + mySortedEventJumpPoints[aPlaceIndex].myJump2Points;
	}

	private int FindPlayerIndexInSortedList()
	{
		int i = 0;
		// Returns the index of the first entry with AI index -1. If there is none, it returns the
		// list count.
		while(i < myEventJumpPoints.Count && mySortedEventJumpPoints[i].myCompetitor.GetAIPlayerIndex() != -1)
		{
			++i;
		}
		return i;
	}

	private void UpdateSortedList()
	{
		// The sorted list gets new entries built from the unsorted ones rather than references to
		// them.
		mySortedEventJumpPoints.Clear();
		for(int i = 0; i < myEventJumpPoints.Count; ++i)
		{
			CupEventPoints eventPoints = new CupEventPoints(myEventJumpPoints[i].myCompetitor, myEventJumpPoints[i].myJump1Points, myEventJumpPoints[i].myJump2Points);
			mySortedEventJumpPoints.Add(eventPoints);
		}
		
		// sort from highest to lowest
		// http://msdn.microsoft.com/en-us/library/344s4o3e.aspx
		mySortedEventJumpPoints.Sort(CupEventPoints.SortByHighest);
	}

	public void AwardQuickJumpCash()
	{
		// Quick-jump pay is 20% of the level's cash before any doublers are applied.
		float cashForLevel = 0.2f * SkiCareer.getCashForLevel((int)SkiCareer.getLevel());

		if(SaveData.Instance().hasEventCoinDoubler())
		{
			cashForLevel *= 2;
			SaveData.Instance().DecreaseEventCoinDoubler();
		}
		if (SaveData.Instance().hasBoughtDoubleCoins())
		{
			cashForLevel*= 2;
		}
		SaveData.Instance().addCash( (int)cashForLevel );
	}
}
