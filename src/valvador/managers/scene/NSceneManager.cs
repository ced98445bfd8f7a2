namespace valvador.managers.scene
{
    /// <summary>
    /// Loads scenes by name and keeps the name of the last one asked for.
    /// </summary>
    public class NSceneManager : NManager
    {
        public string CurrentSceneName { get; private set; }

        protected override void OnAwake()
        {
            base.OnAwake();
            CurrentSceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        }

        public void LoadScene(string sceneName)
        {
            CurrentSceneName = sceneName;
            UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
        }
    }
}
