// Stand-in for the Unity player's core loop: the live objects, the MonoBehaviour life cycle called by method name
// (Awake, OnEnable, Start, FixedUpdate and the physics step, Update, LateUpdate, OnDisable, OnDestroy), coroutines,
// end-of-frame destruction and scene loading. EngineHost is what the host (the player stand-in or a test) drives it with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const int DontDestroyScene = -1;
        internal static int s_activeScene = 0;
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> s_destroyQueue = new List<(Object, float)>();
        internal static int s_building;
        internal static int? s_pendingScene;
        internal static AsyncOperation s_pendingOperation;
        internal static readonly Dictionary<int, Action> s_builders = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<GameObject> LiveObjects() { return s_objects.Where(g => !g.m_destroyed && !g.m_isAsset).ToList(); }

        internal static IEnumerable<Object> FindObjects(Type aType)
        {
            if (aType == typeof(GameObject)) return LiveObjects().Where(g => g.activeInHierarchy).Cast<Object>();
            return LiveObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.m_components)
                .Where(c => aType.IsInstanceOfType(c) && !c.m_destroyed && (!(c is Behaviour b) || b.m_enabled))
                .Cast<Object>();
        }

        internal static void Register(GameObject aRoot, int aScene)
        {
            foreach (GameObject g in GameObject.Descendants(aRoot, true))
            {
                g.m_scene = aScene;
                if (!s_objects.Contains(g)) s_objects.Add(g);
                foreach (Component c in g.m_components)
                {
                    if (c is MonoBehaviour mb && !s_behaviours.Contains(mb)) s_behaviours.Add(mb);
                }
            }
        }

        internal static void SetScene(GameObject aRoot, int aScene)
        {
            foreach (GameObject g in GameObject.Descendants(aRoot, true)) g.m_scene = aScene;
        }

        //-----------------------------------------------------------
        // life cycle
        internal static MethodInfo Method(Type aType, string aName)
        {
            lock (s_methods)
            {
                if (s_methods.TryGetValue((aType, aName), out var m)) return m;
                MethodInfo found = null;
                for (Type t = aType; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == aName && x.GetParameters().Length <= 1)
                        .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                }
                return s_methods[(aType, aName)] = found;
            }
        }

        /// <summary>Calls a method by name as Unity's messages do; returns whether a receiver existed.</summary>
        internal static bool Call(MonoBehaviour aTarget, string aName, object aArg = null, bool aPassArg = false)
        {
            MethodInfo m = Method(aTarget.GetType(), aName);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 1 ? new[] { aArg } : null;
            object result;
            try
            {
                result = m.Invoke(aTarget, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                if (EngineHost.ThrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return true;
            }
            // Any message method that returns an IEnumerator is run as a coroutine here, Awake and
            // Update included. In Unity only some messages, such as Start, can be coroutines.
            if (result is IEnumerator routine && aTarget) StartCoroutine(aTarget, routine);
            return true;
        }

        static bool Building(GameObject aObject) { return s_building > 0 || aObject.m_isAsset; }

        internal static void ComponentAdded(Component aComponent)
        {
            GameObject go = aComponent.gameObject;
            if (aComponent is MonoBehaviour mb && !go.m_isAsset && !s_behaviours.Contains(mb)) s_behaviours.Add(mb);
            if (!Building(go) && go.activeInHierarchy && aComponent is Behaviour b) Awaken(b);
        }

        static void Awaken(Behaviour aBehaviour)
        {
            if (aBehaviour.m_destroyed) return;
            if (!aBehaviour.m_awoken)
            {
                aBehaviour.m_awoken = true;
                if (aBehaviour is MonoBehaviour mb) Call(mb, "Awake");
            }
            if (aBehaviour.m_enabled && !aBehaviour.m_onEnabled && !aBehaviour.m_destroyed && aBehaviour.gameObject.activeInHierarchy)
            {
                aBehaviour.m_onEnabled = true;
                if (aBehaviour is MonoBehaviour mb) Call(mb, "OnEnable");
            }
        }

        static void Disable(Behaviour aBehaviour)
        {
            if (!aBehaviour.m_onEnabled) return;
            aBehaviour.m_onEnabled = false;
            if (aBehaviour is MonoBehaviour mb) Call(mb, "OnDisable");
        }

        /// <summary>Awake and OnEnable for every active object under aRoot (after Instantiate or a scene build).</summary>
        internal static void Wake(GameObject aRoot)
        {
            if (Building(aRoot)) return;
            foreach (GameObject g in GameObject.Descendants(aRoot, false).ToList())
            {
                foreach (Component c in g.m_components.ToList())
                {
                    if (c is Behaviour b && g.activeInHierarchy) Awaken(b);
                }
            }
        }

        internal static void ActivationChanged(GameObject aObject, bool aActive)
        {
            if (Building(aObject)) return;
            if (aActive)
            {
                Wake(aObject);
                return;
            }
            foreach (GameObject g in GameObject.Descendants(aObject, true).ToList())
            {
                foreach (Component c in g.m_components.ToList())
                {
                    if (c is Behaviour b)
                    {
                        Disable(b);
                        if (b is MonoBehaviour mb) StopCoroutines(mb, null);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour aBehaviour)
        {
            if (Building(aBehaviour.gameObject) || !aBehaviour.gameObject.activeInHierarchy) return;
            if (aBehaviour.m_enabled) Awaken(aBehaviour);
            else Disable(aBehaviour);
        }

        //-----------------------------------------------------------
        // destruction
        internal static void QueueDestroy(Object aObj, float aDelay)
        {
            s_destroyQueue.Add((aObj, Time.time + aDelay));
        }

        internal static void DestroyNow(Object aObj)
        {
            if (aObj.m_destroyed) return;
            if (aObj is GameObject go)
            {
                foreach (GameObject g in GameObject.Descendants(go, true).Reverse().ToList())
                {
                    foreach (Component c in g.m_components.ToList()) DestroyComponent(c);
                    g.m_destroyed = true;
                    s_objects.Remove(g);
                }
                Transform parent = go.transform.m_parent;
                if (parent != null) parent.m_children.Remove(go.transform);
                go.transform.m_parent = null;
            }
            else if (aObj is Component c)
            {
                // Destroying a Transform is silently ignored here. Unity refuses it with a logged
                // error.
                if (c is Transform) return;
                DestroyComponent(c);
                c.gameObject.m_components.Remove(c);
            }
            else
            {
                aObj.m_destroyed = true;
            }
        }

        static void DestroyComponent(Component aComponent)
        {
            if (aComponent.m_destroyed) return;
            if (aComponent is Behaviour b)
            {
                Disable(b);
                if (b.m_awoken && b is MonoBehaviour mb)
                {
                    Call(mb, "OnDestroy");
                }
            }
            aComponent.m_destroyed = true;
            if (aComponent is MonoBehaviour m)
            {
                s_behaviours.Remove(m);
                StopCoroutines(m, null);
            }
        }

        //-----------------------------------------------------------
        // coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour aOwner, IEnumerator aRoutine, Coroutine aParent = null)
        {
            if (aRoutine == null) throw new NullReferenceException("routine is null");
            Coroutine c = new Coroutine { m_owner = aOwner, m_routine = aRoutine, m_parent = aParent };
            if (!aOwner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + aOwner.name + "' is inactive!");
                c.m_done = true;
                return c;
            }
            s_coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour aOwner, IEnumerator aRoutine)
        {
            foreach (Coroutine c in s_coroutines.ToList())
            {
                if (ReferenceEquals(c.m_owner, aOwner) && (aRoutine == null || ReferenceEquals(c.m_routine, aRoutine))) c.m_stopped = true;
            }
        }

        /// <summary>Runs the routine to its next yield and records what it waits for.</summary>
        static void Advance(Coroutine aCoroutine)
        {
            if (aCoroutine.m_stopped || aCoroutine.m_done) return;
            bool more;
            try
            {
                more = aCoroutine.m_routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                aCoroutine.m_done = true;
                if (EngineHost.ThrowExceptions) throw;
                return;
            }
            if (!more)
            {
                aCoroutine.m_done = true;
                return;
            }
            object wait = aCoroutine.m_routine.Current;
            aCoroutine.m_waitFor = wait;
            if (wait is WaitForSeconds w) aCoroutine.m_resumeAt = Time.time + w.m_seconds;
            else if (wait is IEnumerator nested) aCoroutine.m_waitFor = StartCoroutine(aCoroutine.m_owner, nested, aCoroutine);
        }

        static bool Ready(Coroutine aCoroutine, bool aEndOfFrame)
        {
            object wait = aCoroutine.m_waitFor;
            if (wait is WaitForEndOfFrame) return aEndOfFrame;
            if (aEndOfFrame) return false;
            if (wait is WaitForSeconds) return Time.time >= aCoroutine.m_resumeAt;
            if (wait is Coroutine child) return child.m_done || child.m_stopped;
            if (wait is AsyncOperation op) return op.isDone;
            return true;
        }

        static void RunCoroutines(bool aEndOfFrame)
        {
            foreach (Coroutine c in s_coroutines.ToList())
            {
                if (c.m_stopped || c.m_done || !c.m_owner || !c.m_owner.gameObject.activeInHierarchy) continue;
                if (c.m_waitFor is Coroutine child && child.m_parent == c && !child.m_done && !child.m_stopped) continue;
                if (Ready(c, aEndOfFrame)) Advance(c);
            }
            s_coroutines.RemoveAll(c => c.m_done || c.m_stopped || !c.m_owner);
        }

        //-----------------------------------------------------------
        // the frame
        static IEnumerable<MonoBehaviour> Running()
        {
            return s_behaviours.ToList().Where(b => !b.m_destroyed && b.m_enabled && b.m_awoken && b.gameObject.activeInHierarchy);
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour b in Running().Where(x => !x.m_started).ToList())
                {
                    if (b.m_started || !b.isActiveAndEnabled || b.m_destroyed) continue;
                    b.m_started = true;
                    any = true;
                    Call(b, "Start");
                }
            }
        }

        static void Each(string aMethod)
        {
            foreach (MonoBehaviour b in Running().Where(x => x.m_started).ToList())
            {
                if (!b.m_destroyed && b.isActiveAndEnabled) Call(b, aMethod);
            }
        }

        static float s_fixedAccumulator;

        internal static void Frame(float aDeltaTime)
        {
            Time.BeginFrame(aDeltaTime);
            Input.BeginFrame();
            RunStarts();
            s_fixedAccumulator += Time.deltaTime;
            // There is no cap on fixed steps in this stub. One long frame runs every whole step it
            // covers, for example a 1 s frame at a fixed step of 0.02 s runs 50 steps. Unity
            // limits this through Time.maximumDeltaTime.
            while (s_fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                s_fixedAccumulator -= Time.fixedDeltaTime;
                Time.s_inFixed = true;
                Each("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Time.s_inFixed = false;
            }
            Each("Update");
            RunCoroutines(false);
            Each("LateUpdate");
            RunCoroutines(true);
            ProcessDestroys();
            ProcessSceneLoad();
        }

        static void ProcessDestroys()
        {
            foreach (var item in s_destroyQueue.Where(d => d.at <= Time.time).ToList())
            {
                s_destroyQueue.Remove(item);
                DestroyNow(item.obj);
            }
        }

        //-----------------------------------------------------------
        // scenes
        internal static void ProcessSceneLoad()
        {
            if (!s_pendingScene.HasValue) return;
            int index = s_pendingScene.Value;
            AsyncOperation op = s_pendingOperation;
            s_pendingScene = null;
            s_pendingOperation = null;
            LoadSceneNow(index);
            op?.Complete();
        }

        internal static void LoadSceneNow(int aIndex)
        {
            if (!s_builders.TryGetValue(aIndex, out Action builder)) throw new InvalidOperationException("Scene with build index " + aIndex + " is not in the build.");
            foreach (GameObject root in LiveObjects().Where(g => g.transform.m_parent == null && g.m_scene != DontDestroyScene).ToList())
            {
                DestroyNow(root);
            }
            s_destroyQueue.RemoveAll(d => d.obj.m_destroyed);
            s_activeScene = aIndex;
            List<GameObject> before = s_objects.ToList();
            s_building++;
            try
            {
                builder();
            }
            finally
            {
                s_building--;
            }
            foreach (GameObject root in s_objects.Except(before).Where(g => g.transform.m_parent == null && !g.m_isAsset).ToList())
            {
                Wake(root);
            }
            SceneManager.RaiseSceneLoaded(new Scene(aIndex), LoadSceneMode.Single);
        }
    }

    /// <summary>What the host (the player stand-in, or a test) drives the engine with: scene builders, frames, input.</summary>
    public static class EngineHost
    {
        /// <summary>When set, an exception in a script is thrown on to the host instead of only being logged.</summary>
        public static bool ThrowExceptions;

        /// <summary>Registers the code that builds the objects of the scene with this build index.</summary>
        public static void SetSceneBuilder(int aBuildIndex, Action aBuilder) { Engine.s_builders[aBuildIndex] = aBuilder; }

        /// <summary>Loads a scene at once, as the player does with the first scene in the build.</summary>
        public static void LoadScene(int aBuildIndex) { Engine.LoadSceneNow(aBuildIndex); }

        /// <summary>Runs aBuild with awakening held back, then wakes what it made, as a scene load does.</summary>
        public static void Build(Action aBuild)
        {
            List<GameObject> before = Engine.s_objects.ToList();
            Engine.s_building++;
            try { aBuild(); }
            finally { Engine.s_building--; }
            foreach (GameObject root in Engine.s_objects.Except(before).Where(g => g.transform.m_parent == null && !g.m_isAsset).ToList())
            {
                Engine.Wake(root);
            }
        }

        /// <summary>Makes a GameObject hierarchy a prefab asset: out of every scene, never awake, only instantiated.</summary>
        public static GameObject Prefab(GameObject aRoot)
        {
            foreach (GameObject g in GameObject.Descendants(aRoot, true))
            {
                g.m_isAsset = true;
                Engine.s_objects.Remove(g);
                foreach (Component c in g.m_components)
                {
                    if (c is MonoBehaviour mb) Engine.s_behaviours.Remove(mb);
                }
            }
            return aRoot;
        }

        /// <summary>Runs one frame of aDeltaTime seconds (unscaled).</summary>
        public static void Step(float aDeltaTime) { Engine.Frame(aDeltaTime); }

        /// <summary>Runs frames at Application.targetFrameRate (30 when unset) for aSeconds of unscaled time.</summary>
        public static void Run(float aSeconds)
        {
            float dt = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            int frames = Mathf.CeilToInt(aSeconds / dt - 0.0001f);
            for (int i = 0; i < frames; i++) Engine.Frame(dt);
        }

        /// <summary>Sends OnApplicationPause to every running script, as the player does when the app goes to the background.</summary>
        public static void Pause(bool aPaused)
        {
            foreach (MonoBehaviour b in Engine.s_behaviours.ToList().Where(x => !x.m_destroyed && x.m_awoken)) Engine.Call(b, "OnApplicationPause", aPaused);
        }

        /// <summary>Sends OnApplicationQuit to every script and saves PlayerPrefs, as the player does on exit.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in Engine.s_behaviours.ToList().Where(x => !x.m_destroyed && x.m_awoken)) Engine.Call(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>Destroys every object, the kept ones too, and starts time again: a fresh player for the next test.</summary>
        public static void Reset()
        {
            foreach (GameObject g in Engine.s_objects.ToList().Where(x => x.transform.m_parent == null)) Engine.DestroyNow(g);
            Engine.s_objects.Clear();
            Engine.s_behaviours.Clear();
            Engine.s_pendingScene = null;
            Engine.s_activeScene = 0;
            Time.Reset();
            PlayerPrefs.Reload();
        }

        /// <summary>Holds the primary pointer down or lets it go at a screen position (Input.GetMouseButton*, mousePosition).</summary>
        public static void SetPointer(bool aDown, Vector3 aPosition)
        {
            Input.s_mouseNext = aDown;
            Input.mousePosition = aPosition;
        }
        public static void SetScreenSize(int aWidth, int aHeight) { Screen.SetResolution(aWidth, aHeight, true); }
        public static void SetSystemLanguage(SystemLanguage aLanguage) { Application.systemLanguage = aLanguage; }
        /// <summary>The app's data folder; the player makes it before the first scene, as a device has it.</summary>
        public static void SetPersistentDataPath(string aPath) { System.IO.Directory.CreateDirectory(aPath); Application.persistentDataPath = aPath; PlayerPrefs.Reload(); }
    }
}
