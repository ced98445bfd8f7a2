/*
 * Shows the final results when a match ends. It uses the same per-player rows as the round-end
 * popup, translated header and button labels, and a shine effect. OnAwake wires the buttons once.
 * OnSetData hides the shine and fills the rows before each showing. OnShowComplete plays the win
 * sound, runs the show-complete callback and then starts the shine. OK and cancel both hide the
 * popup and pass the same data object to OnOk or OnCancel.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using valvador.ui.popup;

public class GameWonPopup : NPopup
{
    public List<GameEndPopupPlayerResultItem> PlayerResultItemList;
    public Button BtnOk;
    public Button BtnCancel;
    public Text TxtHeader;
    public Text TxtBtnOk;
    public Text TxtBtnCancel;
    public NShine Shine;
    GameEndPopupData _popupData;

    protected override void OnAwake()
    {
        base.OnAwake();
        AddEvents();
    }

    protected override void OnSetData(object data)
    {
        base.OnSetData(data);
        // Hidden on each new data so the shine appears only when OnShowComplete calls Show.
        Shine.Hide();
        _popupData = data as GameEndPopupData;

        for (var i = 0; i < _popupData.PlayerVmList.Count; i++)
        {
            var playerVm = _popupData.PlayerVmList[i];
            var playerResultItem = PlayerResultItemList[i];

            playerResultItem.SetName(playerVm.PlayerData.AvatarData.Name);
            playerResultItem.SetTurnScore(playerVm.PlayerData.ScoreVm.TurnScoreTotal);
            playerResultItem.SetTotalScore(playerVm.PlayerData.ScoreVm.TotalScore);
            playerResultItem.SetAvatar(playerVm.PlayerData.AvatarData.SpriteName);
            playerResultItem.SetIsWon(playerVm.IsWon);

            // Unlike the round-end popup, turn scores are hidden only when EndGameCount equals
            // GameCount.One. CurrentGameCount is not checked here.
            if (_popupData.EndGameCount == GameCount.One.ToInt())
            {
                playerResultItem.TxtTurnScore.gameObject.SetActive(false);
            }
            else
            {
                playerResultItem.TxtTurnScore.gameObject.SetActive(true);
            }
        }
        
        TxtHeader.text = TranslationManager.Instance.GetText("gameWon_popup_header");
        TxtBtnOk.text = TranslationManager.Instance.GetText("btn_playAgain");
        TxtBtnCancel.text = TranslationManager.Instance.GetText("btn_home");
    }

    protected override void OnShowComplete()
    {
        SoundManager.Instance.Play(SoundName.GameWon.ToString(), 0.25f);
        if (_popupData.OnPopupShowComplete != null)
        {
            _popupData.OnPopupShowComplete.Invoke(_popupData);
        }

        // Started after the show-complete callback has returned.
        Shine.Show();
    }

    void OnBtnOkClick()
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString(), 0f);
        // Hide is requested before OnOk runs.
        PopupManager.Instance.Hide(this);
        if (_popupData.OnOk != null)
        {
            _popupData.OnOk.Invoke(_popupData);
        }
    }

    void OnBtnCancelClick()
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString(), 0f);
        PopupManager.Instance.Hide(this);
        if (_popupData.OnCancel != null)
        {
            _popupData.OnCancel.Invoke(_popupData);
        }
    }

    void AddEvents()
    {
        BtnOk.onClick.AddListener(OnBtnOkClick);
        BtnCancel.onClick.AddListener(OnBtnCancelClick);
    }

    void RemoveEvents()
    {
        BtnOk.onClick.RemoveListener(OnBtnOkClick);
        BtnCancel.onClick.RemoveListener(OnBtnCancelClick);
    }

    void OnDestroy()
    {
        RemoveEvents();
    }
}
