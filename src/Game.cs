/*
 * A persistent game root that sets up tweening, assets, data and themes once, opens the start
 * scene after a short wait, and saves data on pause and quit. It maps the Escape key to a
 * confirmation popup: exit on the start scene, return to home on the game scene. It also offers
 * rate and reset actions.
 */
using UnityEngine;
using System.Collections;

using DG.Tweening;

using valvador.game;

public class Game : NGame
{
    #region PROPERTIES

    public static Game Instance { get { return _instance; } }

    #endregion

    #region VARIABLES

    private static Game _instance = null;

    #endregion

    #region FUNCTIONS

    /// <summary>
    /// A second instance destroys itself and returns before any setup, so the steps below run once
    /// per session. Data managers are created, initialised and loaded, in that order, before
    /// ThemeManager.Init runs.
    /// </summary>
    protected override void OnAwake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this;
        DontDestroyOnLoad(gameObject);
        base.OnAwake();
        DOTween.Init();
        valvador.assets.NAsset.Init();
        DataManagers.Instance.Create();
        DataManagers.Instance.Init();
        DataManagers.Instance.Load();
        ThemeManager.Instance.Init();
    }

    protected override void OnStart()
    {
        base.OnStart();
        StartCoroutine(WaitForStart());
    }

    /// <summary>
    /// The 1.5-second wait keeps the launch scene up before the start scene loads; SocialManager is
    /// initialised only after that load call.
    /// </summary>
    private IEnumerator WaitForStart()
    {
        yield return new WaitForSeconds(1.5f);

        SceneManager.Instance.LoadStart();

        SocialManager.Instance.Init();
    }

    private IEnumerator WaitForGame()
    {
        // Yielding even zero seconds defers LoadGame past the current call to a later frame.
        yield return new WaitForSeconds(0.0f);

        SceneManager.Instance.LoadGame();
    }

    protected override void OnStartNewGame()
    {
        base.OnStartNewGame();
        StartCoroutine(WaitForGame());
    }

    protected override void OnContinueGame()
    {
        base.OnContinueGame();
    }

    /// <summary>
    /// Data is saved on every pause change, including resume, because paused is not checked.
    /// </summary>
    protected override void OnGamePause(bool paused)
    {
        base.OnGamePause(paused);
        DataManagers.Instance.Save();
    }

    protected override void OnGameQuit()
    {
        base.OnGameQuit();
        DataManagers.Instance.Save();
    }

    private void Update()
    {       
        // Escape opens a popup only when none is already open, so repeated presses do not stack
        // confirmations. In scenes other than Start and Game it does nothing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {           
            if (SceneManager.Instance.CurrentSceneName == SceneNames.Start.ToString())
            {
                if (PopupManager.Instance.GetOpenCount() == 0)
                {
                    ShowExitGamePopup();
                }
            }
            else if (SceneManager.Instance.CurrentSceneName == SceneNames.Game.ToString())
            {
                if(PopupManager.Instance.GetOpenCount() == 0)
                {
                    ShowReturnToHomePopup();
                }
            }
        }
    }

    #region EXIT GAME FUNCTIONS

    private void ShowExitGamePopup()
    {
        ConfirmPopupData confirmData = new ConfirmPopupData(
            SpritePaths.ICON_QUESTION_BROWN, 
            TranslationManager.Instance.GetText("confirm_popup_info_exitGame"), 
            null,
            TranslationManager.Instance.GetText("btn_yes"),
            TranslationManager.Instance.GetText("btn_no"),
            OnExitGameOK,
            null);

        PopupManager.Instance.Show(PopupName.ConfirmPopup.ToString(), confirmData);
    }

    private void OnExitGameOK(ConfirmPopupData popupData)
    {
        Application.Quit();
    }

    private void ShowReturnToHomePopup()
    {
        ConfirmPopupData confirmData = new ConfirmPopupData(
            SpritePaths.ICON_QUESTION_BROWN,
            TranslationManager.Instance.GetText("confirm_popup_info_returnHome"),
            null,
            TranslationManager.Instance.GetText("btn_yes"),
            TranslationManager.Instance.GetText("btn_no"),
            OnReturnToHomeOK,
            null);

        PopupManager.Instance.Show(PopupName.ConfirmPopup.ToString(), confirmData);
    }

    private void OnReturnToHomeOK(ConfirmPopupData popupData)
    {
        SceneManager.Instance.LoadStart();
    }

    #endregion

    /// <summary>
    /// The rate flag is saved before the store page opens.
    /// </summary>
    public void RateUs()
    {
        DataManagers.Instance.SettingsDataManager.SetRate(true);
        DataManagers.Instance.SettingsDataManager.Save();
        Application.OpenURL(Config.APP_URL_PLAY_STORE);
    }

    /// <summary>
    /// Resets all data managers first, then returns to the start scene.
    /// </summary>
    public void Reset()
    {
        DataManagers.Instance.Reset();

        SceneManager.Instance.LoadStart();
    }

    #endregion
}
