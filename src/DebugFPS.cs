using UnityEngine;
using UnityEngine.UI;

public class DebugFPS : MonoBehaviour {
	Text myText;
	// Use this for initialization
	void Start () {
		myText = GetComponent<Text>();
	}
		
	// Update is called once per frame
	void Update () {
		int level = QualitySettings.GetQualityLevel();
		// Reciprocal of smoothed frame time, truncated: 0.016 s shows 62.
		myText.text = "Quality: " + level + "   FPS: " + (int)(1.0f / Time.smoothDeltaTime);
	}
}
