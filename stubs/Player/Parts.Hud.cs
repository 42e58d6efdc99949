// Stand-in for the game scene's HUD controls as laid out in the editor: the concentration circle with its touch area, and the pro-mode Controls panel.
using UnityEngine;
using UnityEngine.UI;

public static partial class Parts
{
    /// <summary>
    /// The concentration circle under aHud (set it as Hud.myConcentrateUI). Its object is the
    /// full-screen touch area, so build it before the Controls and the pause button: later
    /// siblings lie above it and take their own presses. Starts hidden.
    /// </summary>
    public static ConcentrationUI ConcentrationPart(Transform aHud, TapRating aTapRating)
    {
        GameObject area = HudObject("Concentration", aHud, Vector2.zero, new Vector2(1f, 1f));
        area.AddComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

        ConcentrationUI concentration = area.AddComponent<ConcentrationUI>();
        concentration.myTapRating = aTapRating;
        concentration.myOuterRing = HudImage("OuterRing", area.transform);
        concentration.myInnerRing = HudImage("InnerRing", area.transform);
        concentration.myCircle = HudImage("Circle", area.transform);

        area.SetActive(false);
        return concentration;
    }

    /// <summary>
    /// The pro-mode Controls panel under aHud (set it as Hud.myControlsHud): the charge button
    /// (hidden), the direction slider with its handle, and the slider's tutorial hint (hidden).
    /// Starts inactive; Hud.EnableControls shows it.
    /// </summary>
    public static Controls ControlsPart(Transform aHud)
    {
        GameObject panel = HudObject("Controls", aHud, Vector2.zero, new Vector2(1f, 1f));
        Controls controls = panel.AddComponent<Controls>();

        GameObject charge = HudObject("ChargeButton", panel.transform, new Vector2(0.8f, 0.05f), new Vector2(0.95f, 0.3f));
        Button button = charge.AddComponent<Button>();
        button.targetGraphic = charge.AddComponent<Image>();
        controls.myChargeButton = charge.AddComponent<ChargeButton>();
        button.onClick.AddPersistentListener(controls.myChargeButton, "onChargeButtonPressed");
        charge.SetActive(false);

        // The slider reads the pointer itself; its images take no raycasts, so taps under it
        // still reach the concentration touch area.
        GameObject sliderObject = HudObject("DirectionSlider", panel.transform, new Vector2(0.3f, 0.05f), new Vector2(0.7f, 0.2f));
        DirectionSlider slider = sliderObject.AddComponent<DirectionSlider>();
        Image handle = HudImage("Handle", sliderObject.transform);
        handle.raycastTarget = false;
        slider.mySliderHandle = handle.gameObject;
        slider.targetGraphic = handle;
        controls.myDirectionSlider = slider;

        GameObject hint = HudObject("SliderTutorialAnim", panel.transform, new Vector2(0.3f, 0.2f), new Vector2(0.7f, 0.35f));
        hint.AddComponent<Image>().sprite = new Sprite();
        hint.SetActive(false);
        controls.mySliderTutorialAnim = hint;

        panel.SetActive(false);
        return controls;
    }

    static GameObject HudObject(string aName, Transform aParent, Vector2 aAnchorMin, Vector2 aAnchorMax)
    {
        GameObject go = new GameObject(aName);
        RectTransform rect = go.AddComponent<RectTransform>();
        rect.anchorMin = aAnchorMin;
        rect.anchorMax = aAnchorMax;
        rect.sizeDelta = Vector2.zero;
        go.transform.SetParent(aParent, false);
        return go;
    }

    static Image HudImage(string aName, Transform aParent)
    {
        Image image = HudObject(aName, aParent, new Vector2(0.4f, 0.4f), new Vector2(0.6f, 0.6f)).AddComponent<Image>();
        image.sprite = new Sprite();
        image.raycastTarget = false;
        return image;
    }
}
