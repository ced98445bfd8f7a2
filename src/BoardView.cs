using valvador.ui.view;

/// <summary>
/// One seat's board: avatar, bid and score, and whose turn it is.
/// </summary>
public class BoardView : NView
{
    public AvatarView AvatarView;
    public ScoreView ScoreView;
    public StateView StateView;

    PlayerData _playerData;
    public PlayerData PlayerData { get { return _playerData; } }

    /// <summary>
    /// The info state decides what ScoreView shows: no bid, the bid, or the tricks against it.
    /// </summary>
    public void SetPlayerData(PlayerData playerData, BoardViewInfoState infoState)
    {
        _playerData = playerData;
        AvatarView.SetAvatar(playerData.AvatarData.SpriteName);
        ScoreView.InfoState = infoState;
    }
}
