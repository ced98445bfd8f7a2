/// <summary>
/// Saved avatar Id; the linked AvatarData stays out of saved XML.
/// </summary>
public class UserAvatarData
{
    public int Id;
    
    [System.Xml.Serialization.XmlIgnore]
    public AvatarData AvatarData;
}
