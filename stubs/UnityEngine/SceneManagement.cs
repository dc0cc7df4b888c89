// Stands in for Unity's engine: scenes by build index.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        /// <summary>
        /// buildIndex plays no part here, since the roots come from Engine.AllSceneObjects; Unity
        /// gives only the roots of this scene.
        /// </summary>
        public GameObject[] GetRootGameObjects() =>
            Engine.AllSceneObjects().Where(g => g.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.ActiveScene };
    }
}
