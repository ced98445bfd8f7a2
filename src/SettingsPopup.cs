/*
 * The popup hooks up its four buttons and SettingsManager's language event in OnAwake, and
 * OnDestroy unhooks them. On each show, OnSetData shows the game settings panel only when the
 * popup was opened from the Start scene, loads the user's avatar sprite and fills in the language
 * texts. The language button only asks SettingsManager to switch, and the labels are rewritten
 * when OnChangeLanguageEvent reaches OnChangeLanguage. The avatar and reset buttons each open
 * another popup and act only in its callback.
 */
using UnityEngine.UI;
using valvador.assets;
using valvador.ui.popup;

/// <summary>
/// Settings: the game settings (from the menu only, as a match reads them live), the language, the
/// user's avatar and the reset of all data.
/// </summary>
public class SettingsPopup : NPopup
{
    public SettingsView SettingsView;
    public Button BtnLanguage;
    public Text TxtLanguage;
    public Button BtnAvatar;
    public Image ImgAvatar;
    public Button BtnReset;
    public Button BtnClose;
    public Text TxtBtnClose;

    protected override void OnAwake()
    {
        base.OnAwake();
        AddEvents();
    }

    protected override void OnSetData(object data)
    {
        base.OnSetData(data);
        // The argument must be a SettingsPopupData: the as cast turns anything else into null, and
        // the next line then throws.
        var popupData = data as SettingsPopupData;

        SettingsView.gameObject.SetActive(popupData.SceneName == SceneNames.Start);
        SetAvatar(DataManagers.Instance.AvatarDataManager.UserDataCollection.UserAvatarData.AvatarData);
        // This is called directly with the saved language, so the labels are right on every show
        // and not only after a change event.
        OnChangeLanguage((LanguageId)DataManagers.Instance.SettingsDataManager.UserDataCollection.AppSettingData.LanguageId);
    }

    void SetAvatar(AvatarData avatarData)
    {
        ImgAvatar.sprite = NAsset.GetSpriteFromPath("sprites\\avatars\\" + avatarData.SpriteName);
    }

    void OnChangeLanguage(LanguageId languageId)
    {
        TxtLanguage.text = DataManagers.Instance.LanguageDataManager.GetLanguageData(languageId.ToInt()).Name;
        // The close caption is read again from TranslationManager, so it uses whatever language
        // TranslationManager has active.
        TxtBtnClose.text = TranslationManager.Instance.GetText("btn_ok");
    }

    /// <summary>
    /// Moves to the next language of init_language, wrapping after the last.
    /// </summary>
    void OnBtnLanguageClick()
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString());

        var dataList = DataManagers.Instance.LanguageDataManager.DataCollection.DataList;
        int languageId = DataManagers.Instance.SettingsDataManager.UserDataCollection.AppSettingData.LanguageId;
        // If there are three languages and the current one is at index 2, then (2 + 1) % 3 picks
        // index 0. An id missing from the list gives -1, which also picks index 0.
        int index = dataList.FindIndex(x => x.Id == languageId);
        var next = dataList[(index + 1) % dataList.Count];

        SettingsManager.Instance.SetUserLanguage((LanguageId)next.Id);
    }

    void OnBtnAvatarClick()
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString());
        // The popup data carries OnAvatarSelectOk, which runs with the avatar the user picks.
        PopupManager.Instance.Show(PopupName.AvatarSelectPopup.ToString(), new AvatarSelectPopupData(OnAvatarSelectOk));
    }

    void OnAvatarSelectOk(AvatarSelectPopupData popupData, AvatarData avatarData)
    {
        // The choice is stored in AvatarDataManager first, and then this popup's image is updated
        // to match it.
        DataManagers.Instance.AvatarDataManager.SetUserAvatarData(avatarData);
        SetAvatar(avatarData);
    }

    void OnBtnResetClick()
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString());

        // OnResetConfirmOk is the only callback passed, so Game.Instance.Reset runs only from that
        // answer.
        ConfirmPopupData popupData = new ConfirmPopupData(
            SpritePaths.ICON_QUESTION_BROWN,
            TranslationManager.Instance.GetText("confirm_popup_info_resetGame"),
            null,
            TranslationManager.Instance.GetText("btn_yes"),
            TranslationManager.Instance.GetText("btn_no"),
            OnResetConfirmOk,
            null);
        PopupManager.Instance.Show(PopupName.ConfirmPopup.ToString(), popupData);
    }

    void OnResetConfirmOk(ConfirmPopupData popupData)
    {
        Game.Instance.Reset();
    }

    void OnBtnCloseClick()
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString());
        PopupManager.Instance.Hide(this);
    }

    void AddEvents()
    {
        BtnLanguage.onClick.AddListener(OnBtnLanguageClick);
        BtnAvatar.onClick.AddListener(OnBtnAvatarClick);
        BtnReset.onClick.AddListener(OnBtnResetClick);
        BtnClose.onClick.AddListener(OnBtnCloseClick);
        // This event belongs to SettingsManager.Instance rather than to this popup, so
        // RemoveEvents must take the handler off when the popup is destroyed.
        SettingsManager.Instance.OnChangeLanguageEvent += OnChangeLanguage;
    }

    void RemoveEvents()
    {
        BtnLanguage.onClick.RemoveListener(OnBtnLanguageClick);
        BtnAvatar.onClick.RemoveListener(OnBtnAvatarClick);
        BtnReset.onClick.RemoveListener(OnBtnResetClick);
        BtnClose.onClick.RemoveListener(OnBtnCloseClick);
        SettingsManager.Instance.OnChangeLanguageEvent -= OnChangeLanguage;
    }

    void OnDestroy()
    {
        RemoveEvents();
    }
}
