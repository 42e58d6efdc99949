/*
 * Shows the cup-finished screen for the cup last passed to SetCupFinished: on every enable it
 * picks the localized message and trophy sprite for that cup, sends an analytics event with the
 * player's name, SP, cash and level, then awards SP. The award is the cup's SP reward scaled by a
 * multiplier for the player's final position, truncated to an integer, added to the save data and
 * shown as "+N". Because Init runs on each enable, the reward is added again every time the screen
 * is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using System.Collections.Generic;
using UnityEngine.Analytics;

public class CupFinished : MonoBehaviour
{
    public Text myCupFinishedText;
    public Text mySPText;

    public Sprite myTrophyImageContinentalCup;
    public Sprite myTrophyImageWorldCup;
    public Sprite myTrophyImageSkiFlyingCup;
    public Sprite myTrophyImageTeaamTourCup;
    public Sprite myTrophyImageTournamentCup;

    public Image myTrophyImage;

    /// <summary>
    /// Static so it can be set before the screen object is enabled; it stays SKI_CUP_INVALID until
    /// SetCupFinished is called.
    /// </summary>
    static SkiCup.SkiCupType myCup = SkiCup.SkiCupType.SKI_CUP_INVALID;

    public static void SetCupFinished(SkiCup.SkiCupType aCup)
    {
        myCup = aCup;
    }

    void Init()
    {

        // Read before the switch, so each analytics event reports the totals from before this
        // cup's SP award is added.
        int sp = SaveData.Instance().getSP();
        int cash = SaveData.Instance().getCash();
        int level = (int)SkiCareer.getLevel();
        string name = SaveData.Instance().getProfileUsername();

        // A cup type with no case, such as the invalid default, leaves the text and trophy as they
        // were and sends no event.
        switch (myCup)
        {
            case SkiCup.SkiCupType.CONTINENTAL_CUP:

                myCupFinishedText.text = LocalizedTextManager.Instance().GetString("TEXT_CONTINENTAL_FINISHED");
                myTrophyImage.sprite = myTrophyImageContinentalCup;

                // data is declared here but its scope is the whole switch block, so the later
                // cases assign it without var.
                var data = new Dictionary<string, object>()
                {
                    {"User", name},
                    {"Total SP", sp },
                    {"Total Cash", cash },
                    {"Level", level }
                };
                Analytics.CustomEvent("Continental Cup Finished", data);


                break;
            case SkiCup.SkiCupType.WORLD_CUP:

                myCupFinishedText.text = LocalizedTextManager.Instance().GetString("TEXT_WORLD_FINISHED");
                myTrophyImage.sprite = myTrophyImageWorldCup;

                data = new Dictionary<string, object>()
                {
                    {"User", name},
                    {"Total SP", sp },
                    {"Total Cash", cash },
                    {"Level", level }
                };
                Analytics.CustomEvent("World Cup Finished", data);


                break;
            case SkiCup.SkiCupType.TOURNAMENT_CUP:

                myCupFinishedText.text = LocalizedTextManager.Instance().GetString("TEXT_TOURNAMENT_FINISHED");
                myTrophyImage.sprite = myTrophyImageTournamentCup;

                data = new Dictionary<string, object>()
                {
                    {"User", name},
                    {"Total SP", sp },
                    {"Total Cash", cash },
                    {"Level", level }
                };
                Analytics.CustomEvent("4 Hills Tournament Finished", data);


                break;
            case SkiCup.SkiCupType.TEAM_TOUR_CUP:

                myCupFinishedText.text = LocalizedTextManager.Instance().GetString("TEXT_TEAM_FINISHED");
                myTrophyImage.sprite = myTrophyImageTeaamTourCup;

                data = new Dictionary<string, object>()
                {
                    {"User", name},
                    {"Total SP", sp },
                    {"Total Cash", cash },
                    {"Level", level }
                };
                Analytics.CustomEvent("Team Tour Finished", data);


                break;
            case SkiCup.SkiCupType.SKI_FLYING_CUP:

                myCupFinishedText.text = LocalizedTextManager.Instance().GetString("TEXT_SKI_FLYING_FINISHED");
                myTrophyImage.sprite = myTrophyImageSkiFlyingCup;

                data = new Dictionary<string, object>()
                {
                    {"User", name},
                    {"Total SP", sp },
                    {"Total Cash", cash },
                    {"Level", level }
                };
                Analytics.CustomEvent("Ski Flying Cup Finished", data);


                break;
        }


        //get placement
        float spReward = SkiCareer.getSeason().GetCup(myCup).getSPReward();
        int placement = SkiCareer.getSeason().GetCup(myCup).GetPlayerPosition();

        // getPlaceMultiplier turns the final position into a factor; for example a reward of 75
        // with a factor of 0.5 gives 37.5.
        spReward *= SkiCareer.getPlaceMultiplier(placement, 50);

        // The cast truncates toward zero, so 37.5 becomes 37 SP.
        int completeSPReward = (int)spReward;

        SaveData.Instance().addSP(completeSPReward);
        mySPText.text = "+" + completeSPReward.ToString();
    }

    private void OnEnable()
    {
        Init();
    }

}
