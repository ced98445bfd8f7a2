/// <summary>
/// Selectable game type, looked up by Id from the user's settings.
/// </summary>
public class GameType 
{
    #region Fields

    public int Id;
    public string Name;
    
    #endregion

    #region Constructors

    public GameType()
    {
    }

    #endregion
}
