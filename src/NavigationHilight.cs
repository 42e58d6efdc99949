/*
 * Stretches this RectTransform over a target's anchor rectangle plus a 4-pixel margin on each
 * side. The fit is reapplied every frame, so changes to the target's anchors are followed.
 */
using UnityEngine;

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
        Vector2 rectMin = new Vector2(t.anchorMin.x, t.anchorMin.y);
        Vector2 rectMax = new Vector2(t.anchorMax.x, t.anchorMax.y);
        float w = myTransform.rect.width;
        float h = myTransform.rect.height;

        // Anchors are fractions of the parent, so 4 pixels become 4/Screen.width; e.g. on a
        // 1000-pixel-wide screen the margin is 0.004.
        float wp = 1.0f / Screen.width;
        float hp = 1.0f / Screen.height;
        rectMin.x -= wp * 4;
        rectMin.y -= hp * 4;
        rectMax.x += wp * 4;
        rectMax.y += hp * 4;
        myRectMin = rectMin;
        myRectMax = rectMax;
        myTransform.anchorMin = myRectMin;
        myTransform.anchorMax = myRectMax;


    }
    void Update()
    {
        SetObject(myCurrentObject);
    }
	
}
