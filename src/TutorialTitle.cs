/*
 * Sets the title once at start to the localized pro or casual training string, following the saved
 * game mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialTitle : MonoBehaviour 
{
	public Text myTitleText;

	void Start()
	{
		if (SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO)
		{
			myTitleText.text = LocalizedTextManager.Instance().GetString("TEXT_PRO_TRAINING");
		}
		else
		{
			myTitleText.text = LocalizedTextManager.Instance().GetString("TEXT_CASUAL_TRAINING");
		}

	}

	void Update ()
	{
	}
}
