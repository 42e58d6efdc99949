/*
 * Shows a short rating word for a tap, green for excellent or good and red for too early or too
 * late, then animates it with a coroutine. The text pops in, holds at 1.2 scale, fades out and
 * then deactivates the object. The colour is stored in fields so the coroutine can rebuild it with
 * a changing alpha.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;


public class TapRating : MonoBehaviour
{

    public bool			myTapRatingTextActive;
	public float		myTapRatingTextTimer;

	private Text		myText;
    private float       myTextR;
    private float       myTextG;
    private float       myTextB;

    void Awake()
    {
        myText = GetComponentInChildren<Text> ();
    }

	/// <summary>
	/// A state not handled by the switch keeps the previous text and colour.
	/// </summary>
	public void Activate(SkiJumper.ConcentrationState aState)   
    {
        gameObject.SetActive(true);

        switch(aState)
        {
        case SkiJumper.ConcentrationState.EXCELLENT:
            myText.text = LocalizedTextManager.Instance().GetString("TEXT_EXCELLENT");
            myTextR = 0.1f;
            myTextG = 1.0f;
            myTextB = 0.1f;
            break;

        case SkiJumper.ConcentrationState.GOOD:
            myText.text = LocalizedTextManager.Instance().GetString("TEXT_GREAT");
            myTextR = 0.1f;
            myTextG = 1.0f;
            myTextB = 0.1f;
            break;

        case SkiJumper.ConcentrationState.TOO_EARLY:
            myText.text = LocalizedTextManager.Instance().GetString("TEXT_TOO_EARLY");
            myTextR = 1.0f;
            myTextG = 0.1f;
            myTextB = 0.1f;
            break;

        case SkiJumper.ConcentrationState.TOO_LATE:
            myText.text = LocalizedTextManager.Instance().GetString("TEXT_TOO_LATE");
            myTextR = 1.0f;
            myTextG = 0.1f;
            myTextB = 0.1f;
            break;
        }
        
        // The coroutine runs on this GameObject, so deactivating the object stops it.
        StartCoroutine(DoTapRatingTextAnimate());
	}
	
	public IEnumerator DoTapRatingTextAnimate()
	{
        myTapRatingTextTimer = 0.0f;
        gameObject.SetActive(true);
		
		myText.color = new Color (myTextR, myTextG, myTextB, 1.0f);

		float reScale = 1.2f;

		while (myTapRatingTextTimer < 1.0f)
		{
			// The timer advances by 0.6 × Globals.deltaTime each frame, so it reaches 1.0 after a
			// total delta of about 1.67.
			myTapRatingTextTimer += Globals.deltaTime() * 0.6f;

			if (myTapRatingTextTimer < 0.05f)
			{
				// Maps the first 0.05 of the timer to a 0..1 ramp; e.g. timer 0.025 gives 0.5
				// before easing.
				float scale=myTapRatingTextTimer*20.0f;
				
				scale = Maths.QuadraticIn(scale);
				
				myText.gameObject.transform.localScale = new Vector3(scale*reScale,scale*reScale,1.0f);
			}
			else if (myTapRatingTextTimer < 0.75f)
			{
				// Holds at full size, 1.2, from timer 0.05 to 0.75.
				myText.gameObject.transform.localScale = new Vector3(1.0f*reScale, 1.0f*reScale,1.0f);
			}
			else
			{
				// Alpha falls from 1 at timer 0.75 to 0 at 1.0; e.g. timer 0.875 gives alpha 0.5.
				// The scale stays at its last value.
				float fadeOut = myTapRatingTextTimer - 0.75f;

				fadeOut *= 4.0f;
				
				myText.color = new Color (myTextR, myTextG, myTextB, 1.0f - fadeOut);
			}

			yield return null;
		}
        // Hides the rating once the timer passes 1.0.
        gameObject.SetActive(false);
        yield return null;
	}
}
