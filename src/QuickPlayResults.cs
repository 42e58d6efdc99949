/*
 * Quick-play results screen: enabling it starts game music. Exit and retry both hide the screen
 * and unlock the next quick-play track, then either return to the front end or restart.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuickPlayResults : MonoBehaviour {

    void OnEnable()
    {
        AudioManager.Instance().PlayMusic(AudioManager.AudioMusicClips.MUSIC_GAME_1, true);
    }

    public void OnResultsExit()
    {
        UIGameManager.Instance().EnableScreen(UIGameManager.Screen.QUICK_JUMP_RESULTS, false, false);
        // The next track unlocks on either button, so leaving by retry still unlocks it.
        TrackData.Instance().unlockNextQuickPlayTrack();
        GameManager.Instance().OnResultsExitToFE();
    }

    public void OnResultsRetry()
    {
        UIGameManager.Instance().EnableScreen(UIGameManager.Screen.QUICK_JUMP_RESULTS, false, false);
        TrackData.Instance().unlockNextQuickPlayTrack();
        GameManager.Instance().OnRetry();
    }
}
