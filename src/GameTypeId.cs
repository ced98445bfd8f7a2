/// <summary>
/// Saved as an int in the user settings, so these values must not change.
/// </summary>
public enum GameTypeId
{
    Batak = 1,
    Ihale = 2
}
