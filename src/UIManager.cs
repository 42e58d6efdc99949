/*
 * Base for menu managers. It holds the screen GameObjects and offers index-based helpers to show,
 * hide, message and block input on them, plus coroutines that fade to black before swapping
 * screens or loading a scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
	public List<GameObject> myScreens = new List<GameObject>();

	/// <summary>
	/// Swaps screens halfway through a 0.5 s fade. After the wait, the old screen is deactivated
	/// outright rather than sent OnMessageClose, and then the fade back out starts.
	/// </summary>
	public IEnumerator FadeAndSwitchScreensAsync(int aScreenToSwitchOff, int aScreenToSwitchOn)
	{
		TransitionManager.Instance().SetTransitionFomula( TransitionManager.TransitionFormula.QUADRATIC );
		TransitionManager.Instance().SetColor( Color.black );
		TransitionManager.Instance().TransitionIn( TransitionManager.Effect.FADE, 0.5f );
		
		yield return new WaitForSeconds (0.5f);
		SetInputFocus(aScreenToSwitchOff, false);
		myScreens[aScreenToSwitchOff].gameObject.SetActive(false);
		SetInputFocus(aScreenToSwitchOn, true);
		myScreens[aScreenToSwitchOn].gameObject.SetActive(true);
		
		TransitionManager.Instance().TransitionOut( TransitionManager.Effect.FADE, 0.5f );
	}

	public void SendScreenMessage(int aScreenIndex, string aMessage, int aParam)
	{
		myScreens[aScreenIndex].gameObject.BroadcastMessage(aMessage, aParam);
	}

	public void EnableScreen(int aScreenIndex)
	{
		SetInputFocus(aScreenIndex, true);
		myScreens[aScreenIndex].gameObject.SetActive(true);
	}

	/// <summary>
	/// Does not deactivate the object: it blocks input and broadcasts OnMessageClose with 0.25, so
	/// the object stays active unless a receiver of that message hides it.
	/// </summary>
	public void DisableScreen(int aScreenIndex)
	{
		SetInputFocus(aScreenIndex, false);
		myScreens[aScreenIndex].gameObject.BroadcastMessage("OnMessageClose", 0.25f);
	}

	/// <summary>
	/// Screens without a CanvasGroup are left as they are, so input focus applies only to screens
	/// that have one.
	/// </summary>
	public void SetInputFocus(int aScreenIndex, bool aState)
	{
		if(myScreens[aScreenIndex].gameObject.GetComponent<CanvasGroup>())
		{
			myScreens[aScreenIndex].gameObject.GetComponent<CanvasGroup>().blocksRaycasts = aState;
		}
	}

	public void SwitchScreens(int aScreenToSwitchOff, int aScreenToSwitchOn)
	{
		myScreens[aScreenToSwitchOn].gameObject.SetActive(true);
		if(myScreens[aScreenToSwitchOn].gameObject.GetComponent<CanvasGroup>())
		{
			myScreens[aScreenToSwitchOn].gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
		}

		myScreens[aScreenToSwitchOff].gameObject.BroadcastMessage("OnMessageClose", 0.25f);
		if(myScreens[aScreenToSwitchOff].gameObject.GetComponent<CanvasGroup>())
		{
			myScreens[aScreenToSwitchOff].gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
		}
	}

	public IEnumerator FadeAndLoadSceneAsync(int aSceneIndex)
	{
		TransitionManager.Instance().SetTransitionFomula( TransitionManager.TransitionFormula.QUADRATIC );
		TransitionManager.Instance().SetColor( Color.black );
		TransitionManager.Instance().TransitionIn( 0.5f );
		
		yield return new WaitForSeconds (0.5f);
		// Clear the loaded jumper so that when coming back from 3D it loads a new one

		SkiJumperData.Instance().RemoveSkiJumper();

		// Only scene index 2 shows the loading screen before the load starts.
		if(aSceneIndex == 2)
		{
			LoadingScreen.Show();
		}
		SceneManager.LoadScene(aSceneIndex);
	}
}
