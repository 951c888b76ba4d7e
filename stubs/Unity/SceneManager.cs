// Stand-in for the Unity engine (headless): SceneManager and Scene. Scenes are not stored: loading one only destroys
// the root objects not marked DontDestroyOnLoad and renames the active scene.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        private readonly string _name;

        internal Scene(string name)
        {
            _name = name;
        }

        public string name => _name ?? "";
        public override string ToString() => name;
    }

    public static class SceneManager
    {
        private static Scene s_active = new Scene("");

        public static Scene GetActiveScene() => s_active;
        internal static void SetActive(string name) => s_active = new Scene(name);

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        // Takes effect at once (Unity waits for the end of the frame); the objects of the new scene are the host's to make.
        // Single destroys the roots not marked DontDestroyOnLoad and makes the scene active; Additive changes nothing.
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                PlayerLoopCore.DestroyRoots(true);
                s_active = new Scene(sceneName);
            }
        }
    }
}
