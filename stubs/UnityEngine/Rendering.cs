// Stand-in for UnityEngine (Unity's engine API): rendering, particles, animation and audio as plain holders of their values; OnBecameInvisible when no camera sees a renderer any more.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        public Bounds bounds { get; set; }

        public void Clear()
        {
            vertices = new Vector3[0];
            normals = new Vector3[0];
            uv = new Vector2[0];
            triangles = new int[0];
        }

        public void RecalculateBounds()
        {
            Bounds b = new Bounds(vertices.Length > 0 ? vertices[0] : Vector3.zero, Vector3.zero);
            foreach (Vector3 v in vertices)
            {
                b.Encapsulate(v);
            }
            bounds = b;
        }
    }

    public class MeshFilter : Component
    {
        Mesh instance;

        public Mesh mesh { get => instance ??= new Mesh(); set => instance = value; }
    }

    public class Renderer : Component
    {
        [field: SerializeField] public Material sharedMaterial { get; set; }
        /// <summary>
        /// Returns the shared material itself, while Unity's material getter hands back a
        /// per-renderer copy.
        /// </summary>
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
        /// <summary>
        /// Tests only the transform's position against enabled cameras, whereas Unity asks whether
        /// any camera rendered the renderer's bounds.
        /// </summary>
        public bool isVisible => SeenBy(Object.FindObjectsOfType<Camera>());
        bool wasVisible;

        bool SeenBy(Camera[] cameras) => gameObject.activeInHierarchy && Array.Exists(cameras, c => c.enabled && c.Sees(transform.position));

        internal static void SendBecameInvisible()
        {
            Camera[] cameras = Object.FindObjectsOfType<Camera>();
            foreach (Renderer r in Object.FindObjectsOfType<Renderer>())
            {
                bool visible = r.SeenBy(cameras);
                if (r.wasVisible && !visible)
                {
                    r.SendMessage("OnBecameInvisible");
                }
                r.wasVisible = visible;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        [field: SerializeField] public Sprite sprite { get; set; }
        [field: SerializeField] public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        [SerializeField] private Vector3[] positions = new Vector3[0];
        [field: SerializeField] public float startWidth { get; set; } = 1f;
        [field: SerializeField] public Color startColor { get; set; } = Color.white;
        [field: SerializeField] public Color endColor { get; set; } = Color.white;

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public Vector3 GetPosition(int index) => positions[index];

        public void SetPositions(Vector3[] newPositions) => Array.Copy(newPositions, positions, Math.Min(newPositions.Length, positions.Length));
    }

    public class TrailRenderer : Renderer
    {
        [field: SerializeField] public Color startColor { get; set; } = Color.white;
        [field: SerializeField] public Color endColor { get; set; } = Color.white;

        /// <summary>
        /// Does nothing, since this stub keeps no trail points to remove.
        /// </summary>
        public void Clear()
        {
        }
    }

    public class TextMesh : Component
    {
        [field: SerializeField] public string text { get; set; } = "";
        [field: SerializeField] public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {
        [field: SerializeField] public bool orthographic { get; set; }
        [field: SerializeField] public float orthographicSize { get; set; } = 5f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                {
                    if (c.enabled && c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>
        /// Every camera is treated as orthographic, whatever orthographic holds, and depth is
        /// ignored: with size 5 and aspect 2, a point at local (9, 4) is seen.
        /// </summary>
        internal bool Sees(Vector3 point)
        {
            Vector3 p = transform.InverseTransformPoint(point);
            return Mathf.Abs(p.y) <= orthographicSize && Mathf.Abs(p.x) <= orthographicSize * aspect;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float h = orthographicSize;
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * h * aspect, (position.y / Screen.height * 2f - 1f) * h, 0f);
            return new Ray(transform.TransformPoint(local), transform.forward);
        }
    }

    public class ParticleSystem : Component
    {
        [SerializeField] private bool looping = true;
        [SerializeField] private float duration = 5f;
        [SerializeField] private float startLifetime = 5f;
        [SerializeField] private Color startColor = Color.white;
        bool playing;
        float playedAt;

        public MainModule main => new MainModule(this);

        /// <summary>
        /// Starts playing on every activation, as if playOnAwake were always on.
        /// </summary>
        internal override void Activated()
        {
            playing = true;
            playedAt = Time.time;
        }

        /// <summary>
        /// withChildren is ignored; a non-looping system played at 2 s with duration 5 and lifetime
        /// 5 stays alive until 12 s.
        /// </summary>
        public bool IsAlive(bool withChildren = true) => playing && (looping || Time.time < playedAt + duration + startLifetime);

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxGradient startColor { get => system.startColor; set => system.startColor = value.color; }
        }

        public struct MinMaxGradient
        {
            public Color color;

            public MinMaxGradient(Color color)
            {
                this.color = color;
            }

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        [field: SerializeField] public float speed { get; set; } = 1f;
        public string playedState { get; private set; }

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool v) && v;
        /// <summary>
        /// Stored as a bool that stays true, unlike a Unity trigger, which resets once a transition
        /// consumes it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void Play(string stateName) => playedState = stateName;
    }

    public class AudioClip : Object
    {
        [field: SerializeField] public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public float volume { get; set; } = 1f;
        [field: SerializeField] public float pitch { get; set; } = 1f;
        [field: SerializeField] public bool loop { get; set; }
        [field: SerializeField] public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        public float time { get; set; }

        public void Play()
        {
            isPlaying = true;
            time = 0f;
        }

        public void Pause() => isPlaying = false;
    }
}
