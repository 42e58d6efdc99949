/*
 * Keeps one loading overlay alive across scene loads, hidden at start, and lets any code toggle
 * its canvas through static Show and Hide, which do nothing until an instance has woken.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {
	public GameObject myCanvas;
	static private LoadingScreen s_instance = null;
	// Use this for initialization

	void Awake() 
	{
		if (s_instance)
		{
			Destroy(gameObject);
			return;
		}

		s_instance = this;
		DontDestroyOnLoad(this);
		Hide ();
	}

	static public void Show()
	{
		if (s_instance == null) {
			return;		
		}
		s_instance.myCanvas.SetActive(true);
	}

	static public void Hide()
	{
		if (s_instance == null) {
			return;		
		}
		s_instance.myCanvas.SetActive(false);
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
