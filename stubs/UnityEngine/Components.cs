// Stand-in for Unity's rendering, audio, animation, video and physics components and assets. Nothing is drawn or
// heard: each keeps what is set on it (AudioSource.isPlaying is true after Play until Stop). Physics is a plain step
// in place of PhysX: every fixed step a Rigidbody that isn't kinematic falls under gravity and moves by its velocity
// as a point; inside a BoxCollider it is put back on the box's top face, loses the velocity into that face and gets
// OnCollisionEnter/Stay/Exit. Physics.Raycast hits the top faces of the BoxColliders. There is no rotation, friction
// or contact between bodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    //-----------------------------------------------------------
    // assets: blank placeholders that keep their values
    public class Texture : Object
    {
        public int width = 1;
        public int height = 1;
    }
    public enum TextureFormat { RGB24 = 3 }
    public class Texture2D : Texture
    {
        public Texture2D(int aWidth, int aHeight, TextureFormat aFormat, bool aMipChain) { width = aWidth; height = aHeight; }
        /// <summary>Nothing reads a pixel back, so none is kept.</summary>
        public void SetPixel(int aX, int aY, Color aColor) { }
        /// <summary>Nothing is drawn here, so there is no screen to read.</summary>
        public void ReadPixels(Rect aSource, int aDestX, int aDestY) { }
        public void Apply() { }
    }
    public class Sprite : Object { }
    public class AudioClip : Object
    {
        public float length = 1f;
    }
    public class Shader : Object
    {
        /// <summary>
        /// Every name gives a new Shader named after it in this stub, unlike Unity, whose
        /// Shader.Find gives null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string aName) { return new Shader { name = aName }; }
    }
    public class Material : Object
    {
        public Texture mainTexture;
        public int renderQueue = 2000;
        readonly Dictionary<string, object> m_values = new Dictionary<string, object>();
        public Material() { }
        public Material(Shader aShader) { name = aShader != null ? aShader.name : ""; }
        public Material(Material aSource) { mainTexture = aSource.mainTexture; name = aSource.name; foreach (var v in aSource.m_values) m_values[v.Key] = v.Value; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string aName, Color aValue) { m_values[aName] = aValue; }
        public Color GetColor(string aName) { return m_values.TryGetValue(aName, out var v) ? (Color)v : Color.white; }
        public void SetInt(string aName, int aValue) { m_values[aName] = aValue; }
        public void SetTextureOffset(string aName, Vector2 aOffset) { m_values[aName + "_ST"] = aOffset; }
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
        /// <summary>
        /// This gives the shared material itself in this stub, unlike Unity, where reading
        /// Renderer.material first makes a copy for this renderer only. Here a change made through
        /// it reaches every renderer that shares that material.
        /// </summary>
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
        /// <summary>
        /// Likewise, this gives the shared array itself here, while Unity gives copies of the
        /// materials for this renderer.
        /// </summary>
        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public enum LineAlignment { TransformZ = 1 }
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
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float depth;
        public int cullingMask = -1;
        public bool orthographic;
        public float orthographicSize = 5f;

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

    //-----------------------------------------------------------
    // audio
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public float time;
        [NoClone] bool m_playing;
        [NoClone] bool m_paused;
        [NoClone] float m_endsAt;
        /// <summary>A clip that doesn't loop ends after its length (unscaled time; paused time not counted).</summary>
        public bool isPlaying { get { return m_playing && !m_paused && (loop || clip == null || Time.unscaledTime < m_endsAt); } }
        public void Play() { m_playing = true; m_paused = false; time = 0f; m_endsAt = Time.unscaledTime + (clip != null ? clip.length : 0f); }
        public void Stop() { m_playing = false; m_paused = false; }
        public void Pause() { if (!m_paused) m_endsAt -= Time.unscaledTime; m_paused = true; }
        public void UnPause() { if (m_paused) m_endsAt += Time.unscaledTime; m_paused = false; }
    }

    //-----------------------------------------------------------
    // animation
    public sealed class Animator : Behaviour
    {
        public float speed = 1f;
        [NoClone] int m_state;
        [NoClone] float m_stateStart;
        /// <summary>
        /// The hashes are not the ones Unity computes for these names. Compare them only with other
        /// values from this same method, never with hashes taken from Unity.
        /// </summary>
        public static int StringToHash(string aName) { int h = 0; foreach (char c in aName) h = h * 31 + c; return h; }
        /// <summary>The state last triggered; each clip counts as one second long.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int aLayer) { return new AnimatorStateInfo { fullPathHash = m_state, normalizedTime = Time.time - m_stateStart }; }
        /// <summary>
        /// The trigger id becomes the current state's hash at once in this stub. In Unity a trigger
        /// only sets a parameter, and the controller's transitions then choose the state.
        /// </summary>
        public void SetTrigger(int aId) { m_state = aId; m_stateStart = Time.time; }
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
            public MinMaxCurve rateOverTime = 10f;
        }
        /// <summary>A view onto the system's main settings; setting a value sets it on the system, as Unity's module does.</summary>
        public struct MainModule
        {
            readonly Settings m_settings;
            internal MainModule(Settings aSettings) { m_settings = aSettings; }
            public MinMaxGradient startColor { get { return m_settings.startColor; } set { m_settings.startColor = value; } }
            public float startSpeedMultiplier { get { return m_settings.startSpeed.constant; } set { m_settings.startSpeed = value; } }
            public float startSizeMultiplier { get { return m_settings.startSize.constant; } set { m_settings.startSize = value; } }
        }
        public struct EmissionModule
        {
            readonly Settings m_settings;
            internal EmissionModule(Settings aSettings) { m_settings = aSettings; }
            public float rateOverTimeMultiplier { get { return m_settings.rateOverTime.constant; } set { m_settings.rateOverTime = value; } }
        }

        Settings m_settings = new Settings();
        [NoClone] bool m_playing;
        [NoClone] bool m_paused;
        public MainModule main { get { return new MainModule(m_settings); } }
        public EmissionModule emission { get { return new EmissionModule(m_settings); } }
        public bool isPlaying { get { return m_playing && !m_paused; } }
        public bool isPaused { get { return m_paused; } }
        public void Play() { m_playing = true; m_paused = false; }
        public void Stop() { m_playing = false; }
        public void Pause() { m_paused = true; }
    }

    //-----------------------------------------------------------
    // physics
    public enum ForceMode { Force, Impulse, VelocityChange }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        bool m_kinematic;
        /// <summary>A kinematic body is left out of the physics step, and stops as it becomes one.</summary>
        public bool isKinematic
        {
            get { return m_kinematic; }
            set { m_kinematic = value; if (value) velocity = angularVelocity = Vector3.zero; }
        }
        public float mass = 1f;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        /// <summary>The colliders the body touched in the last step.</summary>
        [NoClone] internal List<Collider> m_contacts = new List<Collider>();
        /// <summary>A force changes the velocity at once, as one physics step would.</summary>
        public void AddForce(Vector3 aForce) { AddForce(aForce, ForceMode.Force); }
        public void AddForce(Vector3 aForce, ForceMode aMode)
        {
            if (isKinematic) return;
            velocity += aMode == ForceMode.VelocityChange ? aForce : aMode == ForceMode.Impulse ? aForce / mass : aForce * Time.fixedDeltaTime / (aMode == ForceMode.Force ? mass : 1f);
        }
        /// <summary>
        /// This does nothing in this stub: angularVelocity is never changed, while in Unity a
        /// torque changes the body's spin.
        /// </summary>
        public void AddTorque(Vector3 aTorque, ForceMode aMode) { }
    }

    public class Collider : Component { }
    public class BoxCollider : Collider { public Vector3 size = Vector3.one; }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
        public Collider otherCollider;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts = new ContactPoint[0];
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        /// <summary>The nearest point within aMaxDistance where the ray crosses a BoxCollider's top face from above.</summary>
        public static bool Raycast(Vector3 aOrigin, Vector3 aDirection, out RaycastHit aHit, float aMaxDistance)
        {
            aHit = default;
            Vector3 direction = aDirection.normalized;
            float nearest = aMaxDistance;
            foreach (BoxCollider box in Boxes())
            {
                Vector3 up = box.transform.up;
                float across = Vector3.Dot(direction, up);
                if (across >= 0f) continue;
                float distance = Vector3.Dot(box.transform.TransformPoint(new Vector3(0f, box.size.y * 0.5f, 0f)) - aOrigin, up) / across;
                Vector3 point = aOrigin + direction * distance;
                if (distance < 0f || distance > nearest || !Within(box, box.transform.InverseTransformPoint(point))) continue;
                nearest = distance;
                aHit = new RaycastHit { point = point, collider = box };
            }
            return aHit.collider != null;
        }

        static List<BoxCollider> Boxes() { return Engine.FindObjects(typeof(BoxCollider)).Cast<BoxCollider>().ToList(); }

        static bool Within(BoxCollider aBox, Vector3 aLocal)
        {
            return Mathf.Abs(aLocal.x) <= aBox.size.x * 0.5f && Mathf.Abs(aLocal.z) <= aBox.size.z * 0.5f;
        }

        /// <summary>One fixed step for every moving body: gravity, motion, the boxes' top faces and the contact messages.</summary>
        internal static void Step(float aDeltaTime)
        {
            List<BoxCollider> boxes = Boxes();
            foreach (Rigidbody body in Engine.FindObjects(typeof(Rigidbody)).Cast<Rigidbody>().Where(b => !b.isKinematic).ToList())
            {
                body.velocity += gravity * aDeltaTime;
                body.position += body.velocity * aDeltaTime;
                List<Collider> touching = new List<Collider>();
                foreach (BoxCollider box in boxes)
                {
                    Vector3 local = box.transform.InverseTransformPoint(body.position);
                    if (!Within(box, local) || Mathf.Abs(local.y) > box.size.y * 0.5f) continue;
                    Vector3 up = box.transform.up;
                    body.position = box.transform.TransformPoint(new Vector3(local.x, box.size.y * 0.5f, local.z));
                    body.velocity -= up * Mathf.Min(Vector3.Dot(body.velocity, up), 0f);
                    touching.Add(box);
                }
                List<Collider> before = body.m_contacts;
                body.m_contacts = touching;
                foreach (Collider gone in before.Except(touching)) body.gameObject.SendMessage("OnCollisionExit", new Collision { collider = gone }, SendMessageOptions.DontRequireReceiver);
                foreach (Collider box in touching)
                {
                    Collision contact = new Collision { collider = box, contacts = new[] { new ContactPoint { point = body.position, normal = box.transform.up, otherCollider = box } } };
                    // Collision messages go only to the moving body's object here. Unity also
                    // sends them to the object of the collider it touched.
                    body.gameObject.SendMessage(before.Contains(box) ? "OnCollisionStay" : "OnCollisionEnter", contact, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    public static class LayerMask
    {
        /// <summary>
        /// Any name other than "UI" or "Default" gets a layer from 8 to 31 here, taken from the
        /// string's hash. Unity gives -1 for a name with no layer. On .NET Core the string hash can
        /// change between runs, so the same name can get a different layer in another run.
        /// </summary>
        public static int NameToLayer(string aName) { return aName == "UI" ? 5 : aName == "Default" ? 0 : Math.Abs(aName.GetHashCode() % 24) + 8; }
    }
}

namespace UnityEngine.Video
{
    /// <summary>Nothing is shown here, and nothing asks whether a video plays.</summary>
    public sealed class VideoPlayer : Behaviour
    {
        public void Play() { }
        public void Pause() { }
        public void Stop() { }
    }
}

namespace UnityEngine.Rendering
{
    public enum RenderQueue { Transparent = 3000 }
    public enum CompareFunction { LessEqual = 4, Always = 8 }
}
