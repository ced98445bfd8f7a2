/*
 * Announces a newly unlocked rank with its icon, translated name and a shine effect. OnSetData
 * loads the icon and texts from RankUnlockPopupData. OnShowComplete plays the unlock sound, runs
 * the optional show-complete callback and then starts the shine. The single close button hides the
 * popup and then calls OnOk with the same data.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using valvador.assets;
using valvador.ui.popup;

public class RankUnlockPopup : NPopup
{
    public Image ImgIconRank;
    public Text TxtTitle_1;
    public Text TxtTitle_2;
    public NShine Shine;
    public Button BtnClose;
    RankUnlockPopupData _popupData;

    protected override void OnAwake()
    {
        base.OnAwake();
        AddEvents();
    }

    protected override void OnSetData(object data)
    {
        // Hidden for each new data so the shine appears only from OnShowComplete.
        Shine.Hide();

        _popupData = data as RankUnlockPopupData;
        // Uses the same Id-based path as the rank list items, so both show the same sprite for a
        // rank.
        var imagePath = "sprites\\icons\\ranks\\icon_rank_" + _popupData.AchievementData.Id;
        ImgIconRank.sprite = NAsset.GetSpriteFromPath(imagePath);
        TxtTitle_1.text = TranslationManager.Instance.GetText("info_rank_unlock_title");
        TxtTitle_2.text = TranslationManager.Instance.GetText(_popupData.AchievementData.Name);
    }

    protected override void OnShowComplete()
    {
        SoundManager.Instance.Play(SoundName.UnlockAchievement.ToString(), 0.25f);
        if (_popupData.OnPopupShowComplete != null)
        {
            _popupData.OnPopupShowComplete.Invoke(_popupData);
        }

        Shine.Show();
    }

    void OnBtnCloseClick()
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString(), 0f);
        PopupManager.Instance.Hide(this);
        // Close serves as the OK action. There is no separate cancel callback.
        if (_popupData.OnOk != null)
        {
            _popupData.OnOk.Invoke(_popupData);
        }
    }

    void AddEvents()
    {
        BtnClose.onClick.AddListener(OnBtnCloseClick);
    }

    void RemoveEvents()
    {
        BtnClose.onClick.RemoveListener(OnBtnCloseClick);
    }

    void OnDestroy()
    {
        RemoveEvents();
    }
}

/// <summary>
/// Carries the achievement to show and the callbacks. onPopupShowComplete defaults to null and is
/// then skipped.
/// </summary>
public class RankUnlockPopupData
{
    public AchievementData AchievementData;
    public RankUnlockPopupResultEvent OnOk;
    public RankUnlockPopupResultEvent OnPopupShowComplete;

    public RankUnlockPopupData()
    {
    }

    public RankUnlockPopupData(AchievementData achievementData, RankUnlockPopupResultEvent onOk, RankUnlockPopupResultEvent onPopupShowComplete = null)
    {
        AchievementData = achievementData;
        OnOk = onOk;
        OnPopupShowComplete = onPopupShowComplete;
    }
}
