/*
 * One row of the rank list. SetData fills the icon, the translated name and the formatted MaxValue
 * from an AchievementData. SetState switches the overlay background and fades the contents. The
 * carousel calls SetData before SetState and reads AchievementData back for its state checks.
 */
using UnityEngine;
using UnityEngine.UI;
using valvador.assets;
using valvador.core;
using valvador.ui.controls.carousel;
using valvador.util;

public class RankListPopupCarouselItem : NCarouselItem
{
    public Image BgNormal;
    public Image BgSelected;
    public Image BgLocked;
    public Image ImgIconRank;
    public Image ImgIconScore;
    public Text TxtName;
    public Text TxtValue;
    AchievementData _achievementData;
    RankListPopupCarouselItemState _state;

    public AchievementData AchievementData { get { return _achievementData; } }

    public void SetData(AchievementData achievementData)
    {
        _achievementData = achievementData;
        // The sprite path is built from the achievement Id, so each Id needs a matching icon_rank_
        // sprite in that folder.
        var imagePath = "sprites\\icons\\ranks\\icon_rank_" + achievementData.Id;
        ImgIconRank.sprite = NAsset.GetSpriteFromPath(imagePath);
        TxtName.text = TranslationManager.Instance.GetText(_achievementData.Name);
        TxtValue.text = _achievementData.MaxValue.ToFormat();
    }

    public void SetState(RankListPopupCarouselItemState state)
    {
        _state = state;

        // Both overlays are turned off first, so only the one for the new state shows. Normal
        // leaves both off.
        BgSelected.gameObject.SetActive(false);
        BgLocked.gameObject.SetActive(false);
        // Normal changes no alpha values. Only Selected and Locked set them, to 1 and 0.5.
        switch (_state)
        {
            case RankListPopupCarouselItemState.Selected:
                BgSelected.gameObject.SetActive(true);
                ImgIconRank.color = ImgIconRank.color.SetAlpha(1f);
                ImgIconScore.color = ImgIconScore.color.SetAlpha(1f);
                TxtName.color = TxtName.color.SetAlpha(1f);
                TxtValue.color = TxtValue.color.SetAlpha(1f);
                break;

            case RankListPopupCarouselItemState.Locked:
                BgLocked.gameObject.SetActive(true);
                ImgIconRank.color = ImgIconRank.color.SetAlpha(0.5f);
                ImgIconScore.color = ImgIconScore.color.SetAlpha(0.5f);
                TxtName.color = TxtName.color.SetAlpha(0.5f);
                TxtValue.color = TxtValue.color.SetAlpha(0.5f);
                break;
        }
    }
}
