// Stand-in for Unity's object model: UnityEngine.Object with destroyed-is-null semantics, Instantiate (hierarchy clone with
// references remapped into the clone), Destroy, DontDestroyOnLoad and FindObjectOfType(s).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Marks engine fields that Instantiate must not copy (hierarchy links, run-time state).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class NoCloneAttribute : Attribute { }

    public class Object
    {
        static int s_nextId = 1;
        [NoClone] internal bool m_destroyed;
        [NoClone] internal int m_id = s_nextId++;
        [NoClone] string m_name = "";

        public virtual string name { get { return m_name; } set { m_name = value; } }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object aObj) { return ReferenceEquals(aObj, null) || aObj.m_destroyed; }
        public static implicit operator bool(Object aObj) { return !IsNull(aObj); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object aOther) { return aOther is Object o ? this == o : (aOther == null && IsNull(this)); }
        public override int GetHashCode() { return m_id; }

        //-----------------------------------------------------------
        // Instantiate
        public static T Instantiate<T>(T aOriginal) where T : Object { return (T)Clone(aOriginal, null); }
        public static T Instantiate<T>(T aOriginal, Transform aParent) where T : Object { return (T)Clone(aOriginal, aParent); }

        static Object Clone(Object aOriginal, Transform aParent)
        {
            if (IsNull(aOriginal)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = aOriginal as GameObject ?? (aOriginal as Component)?.gameObject;
            if (source == null)
            {
                // a plain asset (material, sprite, ...): copy its fields
                Object copy = (Object)Activator.CreateInstance(aOriginal.GetType(), true);
                Cloner.CopyFields(aOriginal, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                copy.name = aOriginal.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = Cloner.CloneHierarchy(source, map);
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component) Cloner.CopyFields(pair.Key, pair.Value, map);
            }
            clone.name = source.name + "(Clone)";
            if (aParent != null) clone.transform.SetParent(aParent, false);
            Engine.Register(clone, aParent != null ? aParent.gameObject.m_scene : Engine.s_activeScene);
            Engine.Wake(clone);
            return aOriginal is GameObject ? clone : (Object)map[aOriginal];
        }

        //-----------------------------------------------------------
        // Destroy
        public static void Destroy(Object aObj) { Destroy(aObj, 0f); }
        public static void Destroy(Object aObj, float aDelay)
        {
            if (IsNull(aObj)) return;
            Engine.QueueDestroy(aObj, aDelay);
        }
        public static void DestroyImmediate(Object aObj) { if (!IsNull(aObj)) Engine.DestroyNow(aObj); }

        public static void DontDestroyOnLoad(Object aTarget)
        {
            GameObject go = aTarget as GameObject ?? (aTarget as Component)?.gameObject;
            if (go == null) return;
            Transform root = go.transform.root;
            // A child object is left in its scene with no message here, whereas Unity logs a
            // warning that DontDestroyOnLoad only works for root objects.
            if (root != go.transform) return; // Unity only moves root objects
            Engine.SetScene(go, Engine.DontDestroyScene);
        }

        //-----------------------------------------------------------
        // Find
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type aType) { return Engine.FindObjects(aType).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindObjects(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type aType) { return Engine.FindObjects(aType).ToArray(); }
    }

    //-----------------------------------------------------------
    // Instantiate's copy: serialized fields of scripts (public or [SerializeField]), all fields of engine types,
    // references into the cloned hierarchy pointed at the clone's parts.
    internal static class Cloner
    {
        static readonly Assembly s_engine = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        internal static GameObject CloneHierarchy(GameObject aSource, Dictionary<object, object> aMap)
        {
            GameObject go = new GameObject(aSource.name, aSource.transform is RectTransform, false);
            go.m_activeSelf = aSource.m_activeSelf;
            go.tag = aSource.tag;
            aMap[aSource] = go;
            Transform st = aSource.transform, dt = go.transform;
            aMap[st] = dt;
            dt.m_localPosition = st.m_localPosition;
            dt.m_localRotation = st.m_localRotation;
            dt.m_localScale = st.m_localScale;
            foreach (Component c in aSource.m_components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                aMap[c] = copy;
            }
            foreach (Transform child in st.m_children)
            {
                GameObject childCopy = CloneHierarchy(child.gameObject, aMap);
                childCopy.transform.m_parent = dt;
                dt.m_children.Add(childCopy.transform);
            }
            return go;
        }

        static FieldInfo[] Fields(Type aType)
        {
            lock (s_fields)
            {
                if (s_fields.TryGetValue(aType, out var list)) return list;
                var result = new List<FieldInfo>();
                for (Type t = aType; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsDefined(typeof(NoCloneAttribute)) || f.IsNotSerialized || f.IsInitOnly && t.Assembly != s_engine) continue;
                        bool engine = t.Assembly == s_engine;
                        if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                        // Backing fields of auto-properties are always skipped here, even ones
                        // marked [field: SerializeField], which Unity serializes and so would copy
                        // on Instantiate.
                        if (!engine && f.Name.Contains("k__BackingField")) continue;
                        if (!engine && !Serializable(f.FieldType)) continue;
                        result.Add(f);
                    }
                }
                return s_fields[aType] = result.ToArray();
            }
        }

        static bool Serializable(Type aType)
        {
            if (aType.IsArray) return Serializable(aType.GetElementType());
            if (aType.IsGenericType && aType.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(aType.GetGenericArguments()[0]);
            if (aType.IsPrimitive || aType.IsEnum || aType == typeof(string) || typeof(Object).IsAssignableFrom(aType)) return true;
            if (aType.Assembly == s_engine) return true;
            return aType.IsDefined(typeof(SerializableAttribute)) && !typeof(Delegate).IsAssignableFrom(aType) && !aType.IsGenericType;
        }

        internal static void CopyFields(object aSource, object aTarget, Dictionary<object, object> aMap)
        {
            foreach (FieldInfo f in Fields(aSource.GetType()))
            {
                f.SetValue(aTarget, CloneValue(f.GetValue(aSource), aMap));
            }
        }

        static object CloneValue(object aValue, Dictionary<object, object> aMap)
        {
            if (aValue == null) return null;
            if (aValue is Object o) return aMap.TryGetValue(o, out var mapped) ? mapped : o;
            Type t = aValue.GetType();
            if (t.IsPrimitive || t.IsEnum || aValue is string || aValue is Delegate) return aValue;
            if (aValue is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), aMap), i);
                return copy;
            }
            if (aValue is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(CloneValue(item, aMap));
                return copy;
            }
            if (t.IsValueType && t.Assembly == s_engine) return aValue;
            if (t.IsDefined(typeof(SerializableAttribute)) && t.Assembly != typeof(object).Assembly)
            {
                object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(aValue, copy, aMap);
                return copy;
            }
            return aValue;
        }
    }
}
