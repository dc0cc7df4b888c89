// Stands in for Unity's engine: art and what draws it (materials, textures, fonts, renderers,
// lights, cameras, animation). Nothing is drawn: the start's `look` reports what a camera sees.
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        /// <summary>
        /// The property name is ignored, so any name sets the one color; Unity sets only the named
        /// shader property.
        /// </summary>
        public void SetColor(string property, Color value) { color = value; }
    }
    public class Texture : Object
    {
        public int width, height;
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class Font : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] mats = new Material[0];
        public Material sharedMaterial { get { return mats.FirstOrDefault(); } set { mats = new[] { value }; } }
        /// <summary>
        /// This stub returns the shared material itself, so a change here reaches every renderer
        /// that shares it. Unity's renderer.material makes and returns a copy for this renderer.
        /// </summary>
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
    }
    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public int positionCount { get { return points.Length; } set { System.Array.Resize(ref points, value); } }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
    }

    public enum LightType { Spot, Directional, Point, Area }
    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public float intensity = 1f;
        public float range = 10f;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public float aspect => (float)pixelWidth / pixelHeight;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        /// <summary>Enabled cameras on active objects.</summary>
        public static Camera[] allCameras => Engine.SceneObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled).ToArray();
        public static Camera main => allCameras.FirstOrDefault(c => c.CompareTag("MainCamera"));

        /// <summary>As a perspective camera works it out: x, y in 0..1 across the view, z the depth in front of it.</summary>
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (Mathf.Abs(l.z) < 1e-6f) return new Vector3(0.5f, 0.5f, l.z);
            return new Vector3(0.5f + l.x / (2 * l.z * h * aspect), 0.5f + l.y / (2 * l.z * h), l.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var v = WorldToViewportPoint(p);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
    }

    public class AudioListener : Behaviour { }

    public class AnimationClip : Object { }
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public AnimationClip[] clips = new AnimationClip[0];
        public string playing = "";
        /// <summary>
        /// This stays true until Stop, since nothing in this stub plays a clip to its end. In Unity
        /// it turns false when a non-looping clip finishes.
        /// </summary>
        public bool isPlaying => playing != "";
        public bool Play() => clip != null && Play(clip.name);
        public bool Play(string name)
        {
            if (!clips.Any(c => c != null && c.name == name)) return false;
            playing = name;
            return true;
        }
        public void Stop() { playing = ""; }
    }
}
