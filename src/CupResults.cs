using UnityEngine;

public class CupResults : MonoBehaviour
{
	void OnEnable()
	{
		// Starts looping game music whenever the results screen is shown.
		AudioManager.Instance().PlayMusic(AudioManager.AudioMusicClips.MUSIC_GAME_1, true);
	}
	
	//
	// Called from canvaa
	//
	public void OnResultsContinue()
	{
		// temp click sound
		AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);
		
		// hide this screen
		UIGameManager.Instance().EnableScreen(UIGameManager.Screen.CUP_RESULTS, false, false);
		
		// move us FE to pane selection
		GameManager.Instance().OnResultsExitToFE();
	}
}
