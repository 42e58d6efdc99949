using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// End-of-season screen; either button awards 100 SP before closing the overlay.
/// </summary>
public class CareerFinished : MonoBehaviour {

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    // BUTTON EVENT EXECUTES WHEN ANY GAME OVER BUTTON IS PRESSED
    public void onBackPressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        SaveData.Instance().addSP(100);
        UIFEManager.Instance().CloseOverlayScreen();

    }
    public void onNewGamePressed()
    {
        // The new-season achievement is reported before the career is replaced.
        SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementNewSeason);
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        SaveData.Instance().addSP(100);
        SkiCareer.CreateNew();

        UIFEManager.Instance().CloseOverlayScreen();

    }
}
