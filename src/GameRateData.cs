/// <summary>
/// Rate entry, matched by Count against a game count in SettingsDataManager.
/// </summary>
public class GameRateData
{
    public int Id;
    public int Count;
    public int State;
}
