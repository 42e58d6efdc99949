using UnityEngine;

/// <summary>
/// Holds lit and unlit materials set in the inspector; the update methods are empty.
/// </summary>
public class FloodLight : MonoBehaviour
{
	public Material BaseUnlit;
	public Material BaseLit;

	//
	// Use this for initialization
	//
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
