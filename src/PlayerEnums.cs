/// <summary>
/// Player kinds, four seat ids with NONE at -1, and difficulty levels with BEST at 101.
/// </summary>
public enum PlayerType
{
    User = 1,
    Cpu = 2
}

public enum PlayerId
{
    NONE = -1,
    One = 1,
    Two = 2,
    Three = 3,
    Four = 4,
}

public enum Difficulty
{
    LEVEL_1 = 1,
    LEVEL_2 = 2,
    LEVEL_3 = 3,
    LEVEL_4 = 4,
    LEVEL_5 = 5,
    BEST = 101
}
