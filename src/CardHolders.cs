/*
 * Groups the scene's deck, center and four player card holders behind one component and a static
 * Instance set in Awake. GetHolder maps a Holder value to its field, and the bulk methods forward
 * sorting-layer, count and clear calls to every holder.
 */
using UnityEngine;

[System.Serializable]
public class CardHolders : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last CardHolders to wake replaces any earlier one.
    /// </summary>
    private static CardHolders _instance = null;
    public static CardHolders Instance { get { return _instance; } }

    public DeckHolder Deck;
    public CenterCardHolder Center;

    public PlayerCardHolder Player_1;
    public PlayerCardHolder Player_2;
    public PlayerCardHolder Player_3;
    public PlayerCardHolder Player_4;

    void Awake ()
    {
        _instance = this;
    }

    /// <summary>
    /// Returns null for any Holder value other than the six mapped ones.
    /// </summary>
    public CardHolder GetHolder(Holder holder)
    {
        switch (holder)
        {
            case Holder.Deck:
                return this.Deck;
            case Holder.Center:
                return this.Center;
            case Holder.Player_1:
                return this.Player_1;
            case Holder.Player_2:
                return this.Player_2;
            case Holder.Player_3:
                return this.Player_3;
            case Holder.Player_4:
                return this.Player_4;
            default:
                return null;
        }
    }

    public int GetAllPlayersCardCount()
    {
        int result = 0;
        result += this.Player_1.GetCount();
        result += this.Player_2.GetCount();
        result += this.Player_3.GetCount();
        result += this.Player_4.GetCount();
        return result;
    }

    public void SetSortingLayer(string layerName)
    {
        this.Deck.SetSortingLayer(layerName);
        this.Center.SetSortingLayer(layerName);

        this.Player_1.SetSortingLayer(layerName);
        this.Player_2.SetSortingLayer(layerName);
        this.Player_3.SetSortingLayer(layerName);
        this.Player_4.SetSortingLayer(layerName);
    }

    public void Clear()
    {
        this.Deck.Clear();
        this.Center.Clear();

        this.Player_1.Clear();
        this.Player_2.Clear();
        this.Player_3.Clear();
        this.Player_4.Clear();
    }

    /// <summary>
    /// holder must map to one of the six fields; for any other value GetHolder returns null and the
    /// Clear call throws.
    /// </summary>
    public void Clear(Holder holder)
    {
        CardHolder cardHolder = this.GetHolder(holder);
        cardHolder.Clear();
    }   
}
