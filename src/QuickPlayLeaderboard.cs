/*
 * On each enable, fills in the personal best for the current track, the profile name and the
 * helmet head sprite. The distance has one decimal and an "m" suffix, so 98.26 shows as "98.3m".
 */
using UnityEngine;
using UnityEngine.UI;

public class QuickPlayLeaderboard : MonoBehaviour {

    public Text myLeaderboardDistance;
    public Text myLeaderboardName;
    public Image myLeaderboardPlayerImage;

    void OnEnable()
    {
        myLeaderboardDistance.text = TrackSaveData.GetPersonalBest(TrackData.Instance().GetCurrentTrackIndex()).ToString("F1") + "m";
        myLeaderboardName.text = SaveData.Instance().getProfileUsername();
        myLeaderboardPlayerImage.sprite = ItemsData.Instance().GetHeadImageForIndex(SaveData.Instance().getHelmetIndex());
    }
}
