/*
 * Shows the unlock notice for the cup last passed to SetCupUnlocked, picking its localized message
 * and trophy sprite each time the screen is enabled; OK closes the overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class CupUnlocked : MonoBehaviour
{
    public Text myCupUnlockedText;

    public Sprite myTrophyImageContinentalCup;
    public Sprite myTrophyImageWorldCup;
    public Sprite myTrophyImageSkiFlyingCup;
    public Sprite myTrophyImageTeaamTourCup;
    public Sprite myTrophyImageTournamentCup;

    public Image myTrophyImage;

    /// <summary>
    /// Static so it can be set before the object is enabled; starts as SKI_CUP_INVALID.
    /// </summary>
    static SkiCup.SkiCupType myCup = SkiCup.SkiCupType.SKI_CUP_INVALID;

    public static void SetCupUnlocked(SkiCup.SkiCupType aCup)
    {
        myCup = aCup;
    }

    private void OnEnable()
    {
        Init();
    }

    /// <summary>
    /// Public as well as run from OnEnable, so the text can be set again while the screen is
    /// already showing.
    /// </summary>
    public void Init()
    {
        // Only four cup types have a case; any other value, including the invalid default and the
        // continental cup, leaves the text and trophy unchanged.
        switch (myCup)
        {
            // DON'T ADD A NOTIFICATION FOR THE FIRST CUP BECAUSE IT'S ALREADY UNLOCKED
            case SkiCup.SkiCupType.WORLD_CUP:
                myCupUnlockedText.text = LocalizedTextManager.Instance().GetString("TEXT_WORLD_UNLOCKED");
                myTrophyImage.sprite = myTrophyImageWorldCup;
                break;
            case SkiCup.SkiCupType.TOURNAMENT_CUP:
                myCupUnlockedText.text = LocalizedTextManager.Instance().GetString("TEXT_TOURNAMENT_UNLOCKED");
                myTrophyImage.sprite = myTrophyImageTournamentCup;
                break;
            case SkiCup.SkiCupType.TEAM_TOUR_CUP:
                myCupUnlockedText.text = LocalizedTextManager.Instance().GetString("TEXT_TEAM_UNLOCKED");
                myTrophyImage.sprite = myTrophyImageTeaamTourCup;
                break;
            case SkiCup.SkiCupType.SKI_FLYING_CUP:
                myCupUnlockedText.text = LocalizedTextManager.Instance().GetString("TEXT_SKI_FLYING_UNLOCKED");
                myTrophyImage.sprite = myTrophyImageSkiFlyingCup;
                break;
        }
    }

    public void onOkPressed()
    {
        UIFEManager.Instance().CloseOverlayScreen();
    }

}
