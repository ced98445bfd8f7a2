/*
 * Shows each player's round results from GameEndPopupData, one result row per player. Once the
 * popup has opened, it plays a won or lost sound and forwards button presses to callbacks carried
 * in that data. OnAwake wires the two buttons once, and OnDestroy removes the same listeners.
 * OnSetData runs before each showing and must set _popupData before OnShowComplete or either click
 * handler reads it.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using valvador.ui.popup;

public class GameRoundEndPopup : NPopup
{
    public List<GameEndPopupPlayerResultItem> PlayerResultItemList;
    public Button BtnOk;
    public Button BtnCancel;
    public Text TxtBtnOk;
    public Text TxtBtnCancel;
    /// <summary>
    /// Kept from OnSetData so the show-complete and click handlers can reach the players and the
    /// callbacks.
    /// </summary>
    GameEndPopupData _popupData;

    protected override void OnAwake()
    {
        base.OnAwake();
        Init();
    }

    void Init()
    {
        AddEvents();
    }

    protected override void OnSetData(object data)
    {
        base.OnSetData(data);
        _popupData = data as GameEndPopupData;

        // The turn-score text is hidden on the first and last game. With EndGameCount 3 it shows
        // only when CurrentGameCount is 2. In a one-game match both flags are true, so it is
        // hidden.
        var isFirstGame = _popupData.CurrentGameCount == 1;
        var isLastGame = _popupData.CurrentGameCount == _popupData.EndGameCount;

        // Rows are paired with players by index, so PlayerResultItemList needs at least as many
        // entries as PlayerVmList. Any extra rows keep what they last showed.
        for (var i = 0; i < _popupData.PlayerVmList.Count; i++)
        {
            var playerVm = _popupData.PlayerVmList[i];
            var playerResultItem = PlayerResultItemList[i];

            playerResultItem.SetName(playerVm.PlayerData.AvatarData.Name);
            playerResultItem.SetTurnScore(playerVm.PlayerData.ScoreVm.TurnScoreTotal);
            playerResultItem.SetTotalScore(playerVm.PlayerData.ScoreVm.TotalScore);
            playerResultItem.SetAvatar(playerVm.PlayerData.AvatarData.SpriteName);
            playerResultItem.SetIsWon(playerVm.IsWon);

            if (isFirstGame || isLastGame)
            {
                playerResultItem.TxtTurnScore.gameObject.SetActive(false);
            }
            else
            {
                playerResultItem.TxtTurnScore.gameObject.SetActive(true);
            }
        }

        // The OK button shows match progress, such as "2/5", instead of a translated label.
        TxtBtnOk.text = _popupData.CurrentGameCount + "/" + _popupData.EndGameCount;
        TxtBtnCancel.text = TranslationManager.Instance.GetText("btn_home");
    }

    protected override void OnShowComplete()
    {
        // Takes the first player flagged IsWon. The won sound plays only when that player's Id
        // equals PlayerId.One, so any other winner plays the lost sound.
        var playerVm = _popupData.PlayerVmList.Find(x => x.IsWon == true);
        if (playerVm.PlayerData.Id == PlayerId.One.ToInt())
        {
            SoundManager.Instance.Play(SoundName.RoundWon.ToString(), 0.25f);

        }
        else
        {
            SoundManager.Instance.Play(SoundName.RoundLost.ToString(), 0.25f);
        }

        if (_popupData.OnPopupShowComplete != null)
        {
            _popupData.OnPopupShowComplete.Invoke(_popupData);
        }
    }

    void OnBtnOkClick()
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString(), 0f);
        // Hide is requested before OnOk runs, and the same data object is passed back to the
        // caller.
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
