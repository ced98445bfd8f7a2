using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using valvador.core;

namespace valvador.ui.popup
{
    /// <summary>
    /// Shows and hides the popups that stand under it as children, found by object name.
    /// </summary>
    public class NPopupManager : NBehaviour
    {
        const float SHOW_DURATION = 0.2f;

        readonly List<NPopup> _openPopups = new List<NPopup>();

        public void Show(string popupName, object data)
        {
            NPopup popup = FindPopup(popupName);

            // The newest popup stands on top. The first activation wakes the popup, so its listeners
            // are in place before the data.
            popup.transform.SetAsLastSibling();
            popup.gameObject.SetActive(true);
            if (!_openPopups.Contains(popup))
            {
                _openPopups.Add(popup);
            }

            popup.SetData(data);
            popup.Show();

            popup.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            popup.transform.DOScale(1f, SHOW_DURATION).SetEase(Ease.OutBack).OnComplete(() =>
            {
                if (_openPopups.Contains(popup))
                {
                    popup.ShowComplete();
                }
            });
        }

        public void Hide(NPopup popup)
        {
            popup.Hide();
            popup.gameObject.SetActive(false);
            _openPopups.Remove(popup);
        }

        public int GetOpenCount()
        {
            return _openPopups.Count;
        }

        NPopup FindPopup(string popupName)
        {
            foreach (NPopup popup in GetComponentsInChildren<NPopup>(true))
            {
                if (popup.gameObject.name == popupName)
                {
                    return popup;
                }
            }

            return null;
        }
    }
}
