/*
 * A base container for a group of cards that keeps them in a list and answers lookups by position,
 * suit, id or random choice. Subclasses supply layout through OnAlignCards and
 * OnGetNewCardPosition. By default these do nothing and return the holder's own position.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using valvador.core;

public class CardHolder : NBehaviour
{
    /// <summary>
    /// Created in OnAwake. Cards returns this same list, so changes made through it change the
    /// holder.
    /// </summary>
    protected List<Card> _cards;
    public List<Card> Cards { get { return _cards; } }

    #region FUNCTIONS

    protected override void OnAwake()
    {
        _cards = new List<Card>();
    }

    public int GetCount()
    {
        return _cards.Count;
    }

    public Card GetFirstCard()
    {
        if (_cards.Count <= 0) return null;

        return _cards[0];
    }

    public Card GetLastCard()
    {
        if (_cards.Count <= 0) return null;

        return _cards[_cards.Count - 1];
    }

    public Card GetRandomCard()
    {
        var random = Random.Range(0, _cards.Count);
        return _cards[random];
    }

    /// <summary>
    /// Filters out cards whose Data.Type equals the given suit. Returns null when every held card
    /// is of that suit or the holder is empty.
    /// </summary>
    public Card GetRandomCardExcept(CardType type)
    {
        List<Card> cards = _cards.Where(x => x.Data.Type != type.ToInt()).ToList();

        if (cards.Count == 0) return null;

        var random = Random.Range(0, cards.Count);
        return cards[random];
    }

    /// <summary>
    /// Drops every card with that id, whatever its suit, and picks among the rest; if none remain,
    /// it falls back to any held card.
    /// </summary>
    public Card GetRandomCard(int exceptId)
    {
        List<Card> result = _cards.ToList();
        result.RemoveAll(x => x.Data.Id == exceptId);

        if(result.Count > 0)
        {
            var random = Random.Range(0, result.Count);
            return result[random];
        }

        return GetRandomCard();
    }

    /// <summary>
    /// Returns the first card that matches both the suit number and the id, or null.
    /// </summary>
    public Card GetCard(int type, int id)
    {
        Card card = _cards.Find(x => x.Data.Type == type && x.Data.Id == id);
        return card;
    }

    public bool HasHiddenCard()
    {
        foreach(Card card in _cards)
        {
            if(card.State == CardState.Close)
            {
                return true;
            }
        }

        return false;
    }

    public bool HasCardType(int type)
    {
        Card card = _cards.Find(x => x.Data.Type == type);       
        return card != null;
    }

    public void AddCard(Card card)
    {
        _cards.Add(card);
    }

    /// <summary>
    /// Matches by suit and id rather than by reference, so it removes the held card with the same
    /// data even when a different Card object is passed.
    /// </summary>
    public bool RemoveCard(Card card)
    {
        Card findCard = GetCard(card.Data.Type, card.Data.Id);

        if(findCard != null)
        {
            _cards.Remove(findCard);           
            return true;
        }

        return false;
    }

    /// <summary>
    /// Each entry is removed before its GameObject is destroyed; entries that Unity already reports
    /// as null are simply dropped.
    /// </summary>
    public void Clear()
    {
        while(_cards.Count > 0)
        {
            Card card = _cards[0];
            _cards.Remove(card);

            if(card != null)
            {
                Destroy(card.gameObject);
            }
        }
    }

    public void AlignCards (CardAction cardAction)
    {
        OnAlignCards(cardAction);
    }

    protected virtual void OnAlignCards(CardAction cardAction)
    {

    }

    public void SetSortingLayer (string layerName)
    {
        foreach (Card card in Cards)
        {
            card.SetSortingLayer(layerName);
        }
    }

    public Vector3 GetNewCardPosition (bool isRadom, PlayerId playerId)
    {
        return OnGetNewCardPosition(isRadom, playerId);
    }

    protected virtual Vector3 OnGetNewCardPosition(bool isRadom, PlayerId playerId)
    {
        return transform.position;
    }

    /// <summary>
    /// Lists each card as its numeric suit and its id, one card per line, after a header with the
    /// holder's name.
    /// </summary>
    public string ShowLog()
    {
        string log = "CardHolder[" + name + "] \n";

        foreach(Card card in _cards)
        {
            log += card.Data.Type.ToString() + " " + card.Data.Id + "\n";
        }

        return log;
    }

    #endregion
}
