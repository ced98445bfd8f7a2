/// <summary>
/// Score increase kinds with NONE at zero, and one score type.
/// </summary>
public enum ScoreIncreseType
{
    NONE = 0,
    COLLECT = 1
}

public enum ScoreType
{
    TotalScore = 1
}
