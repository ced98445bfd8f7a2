/*
 * Main menu: on awake it colours the background, wires the start, settings and store buttons, and
 * shows a like-the-game confirm popup when the saved rate state is Ready. Start begins a new game,
 * settings opens the popup with SceneNames.Start, and store opens the shop popup. Yes stores
 * Rated, saves and calls RateUs; cancel stores Ignored and saves, and either answer makes the
 * Ready check fail afterwards.
 */
using valvador.ui.view;
using valvador.util;
using UnityEngine.UI;

/// <summary>
/// Main menu view
/// </summary>
public class StartMenuView : NView
{
    #region Inspector

    public ScoreBoardView ScoreBoardView;
    public Button BtnStartGame;
    public Button BtnSettings;
    public Button BtnStore;
    public Image ImgMainBg;

    #endregion

    #region Overrided methods

    protected override void OnAwake()
    {
        base.OnAwake();
        Init();
    }

    #endregion

    #region Private methods

    private void Init()
    {
        // Set in code, so it replaces whatever colour the Image had in the scene.
        ImgMainBg.color = NColor.RGBToColor(23, 123, 165, 255);

        AddEvents();

        // Checked on each awake; the popup returns every time until an answer moves the state off
        // Ready.
        if (AllowDoYouLikeGame())
        {
            ShowDoYouLikeGamePopup();
        }
    }

    #endregion

    #region Inspector Events

    private void OnBtnStartGameClick()
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString());

        Game.Instance.StartNewGame();
    }

    private void OnBtnSettingsClick()
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString());

        SettingsPopupData popupData = new SettingsPopupData(SceneNames.Start);
        PopupManager.Instance.Show(PopupName.SettingsPopup.ToString(), popupData);
    }


    private void OnBtnStoreClick()
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString());

        PopupManager.Instance.Show(PopupName.ShopPopup.ToString(), null);
    }

    #endregion

    #region Do You Like Game

    private bool AllowDoYouLikeGame()
    {
        UserGameRateData userGameRateData = DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.UserGameRateData;

        // Only Ready passes; Waiting, Rated and Ignored all keep the popup hidden.
        return userGameRateData.State == GameRateState.Ready.ToInt();
    }

    private void ShowDoYouLikeGamePopup()
    {
        // The null third argument fills the slot between the message and the button labels.
        ConfirmPopupData popupData = new ConfirmPopupData(
            SpritePaths.ICON_QUESTION_BROWN,
            TranslationManager.Instance.GetText("confirm_popup_info_doYouLike"),
            null,
            TranslationManager.Instance.GetText("btn_yes"),
            TranslationManager.Instance.GetText("btn_cancel"),
            OnDoYouLikeGameOK,
            OnDoYouLikeGameCANCEL
            );

        PopupManager.Instance.Show(PopupName.ConfirmPopup.ToString(), popupData);
    }

    private void OnDoYouLikeGameOK(ConfirmPopupData popupData)
    {
        // Saved before RateUs runs, so the answer is kept even if RateUs throws.
        DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.UserGameRateData.State = (int)GameRateState.Rated;
        DataManagers.Instance.SettingsDataManager.Save();

        Game.Instance.RateUs();
    }

    private void OnDoYouLikeGameCANCEL(ConfirmPopupData popupData)
    {
        // Ignored is 999, outside Waiting and Ready, so AllowDoYouLikeGame returns false from then
        // on unless the state is changed elsewhere.
        DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.UserGameRateData.State = (int)GameRateState.Ignored;
        DataManagers.Instance.SettingsDataManager.Save();
    }

    #endregion

    #region Private methods

    private void AddEvents()
    {
        BtnStartGame.onClick.AddListener(this.OnBtnStartGameClick);
        BtnSettings.onClick.AddListener(this.OnBtnSettingsClick);
        BtnStore.onClick.AddListener(this.OnBtnStoreClick);
    }

    private void RemoveEvents()
    {
        BtnStartGame.onClick.RemoveListener(this.OnBtnStartGameClick);
        BtnSettings.onClick.RemoveListener(this.OnBtnSettingsClick);
        BtnStore.onClick.RemoveListener(this.OnBtnStoreClick);
    }

    private void OnDestroy()
    {
        RemoveEvents();
    }
    #endregion
}
