using UnityEngine;

/// <summary>
/// Empty component; both methods do nothing.
/// </summary>
public class GameUI : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
