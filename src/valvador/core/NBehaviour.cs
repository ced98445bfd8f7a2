using UnityEngine;

namespace valvador.core
{
    /// <summary>
    /// Base behaviour: the engine's Awake runs OnAwake and its Start runs OnStart.
    /// </summary>
    public class NBehaviour : MonoBehaviour
    {
        protected void Awake()
        {
            OnAwake();
        }

        protected void Start()
        {
            OnStart();
        }

        protected virtual void OnAwake()
        {
        }

        protected virtual void OnStart()
        {
        }
    }
}
