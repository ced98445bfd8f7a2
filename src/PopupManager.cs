/*
 * Exposes this popup manager through the static Instance, which is assigned when its OnAwake runs.
 */
using UnityEngine;
using valvador.ui.popup;

public class PopupManager : NPopupManager
{
    static PopupManager _instance = null;
    public static PopupManager Instance { get { return _instance; } }

    protected override void OnAwake()
    {
        base.OnAwake();
        _instance = this;
    }
}
