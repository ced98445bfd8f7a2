using valvador.core;

namespace valvador.ui.popup
{
    /// <summary>
    /// Base popup. NPopupManager runs the hooks: OnSetData, OnShow, then OnShowComplete once the show
    /// animation ends; OnHide before it goes.
    /// </summary>
    public class NPopup : NBehaviour
    {
        internal void SetData(object data)
        {
            OnSetData(data);
        }

        internal void Show()
        {
            OnShow();
        }

        internal void ShowComplete()
        {
            OnShowComplete();
        }

        internal void Hide()
        {
            OnHide();
        }

        protected virtual void OnSetData(object data)
        {
        }

        protected virtual void OnShow()
        {
        }

        protected virtual void OnShowComplete()
        {
        }

        protected virtual void OnHide()
        {
        }
    }
}
