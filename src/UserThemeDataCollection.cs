/*
 * Root of the saved theme XML, holding the one selected theme.
 */
using valvador.data;

[System.Xml.Serialization.XmlRootAttribute("UserDataCollection")]
public class UserThemeDataCollection
{
    public UserThemeData UserThemeData;
}
