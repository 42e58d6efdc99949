using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pro-mode launch button on the Controls panel. With full flow it launches the jumper with a
/// perfect launch result and spends the flow; otherwise it is shown but takes no press.
/// </summary>
public class ChargeButton : MonoBehaviour
{
    public enum ChargeButtonState
    {
        HIDDEN,
        ACTIVE,
        ACTIVE_BUT_NOT_INTERACTIVE,
    }

    ChargeButtonState myState = ChargeButtonState.HIDDEN;

    // Called while the Controls panel may still be inactive (casual mode hides it), so the button
    // is looked up here rather than kept from Awake.
    public void SetState(ChargeButtonState aState)
    {
        myState = aState;

        gameObject.SetActive(aState != ChargeButtonState.HIDDEN);
        GetComponent<Button>().interactable = (aState == ChargeButtonState.ACTIVE);
    }

    public ChargeButtonState GetState()
    {
        return myState;
    }

    /// <summary>
    /// Wired to the Button's onClick. Only an ACTIVE button launches.
    /// </summary>
    public void onChargeButtonPressed()
    {
        if (myState != ChargeButtonState.ACTIVE)
        {
            return;
        }

        GameManager.Instance().GetCurrentJumper().setConcentrationResultMax(0);

        // Full flow is 2 with a counter of 2 (SaveData.giveFullFlow), so each launch spends one
        // unit of each.
        SaveData.Instance().useFlow();
        SaveData.Instance().reduceFlowCounter();

        Hud.Instance().EnableConcentrate(false);
        GameManager.Instance().onTappedToLaunch();
    }
}
