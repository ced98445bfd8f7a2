/// <summary>
/// This name must match the root of both the saved and the default user_avatar XML.
/// </summary>
[System.Xml.Serialization.XmlRootAttribute("UserDataCollection")]
public class UserAvatarDataCollection
{
    public UserAvatarData UserAvatarData;
}
