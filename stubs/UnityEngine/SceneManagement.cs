// Stand-in for Unity's scene management (UnityEngine.SceneManagement) and AsyncOperation: scenes
// are the ones the host registered with Engine.AddScene, in build order; a load takes effect at the
// end of the frame (Engine.Frame).
using System;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal int index;
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
        public bool isDone => progress >= 1f;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        static int IndexOf(string sceneName)
        {
            int index = Engine.scenes.FindIndex(s => s.name == sceneName);
            return index >= 0 ? index : throw new ArgumentException("Scene '" + sceneName + "' is not in the build");
        }

        public static void LoadScene(string sceneName) => LoadScene(IndexOf(sceneName));

        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.pendingAsync = new AsyncOperation { index = IndexOf(sceneName) };
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.scene, name = Engine.scene >= 0 ? Engine.scenes[Engine.scene].name : "" };
        }
    }
}
