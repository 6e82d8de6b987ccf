// Stand-in for the Unity engine (UnityEngine): camera, screen, physics raycasts, sprites, materials,
// fonts, animators and audio. Nothing is drawn or heard: each part keeps what it was told.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1080 by 1920 pixels here; Unity reports the actual window or
        /// display size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    /// <summary>An orthographic camera: screen pixels map linearly onto its view of the world.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0, 0, 1, 1);
        private float? _aspect;

        /// <summary>Sets rect from screen pixels.</summary>
        public Rect pixelRect
        {
            set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }

        public float aspect
        {
            get { return _aspect ?? (float)Screen.width / Screen.height; }
            set { _aspect = value; }
        }

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            // Disabled cameras are included here, as FindObjectsOfType skips only inactive
            // objects; Unity's Camera.main picks only an enabled camera.
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // Both conversions ignore rect and treat the whole screen as the camera's view; Unity
            // maps through that viewport rectangle.
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds { get { return new Bounds(transform.position + center, size); } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>Hits the nearest active collider whose bounds hold the ray's line of sight.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            Collider best = null;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                Bounds b = c.bounds;
                Vector3 atDepth = new Vector3(ray.origin.x, ray.origin.y, b.center.z);
                // The ray's direction is ignored and taken as +z, and the hit point lies at the
                // collider's centre depth; Unity follows the direction and reports the point on
                // the collider's surface.
                if (!c.enabled || !b.Contains(atDepth) || b.center.z < ray.origin.z) continue;
                if (best == null || b.center.z < best.bounds.center.z) best = c;
            }
            if (best == null) return false;
            hit = new RaycastHit { collider = best, point = new Vector3(ray.origin.x, ray.origin.y, best.bounds.center.z) };
            return true;
        }
    }

    /// <summary>Blank art: only its size is known.</summary>
    public class Sprite : Object
    {
        public Bounds bounds { get; private set; }

        public Sprite(string name, float width, float height)
        {
            this.name = name;
            bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0));
        }
    }

    public class Shader : Object
    {
        public Shader(string name) { this.name = name; }
    }

    /// <summary>Stores colours and floats by property name.</summary>
    public class Material : Object
    {
        private Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        private Dictionary<string, float> _floats = new Dictionary<string, float>();
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; name = shader == null ? "Material" : shader.name; }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            _colors = new Dictionary<string, Color>(source._colors);
            _floats = new Dictionary<string, float>(source._floats);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string property, Color value) { _colors[property] = value; }
        public Color GetColor(string property) { return _colors.TryGetValue(property, out Color c) ? c : Color.white; }
        public void SetFloat(string property, float value) { _floats[property] = value; }
        public float GetFloat(string property) { return _floats.TryGetValue(property, out float f) ? f : 0f; }

        internal override Object Clone() { return new Material(this) { name = name + " (Instance)" }; }
    }

    public class Renderer : Component
    {
        private Material _material;
        public Material sharedMaterial = new Material((Shader)null) { name = "Sprites-Default" };

        /// <summary>The first read gives the renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (_material == null) sharedMaterial = _material = Object.Instantiate(sharedMaterial);
                return _material;
            }
            set { _material = sharedMaterial = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Font : Object
    {
        public Font(string name) { this.name = name; }
    }

    /// <summary>Remembers the state it was last told to play and the triggers it was set.</summary>
    public class Animator : Behaviour
    {
        public string playing { get; private set; }
        public readonly List<string> played = new List<string>();
        public readonly List<string> triggers = new List<string>();

        public void Play(string stateName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Animator is not playing an AnimatorController (" + gameObject.name + " is inactive)");
                return;
            }
            playing = stateName;
            played.Add(stateName);
        }

        public void SetTrigger(string trigger) { triggers.Add(trigger); }

        public void Stop() { playing = null; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Records and prints what it plays.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public readonly List<string> playedClips = new List<string>();

        public void PlayOneShot(AudioClip audioClip)
        {
            playedClips.Add(audioClip.name);
            Console.Error.WriteLine("Audio: " + audioClip.name);
        }
    }
}
