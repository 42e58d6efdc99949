// Stand-in for the Unity editor's scene and prefab assets: what the scene builders share (UI objects, screens, prefabs,
// and the filling of unset inspector references with blank objects and placeholder assets, as a wired prefab has them).
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>A UI child object (with a RectTransform) under aParent.</summary>
    public static GameObject UI(Transform aParent, string aName)
    {
        GameObject go = new GameObject(aName);
        go.AddComponent<RectTransform>();
        if (aParent != null) go.transform.SetParent(aParent, false);
        return go;
    }

    /// <summary>A UI child object carrying a T; a Selectable gets its Image as target graphic, as the editor makes it.</summary>
    public static T UI<T>(Transform aParent, string aName) where T : Component
    {
        return (T)AddWidget(UI(aParent, aName), typeof(T));
    }

    static Component AddWidget(GameObject aObject, Type aType)
    {
        if (typeof(Transform).IsAssignableFrom(aType)) return aObject.transform;
        Component c = aObject.AddComponent(aType);
        if (c is Selectable s) s.targetGraphic = aObject.AddComponent<Image>();
        return c;
    }

    /// <summary>A text label whose LocalizedText fills it from the text database.</summary>
    public static Text Label(Transform aParent, string aKey)
    {
        Text text = UI<Text>(aParent, aKey);
        text.gameObject.AddComponent<LocalizedText>().myKey = aKey;
        return text;
    }

    /// <summary>A button with a text label under it, as menu buttons are made.</summary>
    public static GameObject Button(Transform aParent, string aName)
    {
        GameObject go = UI<Button>(aParent, aName).gameObject;
        UI<Text>(go.transform, "Text");
        return go;
    }

    /// <summary>
    /// Fills aComponent's unset inspector fields (public or [SerializeField]) of engine types: a blank child object
    /// carrying the component for GameObject/Transform/component fields, a blank nameless placeholder for asset fields (Sprite,
    /// AudioClip, Material, ...). Arrays, lists and fields of the game's own types are left to the builder.
    /// </summary>
    public static T Fill<T>(T aComponent) where T : Component
    {
        for (Type t = aComponent.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                Type type = f.FieldType;
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                if (type.Assembly != typeof(GameObject).Assembly || !typeof(UnityEngine.Object).IsAssignableFrom(type) || type.IsAbstract) continue;
                if (f.GetValue(aComponent) != null) continue;
                object value;
                if (type == typeof(GameObject)) value = UI(aComponent.transform, f.Name);
                else if (typeof(Component).IsAssignableFrom(type)) value = AddWidget(UI(aComponent.transform, f.Name), type);
                else value = Activator.CreateInstance(type, true);
                f.SetValue(aComponent, value);
            }
        }
        return aComponent;
    }

    /// <summary>aCount blank placeholders of an asset type (sprites, clips); blank art has no name.</summary>
    public static T[] Assets<T>(int aCount) where T : UnityEngine.Object, new()
    {
        T[] list = new T[aCount];
        for (int i = 0; i < aCount; i++) list[i] = new T();
        return list;
    }

    /// <summary>A prefab asset: a root object carrying T, filled after aSetup has set the references whose identity matters.</summary>
    public static GameObject Prefab<T>(string aName, Action<T> aSetup = null) where T : Component
    {
        GameObject go = new GameObject(aName);
        T c = go.AddComponent<T>();
        aSetup?.Invoke(c);
        Fill(c);
        return EngineHost.Prefab(go);
    }

    /// <summary>A list row's root: a UI object whose Image is the row's background.</summary>
    static void RowBackground(Component aRow)
    {
        aRow.gameObject.AddComponent<RectTransform>();
        aRow.gameObject.AddComponent<Image>();
    }

    /// <summary>A screen root under aCanvas: DeactivateOnTimer (UIManager only broadcasts the close), a CanvasGroup for input focus.</summary>
    public static GameObject Screen(Transform aCanvas, string aName, bool aActive = false)
    {
        GameObject go = UI(aCanvas, aName);
        go.AddComponent<DeactivateOnTimer>();
        go.AddComponent<CanvasGroup>();
        go.SetActive(aActive);
        return go;
    }

    /// <summary>A screen root carrying T, filled after aSetup.</summary>
    public static T Screen<T>(Transform aCanvas, string aName, Action<T> aSetup = null) where T : Component
    {
        T c = Screen(aCanvas, aName).AddComponent<T>();
        aSetup?.Invoke(c);
        return Fill(c);
    }
}
