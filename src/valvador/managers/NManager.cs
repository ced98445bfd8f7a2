using valvador.core;

namespace valvador.managers
{
    /// <summary>
    /// Base of the managers that live beside Game for the whole run.
    /// </summary>
    public class NManager : NBehaviour
    {
    }
}
