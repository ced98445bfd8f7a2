/// <summary>
/// Saved player score keyed by Id. PlayerData is linked after load.
/// </summary>
public class UserPlayerData
{
    public int Id;
    public int Score;
    
    [System.Xml.Serialization.XmlIgnore]
    public PlayerData PlayerData;
}
