namespace valvador.data.managers
{
    /// <summary>
    /// Base of the data managers: Init, Load, Save and Reset run the protected hooks.
    /// </summary>
    public class NDataManager
    {
        public void Init()
        {
            OnInit();
        }

        public void Load()
        {
            OnLoad();
        }

        public void Save()
        {
            OnSave();
        }

        public void Reset()
        {
            OnReset();
        }

        protected virtual void OnInit()
        {
        }

        protected virtual void OnLoad()
        {
        }

        protected virtual void OnSave()
        {
        }

        protected virtual void OnReset()
        {
        }
    }
}
