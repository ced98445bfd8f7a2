using valvador.core;

namespace valvador.game
{
    /// <summary>
    /// Base of the game object: starting a new game and the engine's pause and quit messages.
    /// </summary>
    public class NGame : NBehaviour
    {
        public void StartNewGame()
        {
            OnStartNewGame();
        }

        protected virtual void OnStartNewGame()
        {
        }

        protected virtual void OnContinueGame()
        {
        }

        protected virtual void OnGamePause(bool paused)
        {
        }

        protected virtual void OnGameQuit()
        {
        }

        private void OnApplicationPause(bool paused)
        {
            OnGamePause(paused);
        }

        private void OnApplicationQuit()
        {
            OnGameQuit();
        }
    }
}
