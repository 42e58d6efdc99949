/*
 * Each time the panel is enabled, fills it with the profile flag and username, the track name, the
 * game mode title and a localized first or second jump label.
 */
using UnityEngine;
using UnityEngine.UI;

public class JumpIntro : MonoBehaviour
{
	//
	// global members
	//
	public Text myJumperNameText;
	public Text myJumpNumberText;
	public Text myTrackNameObject;
	public Text myModeNameObject;
	public Image myCountryFlag;

	//
	// Use this for initialization
	//
	void Start () 
	{

	}

	void OnEnable() 
	{
		myCountryFlag.sprite = SaveData.Instance().getProfileNationFlag ();

		// track name
		myTrackNameObject.text = TrackData.Instance().GetTrackName();

		// jumper name
		myJumperNameText.text = SaveData.Instance().getProfileUsername();

		// jump number
		switch( GameManager.Instance().getJumpNumer() )
		{
		// Only jumps 1 and 2 have labels; any other number logs and leaves the label's text
		// unchanged.
		case 1:
			myJumpNumberText.text = LocalizedTextManager.Instance().GetString( "TEXT_FIRST_JUMP" );
			break;
		case 2:
			myJumpNumberText.text = LocalizedTextManager.Instance().GetString( "TEXT_SECOND_JUMP" );
			break;
		default:
			Debug.Log("Invalid Jumpe number index from GameManager.getJumpNumer()");
			break;
		}

		// game mode
		myModeNameObject.text = GameHandler.Instance().getGameModeTitleText();

	}

	// Update is called once per frame
	void Update () 
	{

	}
}
