using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cup tile of the career menu, showing how much of the cup is done.
/// </summary>
public class ComponentCareerMenuItem : CustomScrollRectComponent
{
    public Image myProgressBar;
    public Text myProgressText;

    /// <summary>
    /// The bar is clamped to 0..1 and the label capped at 100, as on the cup level screen.
    /// </summary>
    public void SetProgress(int aPercent)
    {
        myProgressBar.fillAmount = Mathf.Clamp(aPercent * 0.01f, 0.0f, 1.0f);
        myProgressText.text = Mathf.Min(aPercent, 100) + "%";
    }
}
