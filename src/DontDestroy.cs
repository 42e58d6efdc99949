using UnityEngine;

public class DontDestroy : MonoBehaviour 
{

	// Use this for initialization

	void Awake () 
	{
		// Keeps the whole GameObject, children included, alive across scene loads.
		DontDestroyOnLoad (gameObject);
	}

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
}
