using System.Collections.Generic;
using valvador.core;

namespace valvador.ui.controls.toggle
{
    /// <summary>
    /// Toggles of which one is chosen at a time.
    /// </summary>
    public class NToggleGroup : NBehaviour
    {
        public List<NToggle> ToggleList;

        public void SetSelectedToggle(NToggle toggle, bool value)
        {
            foreach (NToggle item in ToggleList)
            {
                item.SetSelected(item == toggle && value, false);
            }
        }
    }
}
