/// <summary>
/// Saved theme Id. ThemeData is relinked by Id after each load.
/// </summary>
public class UserThemeData
{
    public int Id;
    
    [System.Xml.Serialization.XmlIgnore]
    public ThemeData ThemeData;
}
