using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The concentration circle for the launch (phase 0), take-off (1) and landing (2) taps. Its
/// object is a full-screen raycast Image, so a tap anywhere the buttons above it leave free reaches
/// Hud.OnScreenTapped, in casual mode as in pro. With no tap the phase's result stays 0.
/// </summary>
public class ConcentrationUI : MonoBehaviour, IPointerDownHandler
{
    public TapRating myTapRating;
    public Image myCircle;
    public Image myOuterRing;
    public Image myInnerRing;

    // Kept while paused: Hud hides and restores this object directly.
    int myPhase;

    public void Activate(bool aState, int aIndex)
    {
        myPhase = aIndex;

        if (aState)
        {
            myOuterRing.color = TrackData.Instance().getCentreCircleOuterColor();
            myInnerRing.color = TrackData.Instance().getCentreCircleInnerColor();
        }
        gameObject.SetActive(aState);
    }

    public void OnPointerDown(PointerEventData aEventData)
    {
        Hud.Instance().OnScreenTapped();
    }

    public void OnTouchedScreen()
    {
        SkiJumper jumper = GameManager.Instance().GetCurrentJumper();

        // The timer has not started yet, so the tap is not taken.
        if (jumper.hasConcentrationDelay())
        {
            return;
        }

        jumper.setConcentrationResult(myPhase);

        // The result is 1 at perfect timing; the rating wants the distance from it.
        myTapRating.Activate(jumper.getConcentrationState(1.0f - GetResult(jumper)));

        Activate(false, myPhase);

        if (myPhase == 0)
        {
            GameManager.Instance().onTappedToLaunch();
        }
    }

    float GetResult(SkiJumper aJumper)
    {
        switch (myPhase)
        {
            case 1:
                return aJumper.getConcentrationResultJump();

            case 2:
                return aJumper.getConcentrationResultLand();
        }
        return aJumper.getConcentrationResultLaunch();
    }

    /// <summary>
    /// The circle shrinks to nothing at the perfect point and grows again after it: green around
    /// the point, red once past it.
    /// </summary>
    void Update()
    {
        SkiJumper jumper = GameManager.Instance().GetCurrentJumper();

        float scale = jumper.getConcentrationValue();
        myCircle.transform.localScale = new Vector3(scale, scale, 1.0f);

        switch (jumper.getConcentrationState())
        {
            case SkiJumper.ConcentrationState.EXCELLENT:
            case SkiJumper.ConcentrationState.GOOD:
                myCircle.color = TrackData.Instance().getCentreCircleGreenColor();
                break;

            case SkiJumper.ConcentrationState.TOO_LATE:
                myCircle.color = TrackData.Instance().getCentreCircleRedColor();
                break;

            default:
                myCircle.color = TrackData.Instance().getCentreCircleColor();
                break;
        }
    }
}
