/*
 * Answers the OnMessageClose broadcast by deactivating this object after the given delay.
 */
using UnityEngine;
using System.Collections;

public class DeactivateOnTimer : MonoBehaviour
{
	public void OnMessageClose(float aTime)
	{
		// Adds one 30 Hz frame, so 0.5 waits about 0.533 seconds.
		StartCoroutine(DeactivateGameObjectOnTimer(aTime + 1.0f / 30.0f));
	}
	
	public IEnumerator DeactivateGameObjectOnTimer(float aTime)
	{
		yield return new WaitForSeconds(aTime);
		
		gameObject.SetActive(false);
	}
}
