/*
 * Shows or hides the trump panel by activating its object, and writes the suit's enum name as
 * text.
 */
using UnityEngine.UI;
using valvador.ui.view;

/// <summary>
/// Shows the trump suit.
/// </summary>
public class KozIconPanelView : NView
{
    public Text TxtKoz;

    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }

    public void SetKoz(CardType koz)
    {
        TxtKoz.text = koz.ToString();
    }
}
