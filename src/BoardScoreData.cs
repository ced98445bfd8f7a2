/// <summary>
/// Board view states: waiting or playing, info phase, and bid display.
/// </summary>
public enum BoardViewState
{
    Wait = 1, 
    Play = 2
}

public enum BoardViewInfoState
{
    Init = 1,
    Bid = 2,
    Game = 3
}

public enum BoardViewBidViewState
{
    Init = 1,
    Pass = 2,
    Number = 3
}
