// Plain stand-in for Unity's rendering parts: they only keep their state, nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Material() { }
        public Material(Material source)
        {
            name = source?.name;
            if (source != null) foreach (var p in source.properties) properties[p.Key] = p.Value;
        }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => properties.TryGetValue("_MainTex", out object t) ? (Texture)t : null; set => SetTexture("_MainTex", value); }
        public Color GetColor(string name) => properties.TryGetValue(name, out object c) ? (Color)c : Color.white;
        public void SetColor(string name, Color value) => properties[name] = value;
        public void SetTexture(string name, Texture value) => properties[name] = value;
        public void SetTextureOffset(string name, Vector2 offset) => properties[name + "_ST"] = offset;
        public void SetFloat(string name, float value) => properties[name] = value;
    }

    public class Renderer : Component
    {
        bool visible = true, instanced;
        Material[] shared = { null };
        public Material sharedMaterial { get => shared[0]; set { shared = new[] { value }; instanced = false; } }
        public Material[] sharedMaterials { get => shared; set { shared = value; instanced = false; } }
        public Material material { get => materials[0]; set => sharedMaterial = value; }
        /// <summary>Per-renderer copies of the shared materials, made on first use.</summary>
        public Material[] materials
        {
            get
            {
                if (!instanced) { shared = shared.Select(m => new Material(m)).ToArray(); instanced = true; }
                return shared;
            }
        }
        public bool enabled
        {
            get => visible;
            set
            {
                bool was = visible;
                visible = value;
                if (was && !value) Engine.SendToObject(gameObject, "OnBecameInvisible");
            }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
    public class LineRenderer : Renderer
    {
        public readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class Mesh : Object
    {
        Vector3[] meshVertices = new Vector3[0], meshNormals = new Vector3[0];
        // as in Unity, the arrays are copied in and out
        public Vector3[] vertices { get => (Vector3[])meshVertices.Clone(); set => meshVertices = (Vector3[])value.Clone(); }
        public Vector3[] normals { get => (Vector3[])meshNormals.Clone(); set => meshNormals = (Vector3[])value.Clone(); }
    }
    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; } = new Mesh();
    }
    public class CanvasRenderer : Component { }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The size is only stored, and ScreenPointToRay ignores it and the camera's transform,
        /// unlike Unity's projection.
        /// </summary>
        public float orthographicSize { get; set; } = 5f;
        /// <summary>Straight down onto the world point whose x and z are the screen point's x and y.</summary>
        public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(p.x, 1000f, p.y), new Vector3(0, -1, 0));
    }

    public enum LightShadows { None, Hard, Soft }
    public class Light : Behaviour
    {
        public LightShadows shadows { get; set; } = LightShadows.Soft;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Rebind does nothing in this stub, while Unity rebinds the animated properties and resets
        /// the animator's state.
        /// </summary>
        public void Rebind() { }
    }

    public class ParticleSystem : Component
    {
        double playedAt = double.MinValue;
        internal float duration = 1f;
        public Color startColor { get; set; } = Color.white;
        public void Play() => playedAt = Time.timeD;
        /// <summary>
        /// A system counts as stopped one duration after Play, with no looping and no live
        /// particles considered, unlike Unity.
        /// </summary>
        public bool isStopped => Time.timeD - playedAt >= duration;
    }

    /// <summary>The grey-screen image effect of the standard assets.</summary>
    public class GrayscaleEffect : UnityStandardAssets.ImageEffects.ImageEffectBase { }

    public static class Handheld
    {
        /// <summary>
        /// The vibration is only reported to the host, and nothing vibrates.
        /// </summary>
        public static void Vibrate() => Engine.Report("vibrate");
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class ImageEffectBase : UnityEngine.MonoBehaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
