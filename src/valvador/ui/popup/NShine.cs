using valvador.core;

namespace valvador.ui.popup
{
    /// <summary>
    /// The shine effect behind a popup's header.
    /// </summary>
    public class NShine : NBehaviour
    {
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
