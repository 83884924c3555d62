// Stand-in for Unity's UnityEngine.SceneManagement: the active scene, LoadScene (done by the Engine at the next frame) and activeSceneChanged.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A Scene holds only a name here, with none of Unity's handle, path, build index or loaded
    /// state.
    /// </summary>
    public struct Scene
    {
        private readonly string m_Name;

        internal Scene(string name)
        {
            m_Name = name;
        }

        public string name
        {
            get { return m_Name ?? string.Empty; }
        }
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }

        internal static void RaiseLoaded(Scene previous)
        {
            if (activeSceneChanged != null)
            {
                activeSceneChanged(previous, active);
            }        }

        internal static void Reset()
        {
            active = default(Scene);
            activeSceneChanged = null;
        }
    }
}
