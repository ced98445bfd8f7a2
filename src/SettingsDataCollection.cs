/*
 * Root of the static setting XML, read under the element name DataCollection.
 */
using valvador.data;

[System.Xml.Serialization.XmlRootAttribute("DataCollection")]
public class SettingsDataCollection
{
    public AppSettingData AppSettingData;
    public GameSettingData GameSettingData;
}
