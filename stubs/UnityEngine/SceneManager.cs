// Stand-in for UnityEngine.SceneManagement.SceneManager: loading a scene destroys what is not kept
// with DontDestroyOnLoad and runs the builder that the host registered for that scene index.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var operation = new AsyncOperation();
            PlayerLoop.LoadScene(sceneBuildIndex, operation);
            return operation;
        }
    }
}
