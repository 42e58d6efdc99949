/*
 * Pause button handler that opens the pause screen via UIGameManager unless that screen is already
 * active; it also counts seconds since the object was last enabled.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class Pause : MonoBehaviour
{
    /// <summary>
    /// Reset to zero in OnEnable and increased by frame time in Update.
    /// </summary>
    float myEnabledTime;

    void OnEnable()
    {
        myEnabledTime = 0.0f;
    }

    void Update()
    {
        myEnabledTime += Time.deltaTime;
	}

    public void onPauseButtonPressed()
    {
        // ignore click events while waiting after a pause click.
        if (UIGameManager.Instance().myScreens[(int)UIGameManager.Screen.PAUSE_SCREEN].GetComponent<PauseScreen>().gameObject.activeSelf)
        {
            return;
        }

        UIGameManager.Instance().myScreens[(int)UIGameManager.Screen.PAUSE_SCREEN].GetComponent<PauseScreen>().OnPauseGame();
    }
}
