using UnityEngine.UI;
using valvador.ui.view;

/// <summary>
/// Shows the theme's board background.
/// </summary>
public class BoardBgView : NView
{
    public Image ImgBg;

    protected override void OnAwake()
    {
        base.OnAwake();
        ImgBg.sprite = ThemeManager.Instance.GetBoardSprite(ThemeBoardSprite.Bg);
    }
}
