/*
 * Fills the event results summary once, from Start through Refresh. The player's name, flag, head,
 * place and total points come from SaveData, CupData and GameManager. For the top three places,
 * GameHandler provides the name, flag, level, points and competitor, and each competitor's costume
 * helmet selects its head image.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopResults : MonoBehaviour {

    public Text myProfileNameText;
    public Text myCupPositionText;
    public Text myPointsText;
    public Image myProfilePicture;
    public Image myProfileNationFlag;

    public Image my1stPlacePicture;
    public Image my2ndPlacePicture;
    public Image my3rdPlacePicture;

    public Text my1stNameText;
    public Text my2ndNameText;
    public Text my3rdNameText;

    public Text my1stPlaceText;
    public Text my2ndPlaceText;
    public Text my3rdPlaceText;

    public Text my1stPointsText;
    public Text my2ndPointsText;
    public Text my3rdPointsText;

    public Text my1stPlaceLevelText;
    public Text my2ndPlaceLevelText;
    public Text my3rdPlaceLevelText;

    public Image my1stPlaceNationFlag;
    public Image my2ndPlaceNationFlag;
    public Image my3rdPlaceNationFlag;

    public Image myPlayerHead;

    // Use this for initialization
    void Start ()
    {
        Refresh();
	}

    void Refresh()
    {
        myProfileNationFlag.sprite = SaveData.Instance().getProfileNationFlag();
        myProfileNameText.text = SaveData.Instance().getProfileUsername();

        // The player's place from GameHandler is passed straight to CupData for its display
        // string.
        int position = GameHandler.Instance().CupResultsGetPlayerPosition();
        myCupPositionText.text = CupData.Instance().getPlaceString(position);

        // Points come from GameManager's total score and are shown without fixed decimals.
        myPointsText.text = GameManager.Instance().GetPlayerJumpTotalScore().ToString();

        // GameHandler lookups take zero-based places 0 to 2, while the place labels below pass 1
        // to 3 to CupData for the same rows.
        my1stNameText.text = GameHandler.Instance().CupResultsGetNameForPlace(0);
        my2ndNameText.text = GameHandler.Instance().CupResultsGetNameForPlace(1);
        my3rdNameText.text = GameHandler.Instance().CupResultsGetNameForPlace(2);

        my1stPlaceNationFlag.sprite = GameHandler.Instance().CupResultsNationFlagForPlace(0);
        my2ndPlaceNationFlag.sprite = GameHandler.Instance().CupResultsNationFlagForPlace(1);
        my3rdPlaceNationFlag.sprite = GameHandler.Instance().CupResultsNationFlagForPlace(2);

        my1stPlaceLevelText.text = GameHandler.Instance().CupResultsLevelForPlace(0).ToString();
        my2ndPlaceLevelText.text = GameHandler.Instance().CupResultsLevelForPlace(1).ToString();
        my3rdPlaceLevelText.text = GameHandler.Instance().CupResultsLevelForPlace(2).ToString();

        // The fixed values 1 to 3 label the three podium rows.
        my1stPlaceText.text = CupData.Instance().getPlaceString(1);
        my2ndPlaceText.text = CupData.Instance().getPlaceString(2);
        my3rdPlaceText.text = CupData.Instance().getPlaceString(3);

        // Each line is the localized points label, ": " and the points to one decimal, for example
        // a label followed by ": 245.5".
        my1stPointsText.text = LocalizedTextManager.Instance().GetString("TEXT_POINTS") + ": " + GameHandler.Instance().CupResultsPointsForPlace(0).ToString("F1");
        my2ndPointsText.text = LocalizedTextManager.Instance().GetString("TEXT_POINTS") + ": " + GameHandler.Instance().CupResultsPointsForPlace(1).ToString("F1");
        my3rdPointsText.text = LocalizedTextManager.Instance().GetString("TEXT_POINTS") + ": " + GameHandler.Instance().CupResultsPointsForPlace(2).ToString("F1");

        // AI head images use the same ItemsData lookup as the player, keyed by the competitor's
        // costume helmet index.
        my1stPlacePicture.sprite = ItemsData.Instance().GetHeadImageForIndex(GameHandler.Instance().CupResultsCompetitorForPlace(0).GetCostume().myHelmetIndex);
        my2ndPlacePicture.sprite = ItemsData.Instance().GetHeadImageForIndex(GameHandler.Instance().CupResultsCompetitorForPlace(1).GetCostume().myHelmetIndex);
        my3rdPlacePicture.sprite = ItemsData.Instance().GetHeadImageForIndex(GameHandler.Instance().CupResultsCompetitorForPlace(2).GetCostume().myHelmetIndex);

        myPlayerHead.sprite = ItemsData.Instance().GetHeadImageForIndex(SaveData.Instance().getHelmetIndex());
    }
}
