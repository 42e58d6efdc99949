// Stand-in for Unity UI (UnityEngine.UI) and the event system: the components keep their state (text, sprite,
// fill, colour, sliders, input text, scroll position, canvas group); nothing is drawn. UnityEvents keep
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
        /// <summary>
        /// Only persistent listeners run on this event. This stub's argument-less UnityEvent has no
        /// AddListener, which Unity's UnityEvent has.
        /// </summary>
        public void Invoke() { InvokePersistent(null); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> aCall) { m_calls.Add(aCall); }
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
        public Vector2 delta;
        public PointerEventData(EventSystem aEventSystem) { }
    }
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData aEventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData aEventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData aEventData); }

    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        void OnEnable() { if (current == null) current = this; }
        void OnDisable() { if (current == this) current = null; }
        /// <summary>
        /// Empty here, so nothing becomes selected. In Unity this sets the event system's current
        /// selection and sends deselect and select events to the old and new objects.
        /// </summary>
        public void SetSelectedGameObject(GameObject aSelected) { }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Only value 1 is named. A new Canvas keeps renderMode 0, which in Unity is ScreenSpaceOverlay
    /// but has no name in this stub.
    /// </summary>
    public enum RenderMode { ScreenSpaceCamera = 1 }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public float planeDistance = 100f;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        /// <summary>
        /// Filled keeps Unity's value 3, but Simple, Sliced and Tiled (0 to 2) are not defined, so
        /// a new Image's type 0 has no name here.
        /// </summary>
        public enum Type { Filled = 3 }
        public Sprite sprite;
        public float fillAmount = 1f;
        public Type type;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        /// <summary>
        /// Empty here. In Unity, Select makes this object the event system's selected object.
        /// </summary>
        public virtual void Select() { }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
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
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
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
        public virtual void OnBeginDrag(PointerEventData aEventData) { }
        public virtual void OnDrag(PointerEventData aEventData) { }
        public virtual void OnEndDrag(PointerEventData aEventData) { }
    }

    public class Shadow : UIBehaviour { public Color effectColor = new Color(0f, 0f, 0f, 0.5f); }
    public class Outline : Shadow { }
}
