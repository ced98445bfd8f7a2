using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using valvador.core;

/// <summary>
/// Players, seat order, the current player and the game steps that GameManager fills in.
/// </summary>
public class BaseGameManager : NBehaviour
{
    protected int _currentPlayer;
    protected List<PlayerData> _playerDataList;
    protected List<int> _wonPlayerList;

    /// <summary>
    /// Keeps the players and gives each a fresh score, so a new match starts from zero though the
    /// player data outlives the scene.
    /// </summary>
    protected void InitPlayerDataList(List<PlayerData> playerDataList)
    {
        _playerDataList = playerDataList;

        foreach (var playerData in _playerDataList)
        {
            playerData.ScoreVm = new PlayerScoreVM(Bid.PASS, 0, 0, 0);
        }
    }

    protected PlayerData GetPlayerData(int id)
    {
        return _playerDataList.Find(x => x.Id == id);
    }

    /// <summary>
    /// The player after the current one.
    /// </summary>
    protected PlayerData GetNextPlayerData()
    {
        return GetNextPlayerData(_currentPlayer);
    }

    /// <summary>
    /// Seat order One -> Two -> Three -> Four -> One.
    /// </summary>
    protected PlayerData GetNextPlayerData(int id)
    {
        int nextId = id >= (int)PlayerId.Four ? (int)PlayerId.One : id + 1;
        return GetPlayerData(nextId);
    }

    protected void SetCurrentPlayer(int id)
    {
        _currentPlayer = id;
    }

    protected bool IsWon(int id)
    {
        return _wonPlayerList != null && _wonPlayerList.Contains(id);
    }

    #region Game Steps

    public void GameRoundStart()
    {
        OnGameRoundStart();
    }

    public void GameRoundEnd()
    {
        OnGameRoundEnd();
    }

    public void GameEnd()
    {
        OnGameEnd();
    }

    public void GamePlayAI()
    {
        OnGamePlayAI();
    }

    protected virtual void OnGameInit()
    {
    }

    protected virtual void OnGameStart()
    {
    }

    protected virtual void OnGameRoundStart()
    {
    }

    protected virtual void OnGameTurnStart()
    {
    }

    protected virtual void OnGameTurnEnd()
    {
    }

    protected virtual void OnGameRoundEnd()
    {
    }

    protected virtual void OnGameEnd()
    {
    }

    protected virtual void OnGamePlayAI()
    {
    }

    /// <summary>
    /// Waits delay seconds of game time, then runs the hook of the step.
    /// </summary>
    protected IEnumerator WaitForGameStep(GameStep step, float delay)
    {
        yield return new WaitForSeconds(delay);

        switch (step)
        {
            case GameStep.Init: OnGameInit(); break;
            case GameStep.Start: OnGameStart(); break;
            case GameStep.RoundStart: GameRoundStart(); break;
            case GameStep.TurnStart: OnGameTurnStart(); break;
            case GameStep.TurnEnd: OnGameTurnEnd(); break;
            case GameStep.RoundEnd: GameRoundEnd(); break;
            case GameStep.End: GameEnd(); break;
            case GameStep.PlayAI: GamePlayAI(); break;
        }
    }

    #endregion
}
