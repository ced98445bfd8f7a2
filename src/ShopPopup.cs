using UnityEngine.UI;
using valvador.ui.popup;

/// <summary>
/// The theme store: lists the themes, selects an unlocked one, and offers a rate for a premium one.
/// </summary>
public class ShopPopup : NPopup
{
    public ShopPopupCarousel ThemeCarousel;
    public Button BtnClose;

    protected override void OnAwake()
    {
        base.OnAwake();
        AddEvents();
    }

    protected override void OnSetData(object data)
    {
        base.OnSetData(data);
        // The data argument is not used; the themes always come from ThemeDataManager.
        ThemeCarousel.SetData(DataManagers.Instance.ThemeDataManager.DataCollection.DataList);
        ThemeCarousel.Init();
    }

    /// <summary>
    /// A Score price is unlocked by the saved total score; a Social price once the user has rated.
    /// </summary>
    public static bool IsUnlocked(ThemeData themeData)
    {
        if (themeData.Price.Type == CurrencyType.Social.ToInt())
        {
            return DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.Rated;
        }

        return themeData.Price.Value <= DataManagers.Instance.ScoreDataManager.GetTotalScore();
    }

    /// <summary>
    /// Unlocked: select it. Locked with a Social price: ask to rate, then select it. Locked with a
    /// Score price: nothing.
    /// </summary>
    public void OnSelectTheme(ThemeData themeData)
    {
        if (IsUnlocked(themeData))
        {
            SelectTheme(themeData);
        }
        else if (themeData.Price.Type == CurrencyType.Social.ToInt())
        {
            ConfirmPopupData popupData = new ConfirmPopupData(
                SpritePaths.ICON_QUESTION_BROWN,
                TranslationManager.Instance.GetText("confirm_popup_info_selectTheme"),
                themeData,
                TranslationManager.Instance.GetText("btn_rateUs"),
                TranslationManager.Instance.GetText("btn_cancel"),
                OnRateConfirmOk,
                null);
            PopupManager.Instance.Show(PopupName.ConfirmPopup.ToString(), popupData);
        }
    }

    void OnRateConfirmOk(ConfirmPopupData popupData)
    {
        Game.Instance.RateUs();
        SelectTheme(popupData.Data as ThemeData);
    }

    void SelectTheme(ThemeData themeData)
    {
        DataManagers.Instance.ThemeDataManager.SelectTheme(themeData);
        DataManagers.Instance.ThemeDataManager.Save();
        ThemeCarousel.Refresh();
    }

    void OnBtnCloseClick()
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString(), 0f);
        PopupManager.Instance.Hide(this);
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
