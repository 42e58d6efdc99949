// Stand-in for Unity UI (UnityEngine.UI) and the event system: the components keep their state (text, sprite,
// fill, colour, toggles, sliders, input text, scroll position, canvas group); nothing is drawn. UnityEvents keep
// their listeners and call them on Invoke.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEventBase
    {
        /// <summary>Listeners set in the scene: a target object and a public method name, copied by Instantiate.</summary>
        public List<PersistentCall> m_persistentCalls = new List<PersistentCall>();

        [Serializable]
        public class PersistentCall
        {
            public Object target;
            public string method;
            public object argument;
        }

        public void AddPersistentListener(Object aTarget, string aMethod, object aArgument = null)
        {
            m_persistentCalls.Add(new PersistentCall { target = aTarget, method = aMethod, argument = aArgument });
        }
        public int GetPersistentEventCount() { return m_persistentCalls.Count; }

        protected void InvokePersistent(object aArgument)
        {
            foreach (PersistentCall call in m_persistentCalls.ToArray())
            {
                if (call.target is MonoBehaviour mb && mb) Engine.Call(mb, call.method, call.argument ?? aArgument);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction> m_calls = new List<UnityAction>();
        public void AddListener(UnityAction aCall) { m_calls.Add(aCall); }
        public void RemoveListener(UnityAction aCall) { m_calls.Remove(aCall); }
        public void RemoveAllListeners() { m_calls.Clear(); }
        public void Invoke()
        {
            InvokePersistent(null);
            foreach (UnityAction call in m_calls.ToArray()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> aCall) { m_calls.Add(aCall); }
        public void RemoveListener(UnityAction<T0> aCall) { m_calls.Remove(aCall); }
        public void RemoveAllListeners() { m_calls.Clear(); }
        public void Invoke(T0 aArg)
        {
            InvokePersistent(aArg);
            foreach (UnityAction<T0> call in m_calls.ToArray()) call(aArg);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Vector2 delta;
        public Vector2 pressPosition;
        public int pointerId;
        public GameObject pointerPress;
        public PointerEventData(EventSystem aEventSystem) { }
    }
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData aEventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData aEventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData aEventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData aEventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData aEventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData aEventData); }

    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        void OnEnable() { if (current == null) current = this; }
        void OnDisable() { if (current == this) current = null; }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject aSelected) { currentSelectedGameObject = aSelected; }
    }
}

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public int sortingOrder;
        public bool overrideSorting;
        public float planeDistance = 100f;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public Material material;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
        public void SetAllDirty() { }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
        public TextAnchor alignment;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public Sprite sprite;
        public Sprite overrideSprite;
        public float fillAmount = 1f;
        public Type type;
        public FillMethod fillMethod;
        public bool preserveAspect;
        public void SetNativeSize() { }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        public bool IsInteractable() { return interactable; }
        public virtual void Select() { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject); }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        bool m_isOn;
        public bool isOn
        {
            get { return m_isOn; }
            set
            {
                if (m_isOn == value) return;
                m_isOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        float m_value;
        public float value
        {
            get { return m_value; }
            set
            {
                float v = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, minValue, maxValue);
                if (m_value == v) return;
                m_value = v;
                onValueChanged.Invoke(v);
            }
        }
        public float normalizedValue
        {
            get { return maxValue == minValue ? 0f : (m_value - minValue) / (maxValue - minValue); }
            set { this.value = Mathf.Lerp(minValue, maxValue, value); }
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        public int characterLimit;
        public Text textComponent;
        string m_text = "";
        public string text
        {
            get { return m_text; }
            set
            {
                string v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (m_text == v) return;
                m_text = v;
                if (textComponent != null) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;
        public bool inertia = true;
        public Vector2 velocity;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        Vector2 m_normalizedPosition;
        public Vector2 normalizedPosition
        {
            get { return m_normalizedPosition; }
            set
            {
                m_normalizedPosition = value;
                onValueChanged.Invoke(value);
            }
        }
        public float horizontalNormalizedPosition { get { return m_normalizedPosition.x; } set { normalizedPosition = new Vector2(value, m_normalizedPosition.y); } }
        public float verticalNormalizedPosition { get { return m_normalizedPosition.y; } set { normalizedPosition = new Vector2(m_normalizedPosition.x, value); } }
        public void StopMovement() { velocity = Vector2.zero; }
        public virtual void OnBeginDrag(PointerEventData aEventData) { }
        public virtual void OnDrag(PointerEventData aEventData) { }
        public virtual void OnEndDrag(PointerEventData aEventData) { }
    }

    public class Shadow : UIBehaviour { public Color effectColor = new Color(0f, 0f, 0f, 0.5f); }
    public class Outline : Shadow { }
    public class LayoutGroup : UIBehaviour { }
    public class HorizontalLayoutGroup : LayoutGroup { public float spacing; }
    public class VerticalLayoutGroup : LayoutGroup { public float spacing; }
    public class ContentSizeFitter : UIBehaviour { }
    public class Mask : UIBehaviour { }
}
