// Stand-in for the Unity player's running of the game: the build's scene list, the first scene, the frame loop on
// simulated time, taps as the event system delivers them to a button's persistent listener, and a text view of the UI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class PlayerHost
{
    /// <summary>Starts the player afresh: the scene list, the boot scene, frames until the main menu is up.</summary>
    public static void Boot(string aDataDir, SystemLanguage aLanguage)
    {
        EngineHost.Reset();
        ResetGameStatics();
        EngineHost.SetPersistentDataPath(aDataDir);
        EngineHost.SetSystemLanguage(aLanguage);
        EngineHost.SetSceneBuilder(0, Scenes.Boot);
        EngineHost.SetSceneBuilder(1, Scenes.FrontEnd);
        EngineHost.SetSceneBuilder(2, Scenes.Game);
        EngineHost.LoadScene(0);
        // one scene per hill, at the hill's trackSceneID
        foreach (Track track in TrackData.Instance().GetTracks())
        {
            Track hill = track;
            EngineHost.SetSceneBuilder(hill.trackSceneID, () => Scenes.Hill(hill));
        }
        for (int frame = 0; frame < 300 && !MenuUp(); frame++) EngineHost.Step(1f / 30f);
        if (!MenuUp()) throw new InvalidOperationException("The main menu did not come up.");
        Wait(1f); // the menu's fade in
    }

    /// <summary>The game's static fields as a new process has them: cleared, then their initializers run again.</summary>
    static void ResetGameStatics()
    {
        foreach (Type type in typeof(GameManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsLiteral && !f.IsInitOnly))
            {
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
            if (type.TypeInitializer == null) continue;
            // reflection won't run a type initializer twice; a call to it from IL does
            DynamicMethod rerun = new DynamicMethod("Rerun", null, Type.EmptyTypes, type.Module, true);
            ILGenerator il = rerun.GetILGenerator();
            il.Emit(OpCodes.Call, type.TypeInitializer);
            il.Emit(OpCodes.Ret);
            rerun.Invoke(null, null);
        }
    }

    /// <summary>The main menu and its menu bar are shown (UIFEManager has started).</summary>
    static bool MenuUp()
    {
        return UIFEManager.hasInstance()
            && UIFEManager.Instance().myScreens[(int)UIFEManager.Screen.MAIN_MENU].activeInHierarchy
            && UIFEManager.Instance().myScreens[(int)UIFEManager.Screen.TOP_BAR_INFORMATION].activeInHierarchy;
    }

    /// <summary>
    /// What the event system does with a button's persistent listener: calls the public method on the active object
    /// that carries the component, the argument converted to the parameter's type. A property name sets it (typing
    /// into an InputField: "InputField.text Name").
    /// </summary>
    public static void Tap(string aComponentMethod, string aArgument = null)
    {
        int dot = aComponentMethod.LastIndexOf('.');
        string type = aComponentMethod.Substring(0, dot), name = aComponentMethod.Substring(dot + 1);
        MonoBehaviour target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == type);
        if (target == null) throw new InvalidOperationException("Nothing active carries " + type + " to tap.");
        int arity = aArgument == null ? 0 : 1;
        MethodInfo method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => (m.Name == name || m.Name == "set_" + name) && m.GetParameters().Length == arity);
        if (method == null) throw new InvalidOperationException(type + " has no public " + name + " taking " + arity + " argument(s).");
        object[] args = arity == 0 ? null : new[] { Convert(aArgument, method.GetParameters()[0].ParameterType) };
        Debug.Log("[Player] tap " + aComponentMethod + (aArgument != null ? " " + aArgument : ""));
        try
        {
            method.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            // as in the player: the exception is logged and the game goes on
            Debug.LogException(e.InnerException);
            if (EngineHost.ThrowExceptions) throw e.InnerException;
        }
    }

    static object Convert(string aValue, Type aType)
    {
        if (aType.IsEnum) return Enum.Parse(aType, aValue, true);
        return System.Convert.ChangeType(aValue, aType, CultureInfo.InvariantCulture);
    }

    /// <summary>Runs frames at Application.targetFrameRate for aSeconds of simulated time.</summary>
    public static void Wait(float aSeconds)
    {
        EngineHost.Run(aSeconds);
    }

    /// <summary>
    /// The active scene, the active screens, the text their active Text components show and the name of each named
    /// picture their active Images show (the nations' flags; other art is blank and nameless).
    /// </summary>
    public static string Show()
    {
        StringBuilder text = new StringBuilder();
        text.AppendLine("scene " + SceneManager.GetActiveScene().buildIndex);
        List<GameObject> screens = UnityEngine.Object.FindObjectsOfType<UIManager>().SelectMany(m => m.myScreens).Where(s => s && s.activeInHierarchy).ToList();
        if (Hud.Instance() && Hud.Instance().gameObject.activeInHierarchy) screens.Add(Hud.Instance().gameObject);
        foreach (GameObject screen in screens)
        {
            text.AppendLine("screen " + screen.name);
            foreach (Graphic shown in screen.GetComponentsInChildren<Graphic>().Where(g => g.enabled))
            {
                if (shown is Text label && label.text != "") text.AppendLine("  " + label.name + ": " + label.text);
                if (shown is Image image && image.sprite && image.sprite.name != "") text.AppendLine("  " + image.name + ": [" + image.sprite.name + "]");
            }
        }
        return text.ToString();
    }
}
