/// <summary>
/// SettingsView maps its toggles to the literals 1 and 2, so these values must not change.
/// </summary>
public enum GameTypeId
{
    Batak = 1,
    Ihale = 2
}
