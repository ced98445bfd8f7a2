/*
 * Lists rank achievements in a carousel each time data is set. OK and close both just hide the
 * popup.
 */
using UnityEngine.UI;
using valvador.ui.popup;

public class RankListPopup : NPopup
{
    public RankListPopupCarousel RankCarousel;
    public Button BtnOk;
    public Button BtnClose;
    public Text TxtBtnOk;

    protected override void OnAwake()
    {
        base.OnAwake();
        AddEvents();
    }

    protected override void OnSetData(object data)
    {
        base.OnSetData(data);
        // The data argument is not used. The list always comes from the achievement data manager.
        SetCarousel();
        TxtBtnOk.text = TranslationManager.Instance.GetText("btn_ok");
    }

    public void SetCarousel()
    {
        var dataList = DataManagers.Instance.AchievementDataManager.DataCollection.DataList;
        // With no achievements, the carousel is cleared and Init is skipped, so no items are
        // built.
        if (dataList.Count == 0)
        {
            RankCarousel.Clear();
            return;
        }

        // SetData must come before Init, because Init builds items from the list that SetData
        // stores.
        RankCarousel.SetData(dataList);
        RankCarousel.Init();
    }


    void OnBtnOkClick()
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString(), 0f);
        PopupManager.Instance.Hide(this);
    }

    void OnBtnCloseClick()
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString(), 0f);
        PopupManager.Instance.Hide(this);
    }

    void AddEvents()
    {
        BtnOk.onClick.AddListener(OnBtnOkClick);
        BtnClose.onClick.AddListener(OnBtnCloseClick);
    }

    void RemoveEvents()
    {
        BtnOk.onClick.RemoveListener(OnBtnOkClick);
        BtnClose.onClick.RemoveListener(OnBtnCloseClick);
    }

    void OnDestroy()
    {
        RemoveEvents();
    }
}
