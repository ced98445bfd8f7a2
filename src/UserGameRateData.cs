/// <summary>
/// Saved rate Id and State. GameRateData is relinked by Id after load.
/// </summary>
public class UserGameRateData
{
    public int Id;
    public int State;
    
    [System.Xml.Serialization.XmlIgnore]
    public GameRateData GameRateData;
}
