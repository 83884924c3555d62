// Stand-in for Unity's UnityEngine.Material and Shader: a material keeps its named colours, floats and textures (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        // The renderer this material was instanced for by Renderer.material (null for shared materials).
        internal Renderer instanceOwner;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = string.Empty;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            foreach (KeyValuePair<string, Color> kv in source.m_Colors)
            {
                m_Colors[kv.Key] = kv.Value;
            }
            foreach (KeyValuePair<string, float> kv in source.m_Floats)
            {
                m_Floats[kv.Key] = kv.Value;
            }
            foreach (KeyValuePair<string, Texture> kv in source.m_Textures)
            {
                m_Textures[kv.Key] = kv.Value;
            }
        }

        public Shader shader { get; set; }

        // Instantiate(material) copies the values.
        internal override Object CloneAsset()
        {
            return new Material(this);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        /// <summary>A property never set answers clear (Unity answers the shader default).</summary>
        public Color GetColor(string name)
        {
            Color c;
            return m_Colors.TryGetValue(name, out c) ? c : Color.clear;
        }

        public void SetColor(string name, Color value)
        {
            m_Colors[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }

        public Texture GetTexture(string name)
        {
            Texture t;
            return m_Textures.TryGetValue(name, out t) ? t : null;
        }

        public void SetTexture(string name, Texture value)
        {
            m_Textures[name] = value;
        }
    }

    public class Shader : Object
    {
        private Shader(string name)
        {
            this.name = name;
        }

        /// <summary>Every shader name exists here (nothing is drawn).</summary>
        public static Shader Find(string name)
        {
            return new Shader(name);
        }
    }
}
