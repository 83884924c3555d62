// Stand-in for Unity's UnityEngine.Renderer and MeshRenderer: they keep their materials and values (nothing is drawn).
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material m_Material;
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Material sharedMaterial
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        /// <summary>
        /// As in Unity: the first read makes a copy of the shared material for this renderer alone
        /// (named "... (Instance)"), which then is also its sharedMaterial.
        /// </summary>
        public Material material
        {
            get
            {
                if (m_Material == null || !ReferenceEquals(m_Material.instanceOwner, this))
                {
                    Material copy = m_Material != null ? new Material(m_Material) : new Material(Shader.Find("Standard"));
                    copy.name = (m_Material != null ? m_Material.name : "Default-Material") + " (Instance)";
                    copy.instanceOwner = this;
                    m_Material = copy;
                }
                return m_Material;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
