/// <summary>
/// Scene ids numbered from zero; settings popups receive Start or Game.
/// </summary>
public enum SceneNames
{
    Init = 0,
    Start = 1,
    Game = 2
}
