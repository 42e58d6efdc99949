/*
 * Sets the chosen play mode, pro or casual, saves it at once and starts the tutorial; a debug
 * button just closes the overlay.
 */
using UnityEngine;

public class GameModeScreen : MonoBehaviour
{
    public GameObject myDebugCancelButton;

    void Start()
    {

    }


    public void OnProModeClicked()
    {
        SaveData.Instance().SetGamePlayMode(Settings.SettingsGameMode.MODE_PRO);
        SaveData.Instance().Save();
        GameHandler.Instance().StartTutorial();
    }

    public void OnCasualModeCLicked()
    {
        SaveData.Instance().SetGamePlayMode(Settings.SettingsGameMode.MODE_CASUAL);
        SaveData.Instance().Save();
        GameHandler.Instance().StartTutorial();
    }

    public void onDebugCancel()
    {
        UIFEManager.Instance().CloseOverlayScreen();
    }






}
