using UnityEngine;

/// <summary>
/// Fog density runs from fogMin when this object faces fogDirection to fogMax when it faces the
/// opposite way.
/// </summary>
public class FogDirectional : MonoBehaviour
{
	//
	// global members
	//
	[Range( 0f, 1f)]
	public float fogMin;
	
	[Range( 0f, 1f)]
	public float fogMax;
	
	[Range( 0f, 360f)]
	public float fogDirection;
	
	//
	// local members
	//
	private Quaternion fogDir;
	private float fogDiff;

	// Use this for initialization
	void Start ()
	{
		fogDir = Quaternion.Euler(0f,fogDirection,0f);
		fogDiff = fogMax - fogMin;
	}

	// Update is called once per frame
	void Update ()
	{
		// The angle is 0 to 180; a 90 degree turn with min 0.2 and max 0.6 gives 0.4.
		RenderSettings.fogDensity = fogMin + (Quaternion.Angle( transform.rotation, fogDir) / 180.0f) * fogDiff;
	}
}
