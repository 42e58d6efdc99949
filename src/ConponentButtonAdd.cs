/*
 * Pulses the object's x and y scale up to 1.25 and back: a timer starts a pulse every 4.5 seconds,
 * and each pulse runs a third of a second.
 */
using UnityEngine;

public class ConponentButtonAdd : MonoBehaviour {
    public float myDelay;
    private float myCheckTimer = 0.0f;
    private float myTimeToCheck = 4.5f;

    /// <summary>
    /// Pulse progress from 0 to 1, or -1 while no pulse is running.
    /// </summary>
    private float myScaleTime = -1.0f;

    // Use this for initialization
    void OnEnable () {
        // Starts the timer one second short of a trigger, so the first pulse comes 1 second plus
        // myDelay after enabling; e.g. myDelay 0.5 sets 3.0 and pulses 1.5 s in.
        myCheckTimer = myTimeToCheck - 1.0f - myDelay;
    }
	
	// Update is called once per frame
	void Update () {
        myCheckTimer += Time.deltaTime;
        if(myCheckTimer > myTimeToCheck)
        {
            myCheckTimer = 0.0f;
            myScaleTime = 0.0f;
        }

        if(myScaleTime >= 0.0f)
        {
            myScaleTime += Time.deltaTime * 3;
            if (myScaleTime >= 1.0f)
            {
                myScaleTime = 1.0f;
            }
            // Maps progress to a tent shape (0 and 1 give 0, 0.5 gives 1) before Maths.Quadratic,
            // so the scale peaks midway through the pulse.
            float pulse = Mathf.Abs(myScaleTime - 0.5f);
            pulse *= 2.0f;
            pulse = 1.0f - pulse;
            pulse = Maths.Quadratic(pulse);
            transform.localScale = new Vector3(1.0f + (0.25f * pulse), 1.0f + (0.25f * pulse), 1.0f);

            // Progress was capped at 1 above, so the last frame lands on a pulse of 0, bringing
            // the scale back to 1 before stopping.
            if (myScaleTime >= 1.0f)
            {
                myScaleTime = -1.0f;
            }
        }
	}
}
