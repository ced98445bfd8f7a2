using valvador.core;

namespace valvador.ui.view
{
    /// <summary>
    /// Base of the screen views.
    /// </summary>
    public class NView : NBehaviour
    {
    }
}
