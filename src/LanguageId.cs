/// <summary>
/// Language change callback and ids; Z_LAST equals TR, not EN.
/// </summary>
public delegate void SettingsChangeUserLanguageEvent(LanguageId languageId);

public enum LanguageId
{
    NONE = 0,
    TR = 1,
    EN = 2,

    Z_LAST = TR
}
