/// <summary>
/// Language entry read from XML and found by Id in LanguageDataManager.
/// </summary>
public class LanguageData
{
    public int Id;
    public string Name;
    public string SpriteName;
}
