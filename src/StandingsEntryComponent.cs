/*
 * Fills one standings row from a competitor. The human player (AI index -1) gets its own
 * highlight, AI rows alternate background colour by display index, and place and points show
 * dashes until the cup has started.
 */
using UnityEngine;
using UnityEngine.UI;

public class StandingsEntryComponent : MonoBehaviour
{
	public Text myPlace = null;
	public Text myName = null;
	public Image myFlag = null;
	public Text myLevelText = null;
	public Text myPoints = null;

	public Color myOddColor;
	public Color myEvenColor;
	public Color myPlayerColor;
	public Color myAItextColor;
	public Color myPlayerTextColor;

	public void InitCompetitor(int aDisplayIndex, Competitor aCompetitor, bool aHasStartedFlag)
	{
		if(aCompetitor.GetAIPlayerIndex() == -1)
		{
			GetComponent<Image>().color = myPlayerColor;
			myPlace.color = myPlayerTextColor;
			myName.color = myPlayerTextColor;
			myPoints.color = myPlayerTextColor;
		}
		else
		{
			// Display index 0 is even and takes myOddColor, so shown places 1, 3, 5 use myOddColor
			// and places 2, 4 use myEvenColor.
			bool isEven = (aDisplayIndex & 1) == 0;
			Color theColor = (isEven ? myOddColor : myEvenColor);
			GetComponent<Image>().color = theColor;
			myPlace.color = myAItextColor;
			myName.color = myAItextColor;
			myPoints.color = myAItextColor;
		}

		if(!aHasStartedFlag)
		{
			myPlace.text = "--";
			myPoints.text = "---";
		}
		else
		{
			myPlace.text = (aDisplayIndex + 1).ToString();
			myPoints.text = aCompetitor.GetPoints().ToString();
		}
		myName.text = aCompetitor.GetName();
		myFlag.sprite = aCompetitor.GetNationalityFlag();
		myLevelText.text = aCompetitor.GetLevel().ToString();
	}
}
