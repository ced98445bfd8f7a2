/*
 * Root of the saved settings XML, written under the element name UserDataCollection.
 */
using valvador.data;

[System.Xml.Serialization.XmlRootAttribute("UserDataCollection")]
public class UserSettingsDataCollection
{
    public UserAppSettingData AppSettingData;
    public UserGameSettingData GameSettingData;
}
