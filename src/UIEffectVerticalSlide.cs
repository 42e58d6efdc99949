/*
 * Vertical version of the horizontal slide, without start delay or fading. Enabling starts a
 * quarter-second slide-in, and OnMessageClose starts a slide-out over the given time. Update moves
 * progress between 0 and 1 and passes the eased value to the inherited SetVerticalPos.
 */
using UnityEngine;

public class UIEffectVerticalSlide : ComponentSet
{
    public enum State
    {
        NONE,
        SLIDE_IN,
        SLIDE_OUT
    }

    /// <summary>
    /// Passed unchanged to every SetVerticalPos call as the direction flag.
    /// </summary>
    public bool aSlideDown = false;

    State myState;
    float mySlide;
    float mySpeed;

    void Awake()
    {
        FindTranformComponents(transform, false);

        myState = State.NONE;
    }

    void OnEnable()
    {
        SlideIn(0.25f);
    }

    public void OnMessageClose(float aTime)
    {
        SlideOut(aTime);
    }

    public void SlideIn(float aTime = 1)
    {
        mySpeed = 1 / aTime;

        myState = State.SLIDE_IN;
        mySlide = 0;
        SetVerticalPos(mySlide, aSlideDown);

    }

    public void SlideOut(float aTime = 1)
    {
        // aTime 0.5, the value EnableScreen broadcasts on close, gives speed 2, so progress drops
        // from 1 to 0 over half a second.
        mySpeed = 1 / aTime;

        myState = State.SLIDE_OUT;
        mySlide = 1;
        SetVerticalPos(mySlide, aSlideDown);
    }
    
    // Update is called once per frame
    void Update()
    {
        if (myState == State.SLIDE_IN)
        {
            mySlide = Mathf.Min(mySlide + Time.deltaTime * mySpeed, 1.0f);
            
            SetVerticalPos(Maths.Quadratic(mySlide), aSlideDown);

            if (mySlide >= 1)
            {
                myState = State.NONE;
            }
        }
        else if (myState == State.SLIDE_OUT)
        {
            mySlide = Mathf.Max(mySlide - Time.deltaTime * mySpeed, 0.0f);

            SetVerticalPos(Maths.QuadraticOut(mySlide), aSlideDown);
            
            if (mySlide <= 0)
            {
                myState = State.NONE;
            }
        }
    }
}
