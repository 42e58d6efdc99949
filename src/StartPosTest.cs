/*
 * Moves the main camera to this object on Start, facing world +Z.
 */
using UnityEngine;

public class StartPosTest : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		Camera.main.transform.position = transform.position;
		Vector3 lookPos = transform.position + new Vector3( 0.0f, 0.0f, 1.0f );
		Camera.main.transform.LookAt( lookPos, Vector3.up );
	}
}
