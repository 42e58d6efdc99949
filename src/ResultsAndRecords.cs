/*
 * Each time the results are shown, takes the longer of the player's two jumps and passes it to
 * TrackData as a possible hill record and personal best. It then fills the distance, points and
 * record texts and saves TrackSaveData. Finally it sends an analytics custom event: a quick-play
 * event when there is no cup, or a cup-event event with the cup type, event count and placings.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

public class ResultsAndRecords : MonoBehaviour {

    public Text myDistancesText;

    public Text myPointsText;

    public Text myHillRecordText;

    public Text myPersonalBestText;

    public Text myTrackName;

	// Runs each time the results are shown, so a retry's round is shown and saved too
	void OnEnable () {
        string trackName = TrackData.Instance().GetTrackName();
        myTrackName.text = trackName;

        float distance1 = GameManager.Instance().GetPlayerJumpDistance1();
        float distance2 = GameManager.Instance().GetPlayerJumpDistance2();
        // For example, jumps of 101.2 and 98.7 give 101.2 as the value checked against the
        // records.
        float highestDistanceReached = Mathf.Max(distance1, distance2);

        // Records are updated before being read back, so the texts already show a record set by
        // this round.
        TrackData.Instance().updateHillRecord(highestDistanceReached);
        TrackData.Instance().updatePersonalBest(highestDistanceReached);

        myPointsText.text = GameManager.Instance().GetPlayerJumpTotalScore().ToString();
        myHillRecordText.text = TrackSaveData.GetHillRecord(TrackData.Instance().GetCurrentTrackIndex()).ToString("F1") + "m";
        myPersonalBestText.text = TrackSaveData.GetPersonalBest(TrackData.Instance().GetCurrentTrackIndex()).ToString("F1") + "m";
        myDistancesText.text = distance1.ToString("F1") + "m" + " / " + distance2.ToString("F1") + "m";
        // Saved after both updates so a new record persists.
        TrackSaveData.Save();

        // Any mode other than casual is reported as "pro".
        string controls = SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_CASUAL ? "casual" : "pro";

        string userName = SaveData.Instance().getProfileUsername();
        // The level is cut to a whole number for the event.
        int level = (int)(SkiCareer.getLevel());

        // No cup means this round was quick play.
        if (GameHandler.Instance().GetSkiCup() == null)
        {
            string eventID = "Quick Play Result";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Track Name", trackName);
            parameters.Add("User", userName);
            parameters.Add("Controls", controls);
            parameters.Add("Jump Distance 1", distance1);
            parameters.Add("Jump Distance 2", distance2);
            // Points are sent as a string, while the distances are sent as numbers.
            parameters.Add("Total Points", GameManager.Instance().GetPlayerJumpTotalScore().ToString());
            parameters.Add("Level", level);
            Analytics.CustomEvent(eventID, parameters);
        }
        else
        {
            string cupType = GameHandler.Instance().GetCupString(GameHandler.Instance().GetSkiCup().getCupType());
            int eventCount = GameHandler.Instance().GetSkiCup().GetNumEventsComplete();
            // This is the player's place in this event; cupPositionString below is the overall cup
            // standing, and both become place strings through CupData.
            int playerPlace = GameHandler.Instance().CupResultsGetPlayerPosition();
            string placeString = CupData.Instance().getPlaceString(playerPlace);
            string cupPositionString = CupData.Instance().getPlaceString(GameHandler.Instance().GetSkiCup().GetPlayerPosition());
            string eventID = "Cup Event Result";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Cup", cupType);
            parameters.Add("User", userName);
            parameters.Add("Event Index", eventCount);
            parameters.Add("Track Name", trackName);
            parameters.Add("Controls", controls);
            parameters.Add("Jump Distance 1", distance1);
            parameters.Add("Jump Distance 2", distance2);
            parameters.Add("Points", GameManager.Instance().GetPlayerJumpTotalScore().ToString());
            parameters.Add("Place", placeString);
            parameters.Add("Cup Position", cupPositionString);
            parameters.Add("Level", level);
            Analytics.CustomEvent(eventID, parameters);
        }
	}
}
