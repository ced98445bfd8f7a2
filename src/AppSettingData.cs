/// <summary>
/// Default app settings from init_setting; the user copy mirrors these fields.
/// </summary>
public class AppSettingData
{
    public bool SoundOn;
    public bool MusicOn;
    public int LanguageId;
}
