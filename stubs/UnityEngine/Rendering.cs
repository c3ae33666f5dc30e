// Stand-in for the game engine's API (not the engine): renderers, materials, meshes, text, particles, audio (nothing is drawn or played).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material shared;

        /// <summary>
        /// Unity gives the renderer its own copy of the shared material on first read; here it is
        /// the shared one itself, made blank only when unset.
        /// </summary>
        public Material material { get => shared ??= new Material(); set => shared = value; }
        public Material sharedMaterial { get => shared; set => shared = value; }
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        T Get<T>(string key) => properties.TryGetValue(key, out var v) ? (T)v : default;

        public void SetColor(string name, Color value) => properties["color " + name] = value;
        public Color GetColor(string name) => Get<Color>("color " + name);
        public void SetTexture(string name, Texture value) => properties["texture " + name] = value;
        public Texture GetTexture(string name) => Get<Texture>("texture " + name);
        public void SetTextureScale(string name, Vector2 value) => properties["scale " + name] = value;
        public Vector2 GetTextureScale(string name) => Get<Vector2>("scale " + name);
        public void SetMatrix(string name, Matrix4x4 value) => properties["matrix " + name] = value;
        public Matrix4x4 GetMatrix(string name) => Get<Matrix4x4>("matrix " + name);

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
    }

    public class Mesh : Object
    {
        Vector3[] vertexArray = new Vector3[0];
        Color[] colorArray = new Color[0];

        public Vector3[] vertices { get => vertexArray; set => vertexArray = value ?? new Vector3[0]; }

        public Color[] colors
        {
            get => colorArray;
            set
            {
                if (value == null || value.Length == 0) colorArray = new Color[0];
                else if (value.Length != vertexArray.Length)
                    Debug.LogError("Mesh.colors is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
                else colorArray = value;
            }
        }
    }

    public class MeshFilter : Component
    {
        Mesh meshData;

        /// <summary>
        /// Unity copies the shared mesh on first read; here it is the shared mesh itself, made
        /// empty only when unset.
        /// </summary>
        public Mesh mesh { get => meshData ??= new Mesh(); set => meshData = value; }
        public Mesh sharedMesh { get => meshData; set => meshData = value; }
    }

    public enum TextAnchor { }

    public enum TextAlignment { }

    public class Font : Object { }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public TextAnchor anchor { get; set; }
        public TextAlignment alignment { get; set; }
    }

    public class ParticleEmitter : Component
    {
        public float minEmission { get; set; }
        public float maxEmission { get; set; }
        public float minEnergy { get; set; }
        public float maxEnergy { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Collider : Component { }
}
