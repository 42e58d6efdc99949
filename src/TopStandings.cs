/*
 * Shows the player's profile, cup position and points together with the top three competitors of a
 * cup. OnEnable and Update keep the player's name, flag and head image current, the head being
 * redrawn whenever the saved helmet changes; Refresh must be called with a cup to fill the
 * standings. Refresh copies the cup's competitors into a list, sorts it with the competitor points
 * comparer and fills the three podium rows from the first three entries.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TopStandings : MonoBehaviour
{

    public Text myProfileNameText;
    public Text myCupPositionText;
    public Text myPointsText;
    public Image myProfilePicture;
    public Image myProfileNationFlag;
    
    public Image my1stPlacePicture; // orange
    public Image my2ndPlacePicture; // white
    public Image my3rdPlacePicture; // brown
    public Text my1stNameText;
    public Text my2ndNameText;
    public Text my3rdNameText;
    public Text my1stPlaceText;
    public Text my2ndPlaceText;
    public Text my3rdPlaceText;
    public Text my1stPlaceLevelText;
    public Text my2ndPlaceLevelText;
    public Text my3rdPlaceLevelText;
    public Text my1stPlacePointsText;
    public Text my2ndPlacePointsText;
    public Text my3rdPlacePointsText;
    public Image my1stPlaceNationFlag;
    public Image my2ndPlaceNationFlag;
    public Image my3rdPlaceNationFlag;


    public Image myPlayerHead;
    /// <summary>
    /// Helmet index the head image was last drawn for; Update compares it with the saved index to
    /// redraw only on change.
    /// </summary>
    private int myHeadImageIndex;


    /// <summary>
    /// Reused between calls and cleared at the start of each Refresh, so it holds only the given
    /// cup's competitors.
    /// </summary>
    List<Competitor> myCompetitorList = new List<Competitor>();

    void OnEnable()
    {
        setPlayerHead();
        myProfileNationFlag.sprite = SaveData.Instance().getProfileNationFlag();
        myProfileNameText.text = SaveData.Instance().getProfileUsername();
    }

    void Update()
    {
        if( myHeadImageIndex != SaveData.Instance().getHelmetIndex() )
        {
            setPlayerHead();
        }
    }

    private void setPlayerHead()
    {
        myHeadImageIndex = SaveData.Instance().getHelmetIndex();
        myPlayerHead.sprite = ItemsData.Instance().GetHeadImageForIndex(SaveData.Instance().getHelmetIndex());
    }

    public void Refresh( SkiCup aCup )
    {
        myProfileNationFlag.sprite = SaveData.Instance().getProfileNationFlag();
        myProfileNameText.text = SaveData.Instance().getProfileUsername();

        myCompetitorList.Clear();
        // The podium rows read entries 0 to 2, so the cup needs at least three competitors.
        int cCount = aCup.GetCompetitorCount();
        
        for( int i = 0; i < cCount; i++ )
        {
            myCompetitorList.Add(aCup.GetCompetitor(i));
        }

        myCompetitorList.Sort(Competitor.SortCompetitorsByPoints);

        // If the first competitor after sorting has no points, positions and points show dashes
        // instead of numbers, while names, levels and flags are still filled below.
        if( myCompetitorList[0].GetPoints() != 0 )
        {
            int currentPosition = aCup.GetPlayerPosition();
            // The position number is turned into display text by the cup data, the same way as
            // podium places 1 to 3.
            myCupPositionText.text = CupData.Instance().getPlaceString(currentPosition);
            myPointsText.text = aCup.GetPlayerPoints().ToString();

            my1stPlaceText.text = CupData.Instance().getPlaceString(1);
            my2ndPlaceText.text = CupData.Instance().getPlaceString(2);
            my3rdPlaceText.text = CupData.Instance().getPlaceString(3);

            my1stPlacePointsText.text = LocalizedTextManager.Instance().GetString("TEXT_POINTS") + ": " + myCompetitorList[0].GetPoints().ToString();    
            my2ndPlacePointsText.text = LocalizedTextManager.Instance().GetString("TEXT_POINTS") + ": " + myCompetitorList[1].GetPoints().ToString(); 
            my3rdPlacePointsText.text = LocalizedTextManager.Instance().GetString("TEXT_POINTS") + ": " + myCompetitorList[2].GetPoints().ToString(); 

            // Competitor head images come from the helmet index in each competitor's costume and
            // are set only when points exist.
            my1stPlacePicture.sprite = ItemsData.Instance().GetHeadImageForIndex(myCompetitorList[0].GetCostume().myHelmetIndex); 
            my2ndPlacePicture.sprite = ItemsData.Instance().GetHeadImageForIndex(myCompetitorList[1].GetCostume().myHelmetIndex);    
            my3rdPlacePicture.sprite = ItemsData.Instance().GetHeadImageForIndex(myCompetitorList[2].GetCostume().myHelmetIndex); 
        }
        else
        {
            myCupPositionText.text = "--";
            myPointsText.text = "---";

            my1stPlaceText.text = "--";
            my2ndPlaceText.text = "--";
            my3rdPlaceText.text = "--";

            my1stPlacePointsText.text = "---";    
            my2ndPlacePointsText.text = "---"; 
            my3rdPlacePointsText.text = "---"; 
        }

        my1stNameText.text = myCompetitorList[0].GetName();     
        my2ndNameText.text = myCompetitorList[1].GetName();     
        my3rdNameText.text = myCompetitorList[2].GetName();     

        my1stPlaceLevelText.text = myCompetitorList[0].GetLevel().ToString();     
        my2ndPlaceLevelText.text = myCompetitorList[1].GetLevel().ToString();    
        my3rdPlaceLevelText.text = myCompetitorList[2].GetLevel().ToString();  

        my1stPlaceNationFlag.sprite = myCompetitorList[0].GetNationalityFlag();     
        my2ndPlaceNationFlag.sprite = myCompetitorList[1].GetNationalityFlag();     
        my3rdPlaceNationFlag.sprite = myCompetitorList[2].GetNationalityFlag();   

        myPlayerHead.sprite = ItemsData.Instance().GetHeadImageForIndex(SaveData.Instance().getHelmetIndex());
    }


    public void onStatsButtonPressed()
    {
        // Opens the stats overlay through the front-end UI manager when one exists and through the
        // in-game UI manager otherwise, so the panel works in both.
        if( UIFEManager.hasInstance() )
        {
            UIFEManager.Instance().SetActiveOverlayScreen(UIFEManager.Screen.OVERLAY_STATS);
        }
        else
        {
            UIGameManager.Instance().SetActiveOverlayScreen(UIGameManager.Screen.OVERLAY_STATS);
        }

    }
}
