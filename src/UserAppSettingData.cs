/// <summary>
/// Saved sound, music and language choices. AppSettingData is linked at load and not saved.
/// </summary>
public class UserAppSettingData
{
    public bool SoundOn;
    public bool MusicOn;
    public int LanguageId;
    
    [System.Xml.Serialization.XmlIgnore]
    public AppSettingData AppSettingData;
}
