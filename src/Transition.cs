using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;


/// <summary>
/// One animated screen overlay that survives scene loads. An in transition stays held until it is
/// released; an out transition destroys itself when it ends.
/// </summary>
public class Transition : MonoBehaviour
{
    TransitionManager.TransitionData m_data;

    bool myIsIn;
    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }


    public void ReleaseHeldTransitions()
    {
        // destroy all ins after new scene loads
        if (myIsIn)
        {
            Destroy(gameObject);
        }
    }

    public void ReleaseAllTransitions()
    {
        Destroy(gameObject);
    }


    public IEnumerator StartIt(TransitionManager.TransitionData data, float aEffectTime, bool aIsIn, Color aColor)
    {
        myIsIn = aIsIn;
        m_data = data;
        RectTransform rectTransform = GetComponent<RectTransform>();
        rectTransform.anchorMin = data.m_bl_from;
        rectTransform.anchorMax = data.m_tr_from;
        gameObject.SetActive(true);
        bool end = false;
        float elapsed = 0;
        aColor.a = 1;
        gameObject.GetComponent<Image>().color = aColor;
        // elapsed is clamped to aEffectTime, so the last frame lands exactly at t equal to 1. An in
        // transition then keeps looping at the end value until it is destroyed. An effect time of
        // zero divides by zero.
        while (elapsed <= aEffectTime)
        {
            elapsed = Mathf.Min(elapsed + Time.deltaTime, aEffectTime);

            float t = TransitionManager.Instance().ApplyTransitionFormula(elapsed / aEffectTime);

            if (!aIsIn)
            {
                // Out transitions play the same curve in reverse.
                t = 1.0f - t;
            }

            float alpha = TransitionManager.Instance().ApplyAlphaFormula(t);

            aColor.a = alpha;

            gameObject.GetComponent<Image>().color = aColor;
            
            rectTransform.anchorMin = Vector2.Lerp(data.m_bl_from, data.m_bl_to, t);
            rectTransform.anchorMax = Vector2.Lerp(data.m_tr_from, data.m_tr_to, t);

            // The end flag makes the held or finished notice fire once, even though an in
            // transition keeps looping.
            if (elapsed >= aEffectTime - Mathf.Epsilon && !end)
            {
                end = true;

                if (aIsIn)
                {
                    TransitionManager.Instance().SetTransitionInHeld();
                }
                else
                {
                    // Destroy takes effect later in the frame, so the manager is still told the
                    // transition has finished before the coroutine stops.
                    Destroy (gameObject);

                    TransitionManager.Instance().SetTransitionFinished();



                    yield break;
                }
            }

            yield return null;
        }

    }


}
