// Stand-in for Unity's GameObject and Component: components, activation, tags, Find, and SendMessage/BroadcastMessage by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        [NoClone] internal readonly List<Component> m_components = new List<Component>();
        [NoClone] internal Transform m_transform;
        [NoClone] internal bool m_activeSelf = true;
        [NoClone] internal int m_scene = -2;
        [NoClone] internal bool m_isAsset;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string aName) : this(aName, false, true) { }
        public GameObject(string aName, params Type[] aComponents) : this(aName, aComponents.Contains(typeof(RectTransform)), true)
        {
            foreach (Type t in aComponents)
            {
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
            }
        }
        internal GameObject(string aName, bool aRect, bool aRegister)
        {
            name = aName;
            m_transform = aRect ? new RectTransform() : new Transform();
            Attach(m_transform);
            if (aRegister) Engine.Register(this, Engine.s_activeScene);
        }

        internal void Attach(Component aComponent)
        {
            aComponent.m_gameObject = this;
            m_components.Add(aComponent);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_transform; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || !m_activeSelf) return false;
                Transform p = m_transform.m_parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool aValue)
        {
            if (m_activeSelf == aValue) return;
            bool was = activeInHierarchy;
            m_activeSelf = aValue;
            bool now = activeInHierarchy;
            if (was != now) Engine.ActivationChanged(this, now);
        }

        //-----------------------------------------------------------
        // components
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type aType)
        {
            if (aType == typeof(RectTransform))
            {
                if (!(m_transform is RectTransform)) m_transform.BecomeRect();
                return m_transform;
            }
            Component c = (Component)Activator.CreateInstance(aType, true);
            Attach(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type aType) { return m_components.FirstOrDefault(c => aType.IsInstanceOfType(c) && !c.m_destroyed); }
        public T[] GetComponents<T>() { return m_components.Where(c => c is T && !c.m_destroyed).Cast<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool aIncludeInactive) { return GetComponentsInChildren<T>(aIncludeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool aIncludeInactive) { return Descendants(this, aIncludeInactive).SelectMany(g => g.GetComponents<T>()).ToArray(); }

        internal static IEnumerable<GameObject> Descendants(GameObject aRoot, bool aIncludeInactive)
        {
            if (!aIncludeInactive && !aRoot.activeInHierarchy) yield break;
            yield return aRoot;
            foreach (Transform child in aRoot.m_transform.m_children.ToList())
            {
                foreach (GameObject g in Descendants(child.gameObject, aIncludeInactive)) yield return g;
            }
        }

        //-----------------------------------------------------------
        // messages
        public void SendMessage(string aMethod) { SendMessage(aMethod, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string aMethod, object aValue) { SendMessage(aMethod, aValue, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string aMethod, object aValue, SendMessageOptions aOptions)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in m_components.ToList())
                {
                    if (c is MonoBehaviour mb && !mb.m_destroyed) received |= Engine.Call(mb, aMethod, aValue, true);
                }
            }
            if (!received && aOptions == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + aMethod + " has no receiver!");
        }
        public void BroadcastMessage(string aMethod) { BroadcastMessage(aMethod, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string aMethod, object aValue) { BroadcastMessage(aMethod, aValue, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string aMethod, object aValue, SendMessageOptions aOptions)
        {
            // aOptions is ignored here: every object is sent DontRequireReceiver and nothing
            // checks whether anyone received the message, so a missing receiver is never logged.
            // Unity instead logs an error when RequireReceiver is given and no object receives it.
            foreach (GameObject g in Descendants(this, false).ToList()) g.SendMessage(aMethod, aValue, SendMessageOptions.DontRequireReceiver);
        }

        //-----------------------------------------------------------
        // find
        public static GameObject Find(string aName)
        {
            if (aName.Contains('/'))
            {
                string[] parts = aName.TrimStart('/').Split(new[] { '/' }, 2);
                GameObject root = Engine.LiveObjects().FirstOrDefault(g => g.m_transform.m_parent == null && g.name == parts[0] && g.activeInHierarchy);
                Transform t = root != null ? root.transform.Find(parts[1]) : null;
                return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
            }
            return Engine.LiveObjects().FirstOrDefault(g => g.name == aName && g.activeInHierarchy);
        }
        /// <summary>
        /// A tag that is not defined just gives null here, and an empty array in
        /// FindGameObjectsWithTag. Unity instead throws a UnityException for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string aTag) { return Engine.LiveObjects().FirstOrDefault(g => g.tag == aTag && g.activeInHierarchy); }
        public static GameObject[] FindGameObjectsWithTag(string aTag) { return Engine.LiveObjects().Where(g => g.tag == aTag && g.activeInHierarchy).ToArray(); }
    }

    public class Component : Object
    {
        [NoClone] internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.m_transform; } }
        public override string name { get { return m_gameObject != null ? m_gameObject.name : ""; } set { m_gameObject.name = value; } }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        [NoClone] internal bool m_awoken;
        [NoClone] internal bool m_onEnabled;
        [NoClone] internal bool m_started;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                Engine.EnabledChanged(this);
            }
        }
        public bool isActiveAndEnabled { get { return m_enabled && m_gameObject.activeInHierarchy; } }
    }
}
