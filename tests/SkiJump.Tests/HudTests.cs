using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The job "launch and score a jump" is JumpTests.LaunchTapAfterTheDelayOrFullFlowChargeButtonStartsTheSlide.
public class HudTests
{
    [Fact]
    public void ChargeButtonWithoutFullFlowTakesNoPress()
    {
        EngineHost.Reset();
        EngineHost.ThrowExceptions = true;
        try
        {
            Controls controls = null;
            EngineHost.Build(() => controls = Parts.ControlsPart(new GameObject("Hud").transform));

            controls.SetChargeButtonState(ChargeButton.ChargeButtonState.ACTIVE_BUT_NOT_INTERACTIVE);
            Button button = controls.myChargeButton.GetComponent<Button>();
            Assert.True(button.gameObject.activeSelf);
            Assert.False(controls.isChargeButtonActive());

            // No GameManager or SaveData exists here, so a press that were taken would throw.
            button.onClick.Invoke();
        }
        finally
        {
            EngineHost.ThrowExceptions = false;
        }
    }
}
