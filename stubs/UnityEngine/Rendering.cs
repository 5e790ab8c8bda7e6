// A stand-in for the Unity engine: cameras, placeholder textures and sprites, renderers, the
// animator with its state machine behaviours, and audio sources that only keep their state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>())
                    .FirstOrDefault(c => !IsNull(c) && c.enabled);
            }
        }
        public static void SetupCurrent(Camera cur) { }

        public float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }

        /// <summary>
        /// Only an unrotated orthographic camera is mapped here; Unity also accounts for the
        /// camera's rotation and for perspective projection.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 0.5f) * 2f * orthographicSize * aspect, c.y + (p.y - 0.5f) * 2f * orthographicSize, c.z + p.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / (2f * orthographicSize * aspect) + 0.5f, (w.y - c.y) / (2f * orthographicSize) + 0.5f, w.z - c.z);
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>A blank placeholder of the given size.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }

        /// <summary>
        /// The pivot is ignored, so bounds are always centred on zero, whereas in Unity the pivot
        /// shifts the bounds' centre.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture.name };
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public Color startColor = Color.white;
        public Color endColor = Color.white;
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>One state: its behaviours get OnStateEnter, OnStateUpdate each frame while the
    /// animator is enabled, and OnStateExit once a state that does not loop has played its length.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public AnimatorUpdateMode updateMode;
        public List<StateMachineBehaviour> stateBehaviours = new List<StateMachineBehaviour>();
        public float stateLength = 1f;
        public bool stateLoops = true;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        float stateTime;
        bool entered, exited;

        /// <summary>
        /// Values are only stored; no transition reads them, unlike Unity, where parameters drive
        /// state changes.
        /// </summary>
        public void SetFloat(string name, float value) { floats[name] = value; }

        void Update()
        {
            if (exited) return;
            AnimatorStateInfo info = new AnimatorStateInfo();
            if (!entered)
            {
                entered = true;
                foreach (StateMachineBehaviour b in stateBehaviours) b.OnStateEnter(this, info, 0);
            }
            foreach (StateMachineBehaviour b in stateBehaviours) b.OnStateUpdate(this, info, 0);
            stateTime += (updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * speed;
            if (!stateLoops && stateTime >= stateLength)
            {
                exited = true;
                foreach (StateMachineBehaviour b in stateBehaviours) b.OnStateExit(this, info, 0);
            }
        }
    }

    /// <summary>A blank placeholder clip of the given length.</summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>Keeps whether it plays; nothing is heard.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        bool playing, paused;

        /// <summary>
        /// Stays true after the clip's length has passed, whereas Unity's turns false once a clip
        /// that does not loop ends.
        /// </summary>
        public bool isPlaying { get { return playing && !paused; } }
        public void Play() { playing = true; paused = false; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }

        void Awake()
        {
            if (playOnAwake && clip != null) Play();
        }
    }
}
