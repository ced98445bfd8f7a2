public enum CardAction
{
    Add = 1, 
    Remove = 2
}

/// <summary>
/// A is 1, below Two. Comparing raw values ranks the ace lowest.
/// </summary>
public enum CardId
{
    A = 1,
    Two = 2,
    Three = 3,
    Four = 4,
    Five = 5,
    Six = 6,
    Seven = 7,
    Eight = 8,
    Nine = 9,
    Ten = 10,
    J = 11,
    Q = 12,
    K = 13
}

public enum CardState
{
    Open = 1,
    Close = 2
}

/// <summary>
/// NONE is -1, kept apart from the four suits 1..4.
/// </summary>
public enum CardType
{
    NONE = -1,
    Spade = 1,
    Heart = 2,
    Club = 3,
    Diamond = 4
}

public enum Holder
{
    Deck = 1,
    Center = 2,
    Player_1 = 3,
    Player_2 = 4,
    Player_3 = 5,
    Player_4 = 6
}

/// <summary>
/// One card from init_card. Holder and State hold the int form of a Holder and a CardState.
/// </summary>
public class CardData
{
    public int Id;
    public int Type;
    public int Value;
    public int Holder;
    public int State;

    public string ToShortLog()
    {
        return (CardType)Type + " " + Id + " (" + Value + ")";
    }
}
