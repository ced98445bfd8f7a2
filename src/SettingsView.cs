/*
 * Binds the game settings panel to saved user settings: Batak and Ihale type toggles, a has-upper
 * on/off toggle shown only for Ihale, and a button that steps the game count. On awake, handlers
 * are subscribed first, then Init copies saved values into the controls and fills translated
 * labels. Every user change is written through SettingsDataManager and saved at once. The
 * has-upper row's visibility is always read from the saved game type, never from the toggles,
 * which is why saving must come before refreshing.
 */
using valvador.ui.controls.button;
using valvador.ui.controls.toggle;
using valvador.ui.view;
using UnityEngine;
using UnityEngine.UI;

public class SettingsView : NView
{
    #region Inspector

    public NToggleGroup ToggleGroupGameType;
    public NToggle ToogleGameTypeBatak;
    public NToggle ToogleGameTypeIhale;

    public NToggle ToggleHasUpper;
    public NButtonToggle BtnToggleHasUpper;

    public Text TxtHasUpperLabel_1;
    public Text TxtHasUpperLabel_2;

    public Button BtnGameCount;
    public Text TxtGameCount;

    #endregion

    #region Overrided methods

    protected override void OnAwake()
    {
        base.OnAwake();
        AddEvents();
        Init();
    }

    #endregion

    #region Private methods

    private void Init()
    {
        // Any saved value other than Batak, an unknown int included, selects the Ihale toggle.
        GameTypeId gameTypeId = (GameTypeId)DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.GameTypeId;
        if (gameTypeId == GameTypeId.Batak)
        {
            SetToggleGameType(ToogleGameTypeBatak, true);
        }
        else
        {
            SetToggleGameType(ToogleGameTypeIhale, true);
        }

        SetToggleHasUpper(DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.HasUpper);
        SetGameCount(DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.GameCount);

        RefreshToggleHasUpperVisibility();

        // Called directly to fill the labels; the language id argument is never used.
        OnChangeLanguage((LanguageId)DataManagers.Instance.SettingsDataManager.UserDataCollection.AppSettingData.LanguageId);
    }

    private void OnToggleGameType(NToggle obj)
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString());

        // Maps the sender by reference: the Batak toggle is Batak and any other toggle is Ihale.
        GameTypeId gameTypeId = obj == ToogleGameTypeBatak ? GameTypeId.Batak : GameTypeId.Ihale;

        if (gameTypeId == GameTypeId.Batak)
        {
            // If the clicked toggle now reports not selected, it is forced back on and the handler
            // returns before saving, so no type is saved while its toggle is off.
            if (!ToogleGameTypeBatak.Selected)
            {
                ToogleGameTypeBatak.SetSelected(true, true);
                return;
            }
        }
        else if (gameTypeId == GameTypeId.Ihale)
        {
            if (!ToogleGameTypeIhale.Selected)
            {
                ToogleGameTypeIhale.SetSelected(true, true);
                return;
            }
        }

        // The type is saved before SetToggleGameType, because RefreshToggleHasUpperVisibility
        // reads the saved value. Reversing the order would show the has-upper row for the previous
        // type.
        DataManagers.Instance.SettingsDataManager.SetUserGameType(gameTypeId.ToInt());
        DataManagers.Instance.SettingsDataManager.Save();
        // obj.Selected is true here, because the unselected case returned above.
        SetToggleGameType(obj, obj.Selected);
    }

    private void SetToggleGameType(NToggle obj, bool value)
    {
        ToggleGroupGameType.SetSelectedToggle(obj, value);

        RefreshToggleHasUpperVisibility();
    }

    private void OnToggleHasUpper(NToggle obj)
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString());
        // Saves the toggle state as it stands after the click.
        DataManagers.Instance.SettingsDataManager.SetUserGameHasUpper(obj.Selected);
        DataManagers.Instance.SettingsDataManager.Save();
    }

    private void SetToggleHasUpper(bool value)
    {
        ToggleHasUpper.SetSelected(value, false);
    }

    /// <summary>
    /// Shows or hides the has-upper toggle and both labels. They are visible only for Ihale.
    /// </summary>
    private void RefreshToggleHasUpperVisibility()
    {
        GameTypeId gameTypeId = (GameTypeId)DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.GameTypeId;
        // Any saved value except Ihale, including Batak, hides the row.
        bool show = gameTypeId == GameTypeId.Ihale;

        ToggleHasUpper.SetVisible(show);
        TxtHasUpperLabel_1.gameObject.SetActive(show);
        TxtHasUpperLabel_2.gameObject.SetActive(show);
    }

    private void OnBtnGameCountClick()
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString());

        GameCount currentValue = (GameCount)DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.GameCount;
        // Next is an extension whose result is shown and saved as is; since GameCount values are
        // 1, 3 and 5, the saved int is the count itself, not an index.
        GameCount nextValue = currentValue.Next();

        SetGameCount(nextValue.ToInt());

        DataManagers.Instance.SettingsDataManager.SetUserGameCount(nextValue.ToInt());
        DataManagers.Instance.SettingsDataManager.Save();
    }

    private void SetGameCount(int value)
    {
        // Shows the number itself, e.g. 3 for GameCount.Three.
        TxtGameCount.text = value.ToString();
    }

    public void OnChangeLanguage(LanguageId languageId)
    {
        TxtHasUpperLabel_1.text = TranslationManager.Instance.GetText("info_gameType_title_1");
        TxtHasUpperLabel_2.text = TranslationManager.Instance.GetText("info_gameType_title_2");

        // GetComponentInChildren<Text> takes the first Text on or under each button, so each
        // button's label must be its first Text.
        BtnToggleHasUpper.BtnNormal.GetComponentInChildren<Text>().text = TranslationManager.Instance.GetText("btn_off");
        BtnToggleHasUpper.BtnSelected.GetComponentInChildren<Text>().text = TranslationManager.Instance.GetText("btn_on");
    }

    #endregion


    #region Private methods

    private void AddEvents()
    {
        ToogleGameTypeBatak.NToggleEvent += OnToggleGameType;
        ToogleGameTypeIhale.NToggleEvent += OnToggleGameType;
        ToggleHasUpper.NToggleEvent += OnToggleHasUpper;
        BtnGameCount.onClick.AddListener(this.OnBtnGameCountClick);

        // The static manager's event keeps this view referenced until OnDestroy removes the
        // handler.
        SettingsManager.Instance.OnChangeLanguageEvent += OnChangeLanguage;
    }

    private void RemoveEvents()
    {
        ToogleGameTypeBatak.NToggleEvent -= OnToggleGameType;
        ToogleGameTypeIhale.NToggleEvent -= OnToggleGameType;
        ToggleHasUpper.NToggleEvent -= OnToggleHasUpper;
        BtnGameCount.onClick.RemoveListener(this.OnBtnGameCountClick);

        SettingsManager.Instance.OnChangeLanguageEvent -= OnChangeLanguage;
    }

    private void OnDestroy()
    {
        RemoveEvents();
    }

    #endregion
}
