/*
 * Fills the track name label on Start, and on back plays the menu click and closes the overlay
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class CupResultsLeaderboardPopup : MonoBehaviour
{
	//
	// public members
	//
	public Text myTrackNameText;

	void Start()
	{
		myTrackNameText.text = TrackData.Instance().GetTrackName();

	}
	
	public void onBackPressed()
	{
		AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);
		UIGameManager.Instance().CloseOverlayScreen();
	}
}
