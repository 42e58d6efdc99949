/*
 * Fills one row of the results table. A competitor whose AI index is -1 is the player and gets the
 * player colours. AI rows use one shared text colour and alternate background colours by row. The
 * row then shows the place, name, flag, level, both jump scores and their total to one decimal.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultsEntryComponent : MonoBehaviour
{

    public Text myPlace;
    public Text myName;
    public Image myFlag;
    public Text myLevelText;
    public Text myPoints1;
    public Text myPoints2;
    public Text myPointsTotal;

    public Color myOddColor;
    public Color myEvenColor;
    public Color myPlayerColor;
    public Color myAItextColor;
    public Color myPlayerTextColor;

    public void InitCompetitor(int aDisplayIndex, Competitor aCompetitor, float aScore1, float aScore2)
    {
        // Only the background and the place, name and points texts are recoloured; the level text
        // and flag keep their prefab colours.
        if (aCompetitor.GetAIPlayerIndex() == -1)
        {
            //Player
            GetComponent<Image>().color = myPlayerColor;
            myPlace.color = myPlayerTextColor;
            myName.color = myPlayerTextColor;
            myPoints1.color = myPlayerTextColor;
            myPoints2.color = myPlayerTextColor;
            myPointsTotal.color = myPlayerTextColor;
        }
        else
        {
            // The place shown is index + 1, so an even index is an odd place and takes myOddColor.
            bool isEven = (aDisplayIndex & 1) == 0;
            Color bgcolor = isEven ? myOddColor : myEvenColor;
            GetComponent<Image>().color = bgcolor;

            myPlace.color = myAItextColor;
            myName.color = myAItextColor;
            myPoints1.color = myAItextColor;
            myPoints2.color = myAItextColor;
            myPointsTotal.color = myAItextColor;
        }



        // The zero-based index is shown as a 1-based place.
        myPlace.text = (aDisplayIndex + 1).ToString();
        myName.text = aCompetitor.GetName();
        myFlag.sprite = aCompetitor.GetNationalityFlag();
        myLevelText.text = aCompetitor.GetLevel().ToString();
        myPoints1.text = aScore1.ToString("F1");
        myPoints2.text = aScore2.ToString("F1");
        // The total is summed here, so 120.4 and 118.3 show as "238.7".
        myPointsTotal.text = (aScore1 + aScore2).ToString("F1");
    }
}
