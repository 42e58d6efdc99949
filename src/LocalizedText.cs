/*
 * Fills the Text on its own object with the string for myKey, and reloads it whenever the
 * localized text manager's language changes, which is checked every frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class LocalizedText : MonoBehaviour {

    private Text myText;
    public string myKey;
    private LocalizedTextManager.Language mySetLanguage = LocalizedTextManager.Language.UNKNOWN;
    // Use this for initialization
    void Awake () {
        myText = this.gameObject.GetComponent<Text>();
        // Without a Text the component stays inert, since Update checks myText first.
        if(!myText)
        {
            Debug.Log("LocalizedText:Could not find a text object");
            return;
        }
        myText.text = LocalizedTextManager.Instance().GetString(myKey);
        mySetLanguage = LocalizedTextManager.Instance().getLanguage();

	}

    /// <summary>
    /// Text set this way is replaced by the keyed string at the next language change, because
    /// Update reloads from myKey.
    /// </summary>
    public void SetText(string aString)
    {
        myText.text = aString;
        mySetLanguage = LocalizedTextManager.Instance().getLanguage();
    }

	
	// Update is called once per frame
	void Update () {
        if (myText && (LocalizedTextManager.Instance().getLanguage() != mySetLanguage))
        {
            myText.text = LocalizedTextManager.Instance().GetString(myKey);
            mySetLanguage = LocalizedTextManager.Instance().getLanguage();

        }
	}
}
