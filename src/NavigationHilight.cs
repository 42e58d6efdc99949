using UnityEngine;

/// <summary>
/// Keeps this frame's anchors around the current object, padded by four pixels on each side.
/// </summary>
public class NavigationHilight : MonoBehaviour {

    public GameObject myDefaultObject;
    private GameObject myCurrentObject;
    private Vector2 myRectMin;
    private Vector2 myRectMax;
    private RectTransform myTransform;

    private float myTimer = 0.0f;
    private float myScale = 1.0f;
	void Start () {
        myTransform = GetComponent<RectTransform>();
        myCurrentObject = myDefaultObject;
    }
    public void SetObject(GameObject aObject)
    {
        myCurrentObject = aObject;
        RectTransform t = myCurrentObject.GetComponent<RectTransform>();
        Vector2 pos1 = new Vector2(t.anchorMin.x, t.anchorMin.y);
        Vector2 pos2 = new Vector2(t.anchorMax.x, t.anchorMax.y);
        float w = myTransform.rect.width;
        float h = myTransform.rect.height;

        float wp = 1.0f / Screen.width;
        float hp = 1.0f / Screen.height;
        pos1.x -= wp * 4;
        pos1.y -= hp * 4;
        pos2.x += wp * 4;
        pos2.y += hp * 4;
        myRectMin = pos1;
        myRectMax = pos2;
        myTransform.anchorMin = myRectMin;
        myTransform.anchorMax = myRectMax;


    }
    void Update()
    {
        // Reapplied every frame so the frame follows the target's anchor changes and screen
        // resizes.
        SetObject(myCurrentObject);
    }
	
}
