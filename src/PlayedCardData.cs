/// <summary>
/// A card played to the center or collected into the pool, with the id of the player who played or
/// took it.
/// </summary>
public class PlayedCardData
{
    public int PlayedId;
    public CardData CardData;

    public PlayedCardData(int playerId, CardData cardData)
    {
        PlayedId = playerId;
        CardData = cardData;
    }
}
