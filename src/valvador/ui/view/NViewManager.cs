using valvador.core;

namespace valvador.ui.view
{
    /// <summary>
    /// Base of the scene's view manager.
    /// </summary>
    public class NViewManager : NBehaviour
    {
    }
}
