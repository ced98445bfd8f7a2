/*
 * Shows an integer through ToFormat and switches its GameObject on or off.
 */
using valvador.core;
using UnityEngine;
using UnityEngine.UI;

public class ScoreBoardViewItemControl : MonoBehaviour
{
    #region Inspector

    public Text TxtValue;

    #endregion

    #region Properties

    /// <summary>
    /// Starts false and changes only through SetVisible, not with the object's active state.
    /// </summary>
    protected bool _visible;
    public bool Visible
    {
        get { return _visible; }
    }

    #endregion

    public void SetValue(int value)
    {
        TxtValue.text = value.ToFormat();
    }

    public void SetVisible(bool visible)
    {
        _visible = visible;
        this.gameObject.SetActive(_visible);
    }
}
