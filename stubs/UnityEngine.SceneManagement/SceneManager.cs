// Stand-in for UnityEngine.SceneManagement: a scene load destroys all but DontDestroyOnLoad objects at
// the next frame and builds the scene's objects from the component data (no scene files); a scene
// loaded by name is the build index that prefabs.json's "sceneNames" gives it.
// Not Unity's code; written from how src/ uses it.
using System;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public partial struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name => buildIndex.ToString();
        public bool isLoaded => true;
        public bool IsValid() => true;
    }

    public static partial class SceneManager
    {
        internal static int activeIndex;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded { add { } remove { } }
        public static int sceneCount => 1;
        public static int sceneCountInBuildSettings => 12;

        public static Scene GetActiveScene() => new Scene { buildIndex = activeIndex };
        public static void LoadScene(int sceneBuildIndex) => Player.LoadScene(sceneBuildIndex);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => LoadScene(sceneBuildIndex);
        public static void LoadScene(string sceneName) => LoadScene(BuildIndex(sceneName));

        /// <summary>A scene's build index: its number, or its name's entry in prefabs.json's "sceneNames".</summary>
        static int BuildIndex(string sceneName)
            => int.TryParse(sceneName, out int i) ? i : (int?)Scenery.Data["sceneNames"]?[sceneName] ?? 0;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex);
            int frame = Time.frameCount;
            return new AsyncOperation { doneCheck = () => Time.frameCount > frame + 1 };
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(BuildIndex(sceneName));
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => LoadSceneAsync(sceneBuildIndex);
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => new AsyncOperation();

        internal static void RaiseLoaded(int index) => sceneLoaded?.Invoke(new Scene { buildIndex = index }, LoadSceneMode.Single);
    }
}
