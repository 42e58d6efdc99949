/*
 * Fills the statistics panel each time it is enabled, reading season results and lifetime totals
 * from the career and save data and writing them into the assigned text labels. Values are read
 * once per enable, so the panel does not change while it stays open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class StatsTab : MonoBehaviour
{

    public Text myCareerCompletionText;
    public Text myGoldMedalsText;
    public Text mySilverMedalsText;
    public Text myBronzeMedalsText;
    public Text myTotalFlightDistText;
    public Text myHoursPlayedText;
    public Text myTotalDollarsText;
    public Text myTotalStarsText;
    public Text myTotalJumpsText;
    public Text myJumpsWithFlowText;
    public Text myTelemarkLandingsText;
    public Text myFallsText;
    public Text myHillRecordsText;
    public Text myPerfectScoresText;
    public Text myLongestJumpText;
    public Text myHighestSpeedText;

    /// <summary>
    /// Runs on every enable, so reopening the tab picks up any totals changed since it was last
    /// shown.
    /// </summary>
    void OnEnable()
    {
        myCareerCompletionText.text = SkiCareer.getSeason().GetSeasonCompletePercent().ToString() + "%";
        // Medal counts are the current season's finishing places, with places 1, 2 and 3 counted
        // as gold, silver and bronze.
        myGoldMedalsText.text = SkiCareer.getSeason().GetNumPlaces(1).ToString();
        mySilverMedalsText.text = SkiCareer.getSeason().GetNumPlaces(2).ToString();
        myBronzeMedalsText.text = SkiCareer.getSeason().GetNumPlaces(3).ToString();
        myTotalFlightDistText.text = SaveData.Instance().StatsGetTotalFlightDistance().ToString("F1");
        // Shown as hours and zero-padded minutes, so 3 hours and 5 minutes reads 3:05.
        myHoursPlayedText.text = SaveData.Instance().StatsGetHoursPlayed().ToString() + ":" + SaveData.Instance().StatsGetMinutesPlayed().ToString("00");
        myTotalDollarsText.text = SaveData.Instance().StatsGetTotalCash().ToString();
        myTotalStarsText.text = SaveData.Instance().StatsGetTotalSP().ToString();
        myTotalJumpsText.text = SaveData.Instance().StatsGetTotalJumps().ToString();
        myJumpsWithFlowText.text = SaveData.Instance().StatsGetTotalJumpsWithFlow().ToString();
        myTelemarkLandingsText.text = SaveData.Instance().StatsGetTotalTelemarkLandings().ToString();
        myFallsText.text = SaveData.Instance().StatsGetTotalFalls().ToString();
        myHillRecordsText.text = SaveData.Instance().StatsGetTotalHillRecords().ToString();
        myPerfectScoresText.text = SaveData.Instance().StatsGetTotalPerfectScores().ToString();
        myLongestJumpText.text = SaveData.Instance().StatsGetLongestJump().ToString("F1");
        myHighestSpeedText.text = SaveData.Instance().StatsGetHighestSpeed().ToString("F1");
    }
}
