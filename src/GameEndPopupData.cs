/*
 * Input for the game-end popup: the per-player rows, the current and final game counts, and three
 * callbacks. GameLostPopup shows one row per list entry and hides turn scores when EndGameCount is
 * GameCount.One. When its show completes, it calls OnPopupShowComplete if that is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameEndPopupData
{
	public int CurrentGameCount;
	public int EndGameCount;
	public List<GameEndPopupPlayerVm> PlayerVmList;

	public GameEndPopupResultEvent OnOk;
	public GameEndPopupResultEvent OnCancel;
	public GameEndPopupResultEvent OnPopupShowComplete;

	public GameEndPopupData() : base()
	{
	}

	public GameEndPopupData (List<GameEndPopupPlayerVm> playerVmList, int currentGameCount, int endGameCount, GameEndPopupResultEvent onOk, GameEndPopupResultEvent onCancel, GameEndPopupResultEvent onPopupShowComplete = null)
	{
		PlayerVmList = playerVmList;
		CurrentGameCount = currentGameCount;
		EndGameCount = endGameCount;
		OnOk = onOk;
		OnCancel = onCancel;
		OnPopupShowComplete = onPopupShowComplete;
	}
}
