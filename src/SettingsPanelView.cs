/*
 * In-game settings button: a click plays the button sound and opens the settings popup. The
 * listener is attached through Init on awake and detached on destroy.
 */
using valvador.ui.view;
using UnityEngine;
using UnityEngine.UI;

public class SettingsPanelView : NView
{
    #region Inspector

    public Button BtnSettings;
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
        AddEvents();
    }

    #endregion

    #region Inspector Events
    private void OnBtnSettingsClick()
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString());

        // SceneNames.Game tells the popup it was opened from the game scene; StartMenuView passes
        // Start.
        SettingsPopupData popupData = new SettingsPopupData(SceneNames.Game);
        PopupManager.Instance.Show(PopupName.SettingsPopup.ToString(), popupData);
    }
    #endregion

    #region Private methods

    private void AddEvents()
    {
        BtnSettings.onClick.AddListener(this.OnBtnSettingsClick);
    }

    private void RemoveEvents()
    {
        BtnSettings.onClick.RemoveListener(this.OnBtnSettingsClick);
    }

    private void OnDestroy()
    {
        RemoveEvents();
    }
    #endregion

}
