/*
 * Base behaviour for a scroll-list entry that fades and scales itself by its closeness to the
 * list's scroll position. SetActive is the per-frame entry point: it sets the alpha of the Images
 * and Texts under the object, skipping those tagged ignoreEffects, and drives outline alpha
 * straight from the closeness value. SetAlphaOut pins the image and text alpha at 0.4 whatever the
 * closeness.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomScrollRectComponent : MonoBehaviour {

    private bool myAlphaOutFlag = false;
    // Use this for initialization
	void Start () {
	    myAlphaOutFlag = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void SetAlphaOut(bool aState)
    {
        myAlphaOutFlag = aState;
    }
    /// <summary>
    /// aDistance is a closeness from 0 to 1. Alpha is the closeness plus 0.6, or plus 0.25 when
    /// low, capped at 1, and the scale reaches 1.05 at a closeness of 1; e.g. 0.2 gives alpha 0.8
    /// and scale 1.01.
    /// </summary>
    public virtual void SetActive(float aDistance, bool aIsLowFlag)
    {
        float alpha;
        
        if (aIsLowFlag)
        {
            alpha = Mathf.Min(aDistance + 0.25f,1.0f);

        }
        else
        {
            alpha = Mathf.Min(aDistance + 0.6f,1.0f);
        }
         this.gameObject.transform.localScale = new Vector3(1.0f + aDistance * 0.05f, 1.0f + aDistance * 0.05f, 1.0f);
        if (myAlphaOutFlag)
        {
            alpha = 0.4f;

        }

        SetObjectImagesAlphas(this.gameObject, alpha);
         SetObjectTextAlphas( this.gameObject,alpha);
        // Outlines take the raw aDistance and ignore both the alpha-out flag and the ignoreEffects
        // tag, so they fade out entirely on entries one step or more from the scroll position.
        SetObjectOutlinesAlphas(this.gameObject, aDistance);



    }
    /// <summary>
    /// GetComponentsInChildren also returns components on aObject itself and by default leaves out
    /// inactive children.
    /// </summary>
    protected void SetObjectImagesAlphas(GameObject aObject, float aAlpha)
    {
        Image[] images = aObject.GetComponentsInChildren<Image>();
        foreach (Image t in images)
        {
            if (t.gameObject.tag != "ignoreEffects")
            {
                Color c = t.color;
                c.a = aAlpha;
                t.color = c;
            }
        }
    }
    protected void SetObjectTextAlphas(GameObject aObject, float aAlpha)
    {
        Text[] texts = aObject.GetComponentsInChildren<Text>();
        foreach (Text t in texts)
        {
            if (t.gameObject.tag != "ignoreEffects")
            {
                Color c = t.color;
                c.a = aAlpha;
                t.color = c;
            }
        }
    }
    protected void SetObjectOutlinesAlphas(GameObject aObject, float aAlpha)
    {
        Outline[] outlines = aObject.GetComponentsInChildren<Outline>();
        foreach (Outline t in outlines)
        {
            {
                Color c = t.effectColor;
                c.a = aAlpha;
                t.effectColor = c;
            }
        }
    }
}
