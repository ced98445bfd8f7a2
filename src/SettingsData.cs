/// <summary>
/// Social, rate prompt and game count enums; GameCount is 1, 3, 5, and rate states jump to 100 and
/// 999.
/// </summary>
public enum SocialType
{    
    Rate = 1
}

public enum GameRateState
{
    Waiting = 1,
    Ready = 2,
    Rated = 100,
    Ignored = 999
}

#region Game Count

public enum GameCount
{
    One = 1,
    Three = 3,
    Five = 5
}

public enum DoYouLikeGameCount
{
    COUNT_10 = 10,
    COUNT_50 = 50,
    COUNT_100 = 100
}

#endregion
