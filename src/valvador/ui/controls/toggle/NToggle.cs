/*
 * Turns a Button into an on/off switch. Each click flips the stored state through SetSelected,
 * which first runs the OnSelectedChanged hook for subclasses and then raises NToggleEvent, but
 * only when asked to notify.
 */
using UnityEngine.UI;
using valvador.core;

namespace valvador.ui.controls.toggle
{
    public delegate void NToggleEventHandler(NToggle toggle);

    /// <summary>
    /// An on/off switch on a Button: a click flips Selected and raises NToggleEvent.
    /// </summary>
    public class NToggle : NBehaviour
    {
        public event NToggleEventHandler NToggleEvent;

        protected bool _selected;
        public bool Selected { get { return _selected; } }

        protected override void OnAwake()
        {
            base.OnAwake();
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        void OnClick()
        {
            SetSelected(!_selected, true);
        }

        public void SetSelected(bool selected, bool notify)
        {
            _selected = selected;
            OnSelectedChanged();

            // With notify false, as NToggleGroup passes, the state and OnSelectedChanged still
            // change but no event is raised, while a click always notifies.
            if (notify && NToggleEvent != null)
            {
                NToggleEvent(this);
            }
        }

        protected virtual void OnSelectedChanged()
        {
        }

        public void SetVisible(bool visible)
        {
            gameObject.SetActive(visible);
        }
    }
}
