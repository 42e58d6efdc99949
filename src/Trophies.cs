/*
 * Each time the panel is enabled, swaps each of the five cup trophy images to its unlocked sprite
 * when the save data records a trophy for that cup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Trophies : MonoBehaviour
{
	public Image myTrophyContinentalCup;
	public Image myTrophyWorldCup;
	public Image myTrophyFourHillsCup;
	public Image myTrophySkiFlyingCup;
	public Image myTrophyTeamTourCup;

	public Sprite myTrophyContinentalCupUnlocked;
	public Sprite myTrophyWorldCupUnlocked;
	public Sprite myTrophyFourHillsCupUnlocked;
	public Sprite myTrophySkiFlyingCupUnlocked;
	public Sprite myTrophyTeamTourCupUnlocked;

	/* Unity functions */

	void OnEnable()
	{
		// There is no else branch: a cup without a trophy keeps whatever sprite its Image already
		// has, and an unlocked sprite is never reverted while this object lives.
		if(SaveData.Instance().HasTrophyForCup(SkiCup.SkiCupType.CONTINENTAL_CUP))
		{
			myTrophyContinentalCup.sprite = myTrophyContinentalCupUnlocked;
		}

		if(SaveData.Instance().HasTrophyForCup(SkiCup.SkiCupType.WORLD_CUP))
		{
			myTrophyWorldCup.sprite = myTrophyWorldCupUnlocked;
		}

		if(SaveData.Instance().HasTrophyForCup(SkiCup.SkiCupType.TOURNAMENT_CUP))
		{
			myTrophyFourHillsCup.sprite = myTrophyFourHillsCupUnlocked;
		}

		if(SaveData.Instance().HasTrophyForCup(SkiCup.SkiCupType.SKI_FLYING_CUP))
		{
			myTrophySkiFlyingCup.sprite = myTrophySkiFlyingCupUnlocked;
		}

		if(SaveData.Instance().HasTrophyForCup(SkiCup.SkiCupType.TEAM_TOUR_CUP))
		{
			myTrophyTeamTourCup.sprite = myTrophyTeamTourCupUnlocked;
		}
	}
}
