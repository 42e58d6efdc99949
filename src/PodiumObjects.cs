/*
 * Holds the podium, its three steps and a camera transform, handing them out through getters, and
 * on Awake disables any Camera component on that transform.
 */
using UnityEngine;

public class PodiumObjects : MonoBehaviour
{
	//
	// global members
	//
	public Transform myCamera;
	public GameObject myBronzeStep;
	public GameObject mySilverStep;
	public GameObject myGoldStep;
	public GameObject myPodium;
	
	public GameObject GetPodium()
	{
		return myPodium;
	}
	
	public GameObject GetGoldStep()
	{
		return myGoldStep;
	}
	
	public GameObject GetSilverStep()
	{
		return mySilverStep;
	}
	
	public GameObject GetBronzeStep()
	{
		return myBronzeStep;
	}
	
	public Transform GetCamera()
	{
		return myCamera;
	}

	//
	// local methods
	//
	void Awake()
	{
		// workaround for instantiated objects: keep the podium camera disabled
		Camera podiumCamera = myCamera.gameObject.GetComponent<Camera>();
		// The check lets the camera transform lack a Camera component.
		if( podiumCamera )
		{
			podiumCamera.enabled = false;
		}
	}
}
