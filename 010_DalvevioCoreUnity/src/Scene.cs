namespace Dalvevio.Core.Unity
{
    /// <summary>
    /// A scene known by its name; Load replaces the running scene with it.
    /// </summary>
    public sealed class Scene : IScene
    {
        private readonly string mSceneName;

        public Scene(string sceneName)
        {
            mSceneName = sceneName;
        }

        public void Load()
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(mSceneName);
        }
    }
}
