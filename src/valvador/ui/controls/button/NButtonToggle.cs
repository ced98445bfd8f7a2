using UnityEngine;
using valvador.ui.controls.toggle;

namespace valvador.ui.controls.button
{
    /// <summary>
    /// A toggle drawn as BtnNormal when off and BtnSelected when on; each holds a caption Text.
    /// </summary>
    public class NButtonToggle : NToggle
    {
        public GameObject BtnNormal;
        public GameObject BtnSelected;

        protected override void OnSelectedChanged()
        {
            base.OnSelectedChanged();
            BtnNormal.SetActive(!_selected);
            BtnSelected.SetActive(_selected);
        }
    }
}
