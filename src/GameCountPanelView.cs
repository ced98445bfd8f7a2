using UnityEngine.UI;
using valvador.ui.view;

/// <summary>
/// Shows the game of the match, e.g. "2/5".
/// </summary>
public class GameCountPanelView : NView
{
    public Text TxtGameCount;

    public void SetGameCount(int current, int total)
    {
        TxtGameCount.text = current + "/" + total;
    }
}
