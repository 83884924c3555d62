// Stand-in for Unity's UnityEngine.Mesh, MeshFilter and CombineInstance: no geometry (nothing is drawn).

namespace UnityEngine
{
    public class Mesh : Object
    {
        public Mesh()
        {
            name = string.Empty;
        }

        public void CombineMeshes(CombineInstance[] combine)
        {
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public class MeshFilter : Component
    {
        private Mesh m_Mesh;

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
        }

        /// <summary>The filter's mesh; an empty one is made on first read when there is none.</summary>
        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null)
                {
                    m_Mesh = new Mesh();
                }
                return m_Mesh;
            }
            set
            {
                m_Mesh = value;
            }
        }
    }
}
