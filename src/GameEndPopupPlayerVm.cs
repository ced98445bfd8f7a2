/// <summary>
/// Pairs a player's data with whether that player won, for one results row.
/// </summary>
public class GameEndPopupPlayerVm
{
	public PlayerData PlayerData;
	public bool IsWon;

	public GameEndPopupPlayerVm(PlayerData playerData, bool isWon)
	{
		this.PlayerData = playerData;
		this.IsWon = isWon;
	}
}
