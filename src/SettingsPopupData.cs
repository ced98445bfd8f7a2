/// <summary>
/// Says which scene opened the settings popup; the game settings are shown only from Start.
/// </summary>
public class SettingsPopupData
{
    public SceneNames SceneName;

    public SettingsPopupData(SceneNames sceneName)
    {
        SceneName = sceneName;
    }
}
