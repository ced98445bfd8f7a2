using UnityEngine.UI;
using valvador.assets;
using valvador.ui.view;

/// <summary>
/// A seat's avatar picture, translated name and rank icon.
/// </summary>
public class AvatarView : NView
{
    public Image ImgAvatar;
    public Text TxtName;
    public Image ImgRank;

    public void SetAvatar(string spriteName)
    {
        ImgAvatar.sprite = NAsset.GetSpriteFromPath("sprites\\avatars\\" + spriteName);
    }

    /// <summary>
    /// The name is a translation key.
    /// </summary>
    public void SetName(string name)
    {
        TxtName.text = TranslationManager.Instance.GetText(name);
    }

    /// <summary>
    /// Shows the rank icon of the rank id; -1 means no rank and shows none.
    /// </summary>
    public void SetRank(int id)
    {
        ImgRank.gameObject.SetActive(id != -1);

        if (id != -1)
        {
            ImgRank.sprite = NAsset.GetSpriteFromPath("sprites\\icons\\ranks\\icon_rank_" + id);
        }
    }
}
