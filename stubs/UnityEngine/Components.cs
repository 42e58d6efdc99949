// Stand-in for Unity's rendering, audio, animation, video and physics components and assets. Nothing is drawn,
// heard or simulated: each keeps what is set on it (AudioSource.isPlaying is true after Play until Stop), a Rigidbody
// does not move, and Physics.Raycast finds no geometry (the hill meshes and PhysX are the engine's).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    //-----------------------------------------------------------
    // assets: blank placeholders that keep their values
    public class Texture : Object
    {
        public int width = 1;
        public int height = 1;
    }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public class Texture2D : Texture
    {
        Color[] m_pixels = new Color[1];
        public Texture2D(int aWidth, int aHeight) : this(aWidth, aHeight, TextureFormat.RGBA32, false) { }
        public Texture2D(int aWidth, int aHeight, TextureFormat aFormat, bool aMipChain) { width = aWidth; height = aHeight; m_pixels = new Color[Math.Max(1, aWidth * aHeight)]; }
        public Texture2D() { }
        public void SetPixel(int aX, int aY, Color aColor) { if (aX >= 0 && aY >= 0 && aX < width && aY < height) m_pixels[aY * width + aX] = aColor; }
        public Color GetPixel(int aX, int aY) { return aX >= 0 && aY >= 0 && aX < width && aY < height ? m_pixels[aY * width + aX] : Color.clear; }
        /// <summary>Reads the screen into the texture: nothing is drawn here, so the pixels come out black.</summary>
        public void ReadPixels(Rect aSource, int aDestX, int aDestY)
        {
            for (int y = 0; y < (int)aSource.height; y++)
                for (int x = 0; x < (int)aSource.width; x++) SetPixel(aDestX + x, aDestY + y, Color.black);
        }
        public void Apply() { }
    }
    public class RenderTexture : Texture
    {
        public RenderTexture(int aWidth, int aHeight, int aDepth) { width = aWidth; height = aHeight; }
        public RenderTexture() { }
    }
    public class Sprite : Object
    {
        public Texture2D texture = new Texture2D();
        public Rect rect = new Rect(0, 0, 1, 1);
    }
    public class Mesh : Object { }
    public class AudioClip : Object
    {
        public float length = 1f;
    }
    public class Shader : Object
    {
        public static Shader Find(string aName) { return new Shader { name = aName }; }
    }
    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public int renderQueue = 2000;
        readonly Dictionary<string, object> m_values = new Dictionary<string, object>();
        public Material() { }
        public Material(Shader aShader) { shader = aShader; name = aShader != null ? aShader.name : ""; }
        public Material(Material aSource) { shader = aSource.shader; mainTexture = aSource.mainTexture; name = aSource.name; foreach (var v in aSource.m_values) m_values[v.Key] = v.Value; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string aName, Color aValue) { m_values[aName] = aValue; }
        public Color GetColor(string aName) { return m_values.TryGetValue(aName, out var v) ? (Color)v : Color.white; }
        public void SetFloat(string aName, float aValue) { m_values[aName] = aValue; }
        public float GetFloat(string aName) { return m_values.TryGetValue(aName, out var v) ? Convert.ToSingle(v) : 0f; }
        public void SetInt(string aName, int aValue) { m_values[aName] = aValue; }
        public int GetInt(string aName) { return m_values.TryGetValue(aName, out var v) ? Convert.ToInt32(v) : 0; }
        public void SetTexture(string aName, Texture aValue) { m_values[aName] = aValue; }
        public void SetTextureOffset(string aName, Vector2 aOffset) { m_values[aName + "_ST"] = aOffset; }
        public bool HasProperty(string aName) { return true; }
    }

    //-----------------------------------------------------------
    // rendering
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        public Material sharedMaterial
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
        }
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
        public bool isVisible { get { return enabled; } }
        public int sortingOrder;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }
    public class MeshFilter : Component
    {
        public Mesh mesh;
        public Mesh sharedMesh;
    }
    public enum LineAlignment { View, TransformZ }
    public class LineRenderer : Renderer
    {
        public LineAlignment alignment;
        Vector3[] m_positions = new Vector3[0];
        public float startWidth = 1f;
        public float endWidth = 1f;
        public Color startColor = Color.white;
        public Color endColor = Color.white;
        public bool useWorldSpace = true;
        public int positionCount
        {
            get { return m_positions.Length; }
            set { Array.Resize(ref m_positions, value); }
        }
        public void SetPosition(int aIndex, Vector3 aPosition) { m_positions[aIndex] = aPosition; }
        public Vector3 GetPosition(int aIndex) { return m_positions[aIndex]; }
        public void SetPositions(Vector3[] aPositions) { m_positions = (Vector3[])aPositions.Clone(); }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        public bool orthographic;
        public float orthographicSize = 5f;
        public Color backgroundColor = Color.black;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public RenderTexture targetTexture;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.LiveObjects())
                {
                    if (g.tag == "MainCamera" && g.activeInHierarchy)
                    {
                        Camera c = g.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                }
                return null;
            }
        }
        public static Camera[] allCameras { get { return Array.ConvertAll(FindObjectsOfType(typeof(Camera)), o => (Camera)o); } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public void Render() { }

        /// <summary>Perspective projection of a screen point (pixels, z = distance from the camera) into the world.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 aPosition)
        {
            float halfHeight = orthographic ? orthographicSize : aPosition.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float x = (aPosition.x / Screen.width * 2f - 1f) * halfHeight * aspect;
            float y = (aPosition.y / Screen.height * 2f - 1f) * halfHeight;
            return transform.TransformPoint(new Vector3(x, y, aPosition.z));
        }
        public Vector3 WorldToViewportPoint(Vector3 aPosition)
        {
            Vector3 screen = WorldToScreenPoint(aPosition);
            return new Vector3(screen.x / Screen.width, screen.y / Screen.height, screen.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 aPosition)
        {
            Vector3 local = transform.InverseTransformPoint(aPosition);
            float halfHeight = orthographic ? orthographicSize : Mathf.Max(local.z, 0.0001f) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3((local.x / (halfHeight * aspect) + 1f) * 0.5f * Screen.width, (local.y / halfHeight + 1f) * 0.5f * Screen.height, local.z);
        }
    }

    public enum LightType { Spot, Directional, Point }
    public sealed class Light : Behaviour
    {
        public LightType type = LightType.Directional;
        public Color color = Color.white;
        public float intensity = 1f;
        public float range = 10f;
    }

    //-----------------------------------------------------------
    // audio
    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float time;
        [NoClone] bool m_playing;
        [NoClone] bool m_paused;
        [NoClone] float m_endsAt;
        /// <summary>A clip that doesn't loop ends after its length (unscaled time; paused time not counted).</summary>
        public bool isPlaying { get { return m_playing && !m_paused && (loop || clip == null || Time.unscaledTime < m_endsAt); } }
        public void Play() { m_playing = true; m_paused = false; time = 0f; m_endsAt = Time.unscaledTime + (clip != null ? clip.length : 0f); }
        public void Play(ulong aDelay) { Play(); }
        public void PlayDelayed(float aDelay) { Play(); }
        public void PlayOneShot(AudioClip aClip) { }
        public void PlayOneShot(AudioClip aClip, float aVolume) { }
        public void Stop() { m_playing = false; m_paused = false; }
        public void Pause() { if (!m_paused) m_endsAt -= Time.unscaledTime; m_paused = true; }
        public void UnPause() { if (m_paused) m_endsAt += Time.unscaledTime; m_paused = false; }
    }

    //-----------------------------------------------------------
    // animation
    public class RuntimeAnimatorController : Object { }

    public sealed class Animator : Behaviour
    {
        public float speed = 1f;
        public bool applyRootMotion;
        public RuntimeAnimatorController runtimeAnimatorController;
        readonly Dictionary<int, object> m_parameters = new Dictionary<int, object>();
        readonly List<int> m_triggers = new List<int>();

        [NoClone] int m_state;
        [NoClone] float m_stateStart;
        public static int StringToHash(string aName) { int h = 0; foreach (char c in aName) h = h * 31 + c; return h; }
        /// <summary>The state last played or triggered; each clip counts as one second long.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int aLayer) { return new AnimatorStateInfo { fullPathHash = m_state, normalizedTime = Time.time - m_stateStart }; }
        public void SetTrigger(string aName) { SetTrigger(StringToHash(aName)); }
        public void SetTrigger(int aId) { if (!m_triggers.Contains(aId)) m_triggers.Add(aId); m_state = aId; m_stateStart = Time.time; }
        public void ResetTrigger(string aName) { ResetTrigger(StringToHash(aName)); }
        public void ResetTrigger(int aId) { m_triggers.Remove(aId); }
        public bool IsTriggerSet(string aName) { return m_triggers.Contains(StringToHash(aName)); }
        public void SetBool(string aName, bool aValue) { m_parameters[StringToHash(aName)] = aValue; }
        public void SetBool(int aId, bool aValue) { m_parameters[aId] = aValue; }
        public bool GetBool(string aName) { return m_parameters.TryGetValue(StringToHash(aName), out var v) && (bool)v; }
        public void SetFloat(string aName, float aValue) { m_parameters[StringToHash(aName)] = aValue; }
        public void SetFloat(int aId, float aValue) { m_parameters[aId] = aValue; }
        public float GetFloat(string aName) { return m_parameters.TryGetValue(StringToHash(aName), out var v) ? (float)v : 0f; }
        public float GetFloat(int aId) { return m_parameters.TryGetValue(aId, out var v) ? (float)v : 0f; }
        public void SetInteger(string aName, int aValue) { m_parameters[StringToHash(aName)] = aValue; }
        public void SetInteger(int aId, int aValue) { m_parameters[aId] = aValue; }
        public void Play(string aState) { Play(StringToHash(aState)); }
        public void Play(int aState) { m_state = aState; m_stateStart = Time.time; }
        public void Play(string aState, int aLayer, float aNormalizedTime) { Play(StringToHash(aState)); m_stateStart -= aNormalizedTime; }
        public void Rebind() { }
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash;
        public float normalizedTime;
    }

    //-----------------------------------------------------------
    // particles
    public sealed class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float aValue) { constant = aValue; }
            public static implicit operator MinMaxCurve(float aValue) { return new MinMaxCurve(aValue); }
        }
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color aColor) { color = aColor; }
            public static implicit operator MinMaxGradient(Color aColor) { return new MinMaxGradient(aColor); }
        }
        [Serializable]
        public class Settings
        {
            public MinMaxGradient startColor = new MinMaxGradient(Color.white);
            public MinMaxCurve startSpeed = 5f;
            public MinMaxCurve startSize = 1f;
            public MinMaxCurve startLifetime = 5f;
            public MinMaxCurve rateOverTime = 10f;
            public bool enabled = true;
            public bool loop = true;
            public float simulationSpeed = 1f;
            public int maxParticles = 1000;
        }
        /// <summary>A view onto the system's main settings; setting a value sets it on the system, as Unity's module does.</summary>
        public struct MainModule
        {
            readonly Settings m_settings;
            internal MainModule(Settings aSettings) { m_settings = aSettings; }
            public MinMaxGradient startColor { get { return m_settings.startColor; } set { m_settings.startColor = value; } }
            public MinMaxCurve startSpeed { get { return m_settings.startSpeed; } set { m_settings.startSpeed = value; } }
            public MinMaxCurve startSize { get { return m_settings.startSize; } set { m_settings.startSize = value; } }
            public MinMaxCurve startLifetime { get { return m_settings.startLifetime; } set { m_settings.startLifetime = value; } }
            public bool loop { get { return m_settings.loop; } set { m_settings.loop = value; } }
            public float simulationSpeed { get { return m_settings.simulationSpeed; } set { m_settings.simulationSpeed = value; } }
            public int maxParticles { get { return m_settings.maxParticles; } set { m_settings.maxParticles = value; } }
            public float startSpeedMultiplier { get { return m_settings.startSpeed.constant; } set { m_settings.startSpeed = value; } }
            public float startSizeMultiplier { get { return m_settings.startSize.constant; } set { m_settings.startSize = value; } }
        }
        public struct EmissionModule
        {
            readonly Settings m_settings;
            internal EmissionModule(Settings aSettings) { m_settings = aSettings; }
            public bool enabled { get { return m_settings.enabled; } set { m_settings.enabled = value; } }
            public MinMaxCurve rateOverTime { get { return m_settings.rateOverTime; } set { m_settings.rateOverTime = value; } }
            public float rateOverTimeMultiplier { get { return m_settings.rateOverTime.constant; } set { m_settings.rateOverTime = value; } }
        }

        Settings m_settings = new Settings();
        [NoClone] bool m_playing;
        [NoClone] bool m_paused;
        [NoClone] int m_count;
        public MainModule main { get { return new MainModule(m_settings); } }
        public EmissionModule emission { get { return new EmissionModule(m_settings); } }
        public bool isPlaying { get { return m_playing && !m_paused; } }
        public bool isPaused { get { return m_paused; } }
        public bool isStopped { get { return !m_playing; } }
        public int particleCount { get { return m_count; } }
        public void Play() { m_playing = true; m_paused = false; }
        public void Play(bool aWithChildren) { Play(); }
        public void Stop() { m_playing = false; }
        public void Stop(bool aWithChildren) { Stop(); }
        public void Pause() { m_paused = true; }
        public void Pause(bool aWithChildren) { Pause(); }
        public void Clear() { m_count = 0; }
        public void Clear(bool aWithChildren) { Clear(); }
        public void Emit(int aCount) { m_count += aCount; }
        public void Simulate(float aTime) { }
        public bool IsAlive() { return m_playing; }
    }

    //-----------------------------------------------------------
    // physics
    public enum ForceMode { Force, Impulse, VelocityChange, Acceleration }
    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112, FreezeAll = 126 }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool freezeRotation;
        public RigidbodyConstraints constraints;
        public Vector3 centerOfMass;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        /// <summary>Forces are kept as a velocity change; nothing integrates them (no physics engine here).</summary>
        public void AddForce(Vector3 aForce) { AddForce(aForce, ForceMode.Force); }
        public void AddForce(Vector3 aForce, ForceMode aMode)
        {
            if (isKinematic) return;
            velocity += aMode == ForceMode.VelocityChange ? aForce : aMode == ForceMode.Impulse ? aForce / mass : aForce * Time.fixedDeltaTime / (aMode == ForceMode.Force ? mass : 1f);
        }
        public void AddTorque(Vector3 aTorque) { }
        public void AddTorque(Vector3 aTorque, ForceMode aMode) { }
        public void MovePosition(Vector3 aPosition) { transform.position = aPosition; }
        public void MoveRotation(Quaternion aRotation) { transform.rotation = aRotation; }
        public void Sleep() { }
        public void WakeUp() { }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    }
    public class BoxCollider : Collider { public Vector3 size = Vector3.one; public Vector3 center; }
    public class SphereCollider : Collider { public float radius = 0.5f; public Vector3 center; }
    public class CapsuleCollider : Collider { public float radius = 0.5f; public float height = 2f; }
    public class MeshCollider : Collider { public Mesh sharedMesh; }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
        public Collider thisCollider;
        public Collider otherCollider;
    }

    /// <summary>A collision report; the host or a test builds one when it plays the physics engine's part.</summary>
    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts = new ContactPoint[0];
        public Vector3 relativeVelocity;
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
        public Ray(Vector3 aOrigin, Vector3 aDirection) { origin = aOrigin; direction = aDirection.normalized; }
        public Vector3 GetPoint(float aDistance) { return origin + direction * aDistance; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        public static bool Raycast(Vector3 aOrigin, Vector3 aDirection) { return false; }
        public static bool Raycast(Vector3 aOrigin, Vector3 aDirection, float aMaxDistance) { return false; }
        public static bool Raycast(Vector3 aOrigin, Vector3 aDirection, float aMaxDistance, int aLayerMask) { return false; }
        public static bool Raycast(Vector3 aOrigin, Vector3 aDirection, out RaycastHit aHit) { aHit = default; return false; }
        public static bool Raycast(Vector3 aOrigin, Vector3 aDirection, out RaycastHit aHit, float aMaxDistance) { aHit = default; return false; }
        public static bool Raycast(Vector3 aOrigin, Vector3 aDirection, out RaycastHit aHit, float aMaxDistance, int aLayerMask) { aHit = default; return false; }
        public static bool Raycast(Ray aRay, out RaycastHit aHit) { aHit = default; return false; }
        public static bool Raycast(Ray aRay, out RaycastHit aHit, float aMaxDistance) { aHit = default; return false; }
        public static bool Raycast(Ray aRay, out RaycastHit aHit, float aMaxDistance, int aLayerMask) { aHit = default; return false; }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string aName) { return aName == "UI" ? 5 : aName == "Default" ? 0 : Math.Abs(aName.GetHashCode() % 24) + 8; }
        public static int GetMask(params string[] aNames) { int mask = 0; foreach (string n in aNames) mask |= 1 << NameToLayer(n); return mask; }
    }
}

namespace UnityEngine.Video
{
    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }
    public class VideoClip : Object { }

    public sealed class VideoPlayer : Behaviour
    {
        public VideoClip clip;
        public string url;
        public bool isLooping;
        public bool playOnAwake = true;
        public VideoRenderMode renderMode;
        public RenderTexture targetTexture;
        public Camera targetCamera;
        public double time;
        [NoClone] bool m_playing;
        [NoClone] bool m_paused;
        public bool isPlaying { get { return m_playing && !m_paused; } }
        public bool isPaused { get { return m_paused; } }
        public bool isPrepared { get { return true; } }
        public void Play() { m_playing = true; m_paused = false; }
        public void Pause() { m_paused = true; }
        public void Stop() { m_playing = false; m_paused = false; }
        public void Prepare() { }
    }
}

namespace UnityEngine.Rendering
{
    public enum RenderQueue { Background = 1000, Geometry = 2000, AlphaTest = 2450, GeometryLast = 2500, Transparent = 3000, Overlay = 4000 }
    public enum CompareFunction { Disabled, Never, Less, Equal, LessEqual, Greater, NotEqual, GreaterEqual, Always }
}
