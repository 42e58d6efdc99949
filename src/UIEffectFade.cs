/*
 * Fades this object's CanvasGroup in and out. Enabling it starts a fade-in, and FadeOff or
 * OnMessageClose start a fade-out. Update moves a linear progress value by Globals.deltaTime times
 * the speed and applies Maths.QuadraticOut to it as the shown alpha. When a fade reaches either
 * end, the state returns to NONE. The object must carry a CanvasGroup.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEffectFade : MonoBehaviour {

    public enum State
    {
        NONE,
        FADE_ON,
        FADE_OFF
    }

    /// <summary>
    /// Linear fade progress from 0 to 1; the alpha actually shown is this value eased.
    /// </summary>
    private float myAlpha;
    private float mySpeed;
    /// <summary>
    /// Update changes alpha only while this is FADE_ON or FADE_OFF.
    /// </summary>
    private State myState;

    // ------------------------------------------------------------------------

    void Awake()
    {
        myState = State.NONE;
    }

    void OnEnable()
    {
        FadeOn();
    }

	public void OnMessageClose(float aTime)
    {
        FadeOff(aTime);
    }

    public void FadeOn(float aTime = 0.25f)
    {
        // The speed is progress per second: the default 0.25 gives 4, so a fade takes a quarter
        // second.
        mySpeed = 1.0f / aTime;
        myState = State.FADE_ON;
        myAlpha = 0.0f;
        GetComponent<CanvasGroup>().alpha = myAlpha;
    }

    public void FadeOff(float aTime = 0.25f)
    {
        mySpeed = 1.0f / aTime;
        myState = State.FADE_OFF;
        myAlpha = 1.0f;
        // Fade-out always restarts from full alpha, whatever the current alpha is.
        GetComponent<CanvasGroup>().alpha = myAlpha;
    }

    // ------------------------------------------------------------------------

    void Update()
    {
        if (myState == State.FADE_ON)
        {
            // Clamped at 1 so a long frame cannot overshoot.
            myAlpha = Mathf.Min(myAlpha + (Globals.deltaTime() * mySpeed), 1.0f);
            GetComponent<CanvasGroup>().alpha = Maths.QuadraticOut(myAlpha);
            if(myAlpha >= 1.0f)
            {
                // Returning to NONE stops Update from writing alpha again.
                myState = State.NONE;
            }
        }
        else if(myState == State.FADE_OFF)
        {
            // Fade-out also goes through QuadraticOut, with progress falling toward 0.
            myAlpha = Mathf.Max(myAlpha - (Globals.deltaTime() * mySpeed), 0.0f);
            GetComponent<CanvasGroup>().alpha = Maths.QuadraticOut(myAlpha);
            if(myAlpha <= 0.0f)
            {
                myState = State.NONE;
            }
        }
    }


}
