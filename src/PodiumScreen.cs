/*
 * Shows the end-of-cup podium in two steps. Start fills the top standings and the title from the
 * current cup. The first Continue press replaces the standings with a stats box showing the
 * player's place, the points behind first place and the reward. Any later press hands control to
 * GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PodiumScreen : MonoBehaviour {

    public Text myCupTitleText;

    public TopStandings myTopStandings;

    public GameObject myStatsBox;

    public Text myPlaceStat;

    public Text myPointsToFirstStat;

    public Text myRewardStat;

    /// <summary>
    /// Counts Continue presses: 0 reveals the stats, and any other value moves on.
    /// </summary>
    private int myContinuePress;

	// Use this for initialization
	void Start () {
        myContinuePress = 0;
        myTopStandings.Refresh(GameHandler.Instance().GetSkiCup());
        myCupTitleText.text = GameHandler.Instance().getGameModeTitleText();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void onContinuePressed()
    {
        // The click sound plays on both steps.
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        if (myContinuePress == 0)
        {
            myContinuePress++;
            myPlaceStat.text = GameHandler.Instance().GetSkiCup().GetPlayerPosition().ToString();
            int first = GameHandler.Instance().GetSkiCup().Get1StPlacePoints();
            int playerPoints = GameHandler.Instance().GetSkiCup().GetPlayerPoints();
            // For example, 120 points for first and 95 for the player give 25; when the player
            // leads, this is 0.
            int delta = first - playerPoints;
            myPointsToFirstStat.text = delta.ToString();
            myRewardStat.text = GameHandler.Instance().GetSkiCup().getSPReward().ToString() + "★";
            myStatsBox.SetActive(true);
            myTopStandings.gameObject.SetActive(false);
        }
        else
        {
            GameManager.Instance().OnPodiumClickedContinue();
        }
    }
}
