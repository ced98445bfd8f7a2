/// <summary>
/// Values start at 1, so default(AvatarType), which is 0, names no member.
/// </summary>
public enum AvatarType
{
    Allied = 1,
    Opponent = 2
}

public enum AvatarGender
{
    Male = 1,
    Female = 2
}

/// <summary>
/// Avatar entry from init_avatar. Name is a translation key, e.g. avatar_name_7.
/// </summary>
public class AvatarData
{
    public int Id;
    public int Type;
    public int Gender;
    public string Name;
    public string SpriteName;
}
