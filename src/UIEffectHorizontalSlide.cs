/*
 * Slides UI components in horizontally when enabled and out when closed. It eases a progress value
 * between 0 and 1 each frame and passes it to the inherited positioning helper. Enabling starts a
 * quarter-second slide-in, which a start delay can hold back. OnMessageClose, which EnableScreen
 * broadcasts on close, starts the slide-out.
 */
using UnityEngine;

public class UIEffectHorizontalSlide : ComponentSet
{
    public enum State
    {
        NONE,
        SLIDE_IN,
        SLIDE_OUT
    }

    // public
    public float StartDelay = 0;
    public bool JustParentObject = false;

    // private
    float myDelay;

    State myState;
    float mySlide;
    float mySpeed;


	// Use this for initialization
	void Awake ()
    {
        FindTranformComponents(transform, JustParentObject);        

        myState = State.NONE;
	}

    void OnEnable()
    {
        if (StartDelay > 0)
        {
            // The delay only gates Update; SlideIn below still sets the position to progress 0 at
            // once, so the element waits there until the delay runs out.
            myDelay = StartDelay;
        }

        SlideIn(0.25f);
    }

    public void OnMessageClose(float aTime)
    {
        SlideOut(aTime);
    }

    public void SlideIn(float aTime = 1)
    {
        // Speed is progress per second: aTime 0.25 gives 4, so progress goes from 0 to 1 over a
        // quarter second of frames.
        mySpeed = 1 / aTime;

        myState = State.SLIDE_IN;
        mySlide = 0;
        SetHorizonalPos(mySlide);

    }

    public void SlideOut(float aTime = 1)
    {
        mySpeed = 1 / aTime;

        myState = State.SLIDE_OUT;
        mySlide = 1;
        SetHorizonalPos(mySlide);
    }

    // Update is called once per frame
    void Update()
    {
        if (myDelay > 0)
        {
            myDelay -= Time.deltaTime;
            // The frame on which the delay crosses zero falls through and starts moving.
            if (myDelay > 0)
            {
                return;
            }
        }

        if (myState == State.SLIDE_IN)
        {
            mySlide = Mathf.Min(mySlide + Time.deltaTime * mySpeed, 1.0f);

            if (GetComponent<CanvasGroup>())
            {
                GetComponent<CanvasGroup>().alpha = 1;
            }

            SetHorizonalPos(Maths.Quadratic(mySlide));

            if (mySlide >= 1)
            {
                myState = State.NONE;
            }
        }
        else if (myState == State.SLIDE_OUT)
        {
            mySlide = Mathf.Max(mySlide - Time.deltaTime * mySpeed, 0.0f);

            SetHorizonalPos(Maths.QuadraticOut(mySlide));
            
            if (GetComponent<CanvasGroup>())
            {
                // Alpha follows raw progress, so the group fades as it slides and is fully
                // transparent at 0.
                GetComponent<CanvasGroup>().alpha = mySlide;
            }

            if (mySlide <= 0)
            {
                myState = State.NONE;
            }
        }
    }
}
