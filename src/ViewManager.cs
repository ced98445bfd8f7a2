using valvador.ui.view;
using UnityEngine;

/// <summary>
/// Exposes this NViewManager as a static Instance, set in OnAwake; it is null before then, and a
/// later instance replaces it.
/// </summary>
public class ViewManager : NViewManager
{
    public static ViewManager Instance
    {
        get { return _instance; }
    }

    #region Overrided methods

    protected override void OnAwake()
    {
        base.OnAwake();

        _instance = this;
    }

    #endregion

    private static ViewManager _instance = null;
}
