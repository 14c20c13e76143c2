// Stands in for Unity's scene manager: the host sets the scene count; loading a scene makes it the active one.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        private static int activeScene;

        public static int sceneCountInBuildSettings { get; set; } = 1;

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = activeScene };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            activeScene = sceneBuildIndex;
        }
    }
}
