using UnityEngine;

/// <summary>
/// Holds replay settings set in the inspector; the update methods are empty.
/// </summary>
public class CameraReplay : MonoBehaviour
{
	public enum ReplayAudioMode { Default, Crowd }

	//
	// global members
	//
	public ReplayAudioMode Audio;

	public Vector3 Motion;
	
	//
	// Use this for initialization
	//
	void Start()
	{
	}

	//
	// Update is called once per frame
	//
	void Update()
	{
	}
}
