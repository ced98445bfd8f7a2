/*
 * Shows the results when a game is lost. OnSetData fills one result row per player from
 * GameEndPopupData and sets the translated header and button labels. When the show completes it
 * plays the lost sound at 0.25 and calls OnPopupShowComplete. OK (play again) and Cancel (home)
 * hide the popup and then call OnOk or OnCancel with the same data.
 */
using valvador.ui.popup;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameLostPopup : NPopup
{
	public List<GameEndPopupPlayerResultItem> PlayerResultItemList;

	public Button BtnOk;
	public Button BtnCancel;

	public Text TxtHeader;
	public Text TxtBtnOk;
	public Text TxtBtnCancel;

	private GameEndPopupData _popupData;

	public GameLostPopup() : base()
	{
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		Init();
	}

	private void Init()
	{
		AddEvents();
	}

	protected override void OnSetData(object data)
	{
		base.OnSetData(data);
		_popupData = data as GameEndPopupData;

		// Rows are matched by index, so PlayerResultItemList needs at least as many entries as
		// PlayerVmList. Rows beyond the player count keep whatever they showed before.
		for (int i = 0; i < _popupData.PlayerVmList.Count; i++)
		{
			GameEndPopupPlayerVm playerVm = _popupData.PlayerVmList[i];
			GameEndPopupPlayerResultItem playerResultItem = PlayerResultItemList[i];
			playerResultItem.SetName(playerVm.PlayerData.AvatarData.Name);
			playerResultItem.SetTurnScore(playerVm.PlayerData.ScoreVm.TurnScoreTotal);
			playerResultItem.SetTotalScore(playerVm.PlayerData.ScoreVm.TotalScore);
			playerResultItem.SetAvatar(playerVm.PlayerData.AvatarData.SpriteName);
			playerResultItem.SetIsWon(playerVm.IsWon);

			// When EndGameCount equals GameCount.One, the turn-score text is hidden. Any other
			// count shows it again, which restores a row that an earlier showing had hidden.
			if(_popupData.EndGameCount == (int)GameCount.One)
			{
				playerResultItem.TxtTurnScore.gameObject.SetActive(false);
			}
			else
			{
				playerResultItem.TxtTurnScore.gameObject.SetActive(true);
			}
		}

		TxtHeader.text = TranslationManager.Instance.GetText("gameLost_popup_header");
		TxtBtnOk.text = TranslationManager.Instance.GetText("btn_playAgain");
		TxtBtnCancel.text = TranslationManager.Instance.GetText("btn_home");
	}

	protected override void OnShowComplete()
	{
		SoundManager.Instance.Play(SoundName.GameLost.ToString(), 0.25f);
		if (_popupData.OnPopupShowComplete != null)
		{
			_popupData.OnPopupShowComplete(_popupData);
		}
	}

	private void OnBtnOkClick()
	{
		SoundManager.Instance.Play(SoundName.ButtonClick.ToString());
		PopupManager.Instance.Hide(this);
		if (_popupData.OnOk != null)
		{
			_popupData.OnOk(_popupData);
		}
	}

	private void OnBtnCancelClick()
	{
		SoundManager.Instance.Play(SoundName.ButtonClick.ToString());
		PopupManager.Instance.Hide(this);
		if (_popupData.OnCancel != null)
		{
			_popupData.OnCancel(_popupData);
		}
	}

	private void AddEvents()
	{
		BtnOk.onClick.AddListener(OnBtnOkClick);
		BtnCancel.onClick.AddListener(OnBtnCancelClick);
	}
	private void RemoveEvents()
	{
		BtnOk.onClick.RemoveListener(OnBtnOkClick);
		BtnCancel.onClick.RemoveListener(OnBtnCancelClick);
	}

	private void OnDestroy()
	{
		RemoveEvents();
	}
}
