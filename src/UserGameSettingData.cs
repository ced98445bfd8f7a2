/// <summary>
/// Saved game choices. GameType is not serialized; it is found by GameTypeId after load.
/// </summary>
public class UserGameSettingData
{
    public UserGameRateData UserGameRateData;
    public bool Rated;
    public int GameCount;
    public int GameTypeId;
    public bool HasUpper;

    [System.Xml.Serialization.XmlIgnore]
    public GameType GameType;
}
