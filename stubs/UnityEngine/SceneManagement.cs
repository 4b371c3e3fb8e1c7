// Stand-in for Unity's scene manager (not Unity's code): scenes are the ones the host registered
// with Engine.RegisterScene, in that build order.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public int buildIndex { get; internal set; }

        public string name { get { return Engine.SceneName(buildIndex); } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.activeScene };
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.LoadScene(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.LoadScene(Engine.SceneIndex(sceneName));
        }
    }
}
