// Stand-in for Unity's static services: Time and Input (set by the host), Application, Screen, QualitySettings,
// PlayerPrefs (kept in a file under persistentDataPath), Resources (TextAssets from the game's Resources folder, blank
// placeholders for other assets), Debug (a printed line each), the scene manager and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        static float s_deltaTime;
        internal static bool s_inFixed;
        public static float deltaTime { get { return s_inFixed ? fixedDeltaTime : s_deltaTime; } }
        /// <summary>
        /// No smoothing is done here: this is the last frame's scaled delta, whereas Unity gives a
        /// smoothed value.
        /// </summary>
        public static float smoothDeltaTime { get { return s_deltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float aUnscaled)
        {
            s_deltaTime = aUnscaled * timeScale;
            time += s_deltaTime;
            unscaledTime += aUnscaled;
            // Advances only by the host's frame step, so it stays fixed within a frame, unlike
            // Unity, which reads the real clock on each call.
            realtimeSinceStartup += aUnscaled;
            frameCount++;
        }

        internal static void Reset()
        {
            time = unscaledTime = realtimeSinceStartup = s_deltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public static class Input
    {
        internal static bool s_mouseNext, s_mouse, s_mouseWas;
        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }
        /// <summary>
        /// Only button 0 can read as pressed in this stub, and other button numbers always give
        /// false, unlike Unity, which tracks them too.
        /// </summary>
        public static bool GetMouseButton(int aButton) { return aButton == 0 && s_mouse; }
        public static bool GetMouseButtonDown(int aButton) { return aButton == 0 && s_mouse && !s_mouseWas; }
        public static bool GetMouseButtonUp(int aButton) { return aButton == 0 && !s_mouse && s_mouseWas; }

        internal static void BeginFrame()
        {
            s_mouseWas = s_mouse;
            s_mouse = s_mouseNext;
        }
    }

    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, LinuxPlayer = 13 }
    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "skijump-data");
        public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
        /// <summary>
        /// Fixed values whatever machine runs the code, whereas Unity reports the running platform
        /// and the build's identifier.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string identifier { get { return "com.skijump.game"; } }
        /// <summary>
        /// Only logs the address, whereas Unity opens it.
        /// </summary>
        public static void OpenURL(string aUrl) { Debug.Log("[Application] OpenURL " + aUrl); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static int sleepTimeout { get; set; }
        public static void SetResolution(int aWidth, int aHeight, bool aFullscreen)
        {
            // The fullscreen flag is ignored, and only the size is stored.
            width = aWidth;
            height = aHeight;
        }
    }

    public static class QualitySettings
    {
        static int s_level = 2;
        public static float shadowDistance { get; set; } = 50f;
        public static int GetQualityLevel() { return s_level; }
        /// <summary>
        /// Only the index is stored, and no setting such as shadowDistance changes, whereas Unity
        /// switches to that level's settings.
        /// </summary>
        public static void SetQualityLevel(int aIndex, bool aApplyExpensiveChanges) { s_level = aIndex; }
    }

    public static class RenderSettings
    {
        public static float fogDensity { get; set; }
    }

    //-----------------------------------------------------------
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> s_values;
        static string s_path;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (s_values == null || s_path != FilePath)
                {
                    s_path = FilePath;
                    s_values = File.Exists(s_path)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(s_path))
                        : new Dictionary<string, JsonElement>();
                }
                return s_values;
            }
        }

        internal static void Reload() { s_values = null; }

        public static bool HasKey(string aKey) { return Values.ContainsKey(aKey); }
        public static void SetInt(string aKey, int aValue) { Values[aKey] = JsonSerializer.SerializeToElement(aValue); }
        public static void SetFloat(string aKey, float aValue) { Values[aKey] = JsonSerializer.SerializeToElement(aValue); }
        public static void SetString(string aKey, string aValue) { Values[aKey] = JsonSerializer.SerializeToElement(aValue); }
        public static int GetInt(string aKey, int aDefault = 0)
        {
            // Numbers carry no type here, so a whole value set with SetFloat reads back through
            // GetInt, whereas Unity keeps each key's type and gives the default on a mismatch.
            return Values.TryGetValue(aKey, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : aDefault;
        }
        public static float GetFloat(string aKey, float aDefault = 0f)
        {
            return Values.TryGetValue(aKey, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : aDefault;
        }
        public static string GetString(string aKey, string aDefault = "")
        {
            return Values.TryGetValue(aKey, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : aDefault;
        }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    //-----------------------------------------------------------
    public class TextAsset : Object
    {
        readonly string m_text;
        public TextAsset() { m_text = ""; }
        public TextAsset(string aText) { m_text = aText; }
        public string text { get { return m_text; } }
    }

    public static class Resources
    {
        static readonly string[] s_textExtensions = { ".txt", ".csv", ".json", ".bytes", ".xml", ".html", ".yaml" };

        /// <summary>The game's Resources folder, copied beside the assemblies.</summary>
        public static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string aPath) where T : Object { return (T)Load(aPath, typeof(T)); }
        public static Object Load(string aPath, Type aType)
        {
            if (aType == typeof(TextAsset) || aType == typeof(Object))
            {
                string file = s_textExtensions.Select(e => Path.Combine(Folder, aPath + e)).FirstOrDefault(File.Exists);
                if (file != null) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(aPath) };
                if (aType == typeof(TextAsset)) return null;
            }
            // other assets: a blank placeholder of the asked type
            Object placeholder = (Object)Activator.CreateInstance(aType == typeof(Object) ? typeof(TextAsset) : aType, true);
            placeholder.name = Path.GetFileName(aPath);
            return placeholder;
        }
    }

    //-----------------------------------------------------------
    public static class Debug
    {
        public static void Log(object aMessage) { Console.WriteLine(aMessage); }
        public static void LogError(object aMessage) { Console.WriteLine("Error: " + aMessage); }
        public static void LogException(Exception aException) { Console.WriteLine("Exception: " + aException); }
    }

    //-----------------------------------------------------------
    // inspector attributes
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float aMin, float aMax) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string aHeader) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ColorUsageAttribute : Attribute
    {
        public ColorUsageAttribute(bool aShowAlpha, bool aHdr, float aMinBrightness, float aMaxBrightness, float aMinExposure, float aMaxExposure) { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        readonly int m_index;
        internal Scene(int aIndex) { m_index = aIndex; }
        public int buildIndex { get { return m_index; } }
    }

    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene(Engine.s_activeScene); }

        /// <summary>The load takes effect at the end of the frame, as in the player.</summary>
        public static void LoadScene(int aBuildIndex) { LoadScene(aBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(int aBuildIndex, LoadSceneMode aMode)
        {
            Engine.s_pendingScene = aBuildIndex;
            Engine.s_pendingOperation = null;
        }
        public static AsyncOperation LoadSceneAsync(int aBuildIndex)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.s_pendingScene = aBuildIndex;
            Engine.s_pendingOperation = op;
            return op;
        }

        internal static void RaiseSceneLoaded(Scene aScene, LoadSceneMode aMode) { sceneLoaded?.Invoke(aScene, aMode); }
    }
}

namespace UnityEngine
{
    /// <summary>Stand-in for Unity's data assets: a plain object with a name, made with CreateInstance.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }
}
