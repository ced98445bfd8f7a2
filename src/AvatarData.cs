using valvador.core.data;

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
