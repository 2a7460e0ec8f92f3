// Stand-in for the Unity engine's rendering data (renderers, materials, textures, cameras, sprites, animators, canvas groups); nothing is drawn; not the game's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Always returns a new shader with the given name; Unity returns null when no shader of
        /// that name exists.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            properties = new Dictionary<string, object>(source.properties);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Vector2 mainTextureOffset { get { return Get("_MainTex_ST", new Vector2()); } set { properties["_MainTex_ST"] = value; } }
        public void SetTexture(string name, Texture value) { properties[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetColor(string name, Color value) { properties[name] = value; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetFloat(string name, float value) { properties[name] = value; }
        public float GetFloat(string name) { return Get(name, 0f); }

        T Get<T>(string name, T defaultValue)
        {
            object v;
            return properties.TryGetValue(name, out v) ? (T)v : defaultValue;
        }
    }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        bool instanced;
        public bool enabled = true;

        public Material sharedMaterial { get { return shared.FirstOrDefault(); } set { sharedMaterials = new[] { value }; } }

        public Material[] sharedMaterials
        {
            get { return shared; }
            set
            {
                shared = value;
                instanced = false;
            }
        }

        public Material material { get { return materials.FirstOrDefault(); } }

        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    shared = shared.Select(m => new Material(m) { name = m.name + " (Instance)" }).ToArray();
                    instanced = true;
                }
                return shared;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Copies nothing, unlike Unity, which reads pixels from the active RenderTexture; Apply
        /// likewise uploads nothing.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        public bool LoadImage(byte[] data)
        {
            // Accepts only data with a PNG signature and takes only width and height from its
            // header, leaving pixels unread; Unity also decodes JPG data and the image itself.
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (!ReferenceEquals(temp, null)) temp.destroyed = true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
        public void Render() { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value)
        {
            if (GetBool(name) != value) System.Console.WriteLine("Animator " + gameObject.name + ": " + name + " " + value);
            bools[name] = value;
        }
        public bool GetBool(string name) { return bools.ContainsKey(name) && bools[name]; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : UnityEngine.MonoBehaviour { }
}
