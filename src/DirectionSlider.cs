/*
 * Turns a Unity UI slider into a drag-to-steer control: a press moves the whole slider so it is
 * centred under the finger, and dragging sideways from that point sets its value. Awake records
 * the default anchor rectangle and its width in pixels. CentrePosition and MoveInScreenAnchorSpace
 * rebuild the anchors from those defaults so the size is kept. While interactive, each frame fades
 * the handle in or out by press state and passes the value's offset from 0.5 to the game camera.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DirectionSlider : Slider
{
    /// <summary>
    /// Screen-pixel position of the last accepted press; drag distance is measured from here.
    /// </summary>
    private Vector2 myTouchPosition = Vector2.zero;
    private Vector3 myInitialPosition = Vector3.zero;

    public GameObject myCentrePositionTransform;
    public GameObject mySliderHandle;

    /// <summary>
    /// Grows while the button is held and shrinks after release, clamped to 0..1.5, so the handle
    /// stays fully opaque briefly after release.
    /// </summary>
    float myButtonActiveTimer;

    float mySizeXPixels;

    Vector2 myDefaultAnchorMin;
    Vector2 myDefaultAnchorMax;

    bool myInteractiveFlag;

    void Awake ()
    {
        
        RectTransform rect = GetComponent<RectTransform>();
        myDefaultAnchorMin = rect.anchorMin;
        myDefaultAnchorMax = rect.anchorMax;

        // Slider width in pixels, taken once from the anchor span; e.g. anchors 0.3..0.7 on a 1000
        // px screen give 400.
        mySizeXPixels = (rect.anchorMax.x - rect.anchorMin.x) * Screen.width;
    }

    void Start ()
    {
        onValueChanged.AddListener((value) =>
        {
            ValueChangeChanged();
        });

        myInitialPosition = transform.position;
    }



    public void SetInteractive(bool aState)
    {
        myInteractiveFlag = aState;
    }

    public bool isInteractive()
    {
        return myInteractiveFlag;
    }

	public void RestoreOriginalPosition()
	{
		RectTransform rect = GetComponent<RectTransform>();
		rect.anchorMin = myDefaultAnchorMin;
		rect.anchorMax = myDefaultAnchorMax;
	}

    public void CentrePosition()
    {
		RectTransform rect = GetComponent<RectTransform>();

		// Half the default anchor span, so the re-centred rectangle keeps its size; e.g. default x
		// 0.2..0.6 gives 0.2, so the new anchors are 0.3..0.7.
		float middleX = 0.5f * (myDefaultAnchorMax.x - myDefaultAnchorMin.x);
		float middleY = 0.5f * (myDefaultAnchorMax.y - myDefaultAnchorMin.y);
		
		Vector2 anchorMin = new Vector2(0.5f - middleX, 0.5f-middleY);
		Vector2 anchorMax = new Vector2(0.5f+middleX, 0.5f+middleY);
		
		rect.anchorMin = anchorMin;
		rect.anchorMax = anchorMax;		
    }

    /// <summary>
    /// aPos is in normalized screen space (0..1 on each axis) and becomes the rectangle's centre;
    /// near an edge the anchors can fall outside 0..1.
    /// </summary>
    public void MoveInScreenAnchorSpace(Vector2 aPos)
    {
        RectTransform rect = GetComponent<RectTransform>();

        float middleX = 0.5f * (myDefaultAnchorMax.x - myDefaultAnchorMin.x);
        float middleY = 0.5f * (myDefaultAnchorMax.y - myDefaultAnchorMin.y);

        Vector2 anchorMin = new Vector2(aPos.x - middleX, aPos.y - middleY);
        Vector2 anchorMax = new Vector2(aPos.x + middleX, aPos.y + middleY);

        rect.anchorMin = anchorMin;
        rect.anchorMax = anchorMax;
    }

    public void ValueChangeChanged ()
    {
    }

    void LateUpdate ()
    {
    }

    void Update()
    {
        Color color = mySliderHandle.gameObject.GetComponent<Image>().color;

        // When not interactive the handle is kept invisible and no input or camera update happens.
        if (!myInteractiveFlag)
        {
            color.a = 0f;
            mySliderHandle.gameObject.GetComponent<Image>().color = color;
            return;
        }

		if (Input.GetMouseButtonDown(0))
        {
            myTouchPosition = Input.mousePosition;

            float invw = 1.0f / Screen.width;
            float invh = 1.0f / Screen.height;

            // Presses in the top 12% of the screen are ignored, and the early return also skips
            // the camera update for that frame.
            if (myTouchPosition.y > Screen.height * 0.88f)
            {
                // make sure we watch the pause menu
                return;
            }

            MoveInScreenAnchorSpace(new Vector2(myTouchPosition.x * invw, myTouchPosition.y * invh));
            // 0.5 is the neutral centre, giving zero anti-roll until the finger moves.
            value = 0.5f;

            EventSystem.current.SetSelectedGameObject(gameObject);
            Select();
            Hud.Instance().TutorialSliderHideAnimation();
        }

        if (Input.GetMouseButton(0))
        {
            // Adds 0.2 per frame, so about eight held frames reach the 1.5 cap; release removes 4
            // per second, so alpha drops below 1 after 0.125 s and hits 0 at 0.375 s.
            myButtonActiveTimer += 0.2f;
        }
        else
        {
            myButtonActiveTimer -= Time.deltaTime * 4.0f;
        }

        myButtonActiveTimer = Mathf.Clamp(myButtonActiveTimer, 0.0f, 1.5f);

        color.a = Mathf.Min(myButtonActiveTimer, 1.0f);
        mySliderHandle.gameObject.GetComponent<Image>().color = color;

			if (Input.GetMouseButton(0))
            {
                Vector2 endPos = Input.mousePosition;
                float pixelSlideDiff= endPos.x - myTouchPosition.x;

                // A drag of half the slider width reaches an end of the range; e.g. width 400 px
                // and +100 px gives 0.5 + 0.5 × 0.25 = 0.625. Slider clamps the result to its min
                // and max.
                value = 0.5f + 0.5f * (pixelSlideDiff * 1.0f / mySizeXPixels);
            }
        

        // Sent every interactive frame, even without a touch, so the last dragged offset keeps
        // applying.
        GameCamera.Instance().AddCameraAntiRoll(value - 0.5f);
    }

}
