/*
 * A clickable playing-card view that keeps its CardData, shows its front or back sprite according
 * to its CardState, and raises OnCardClick to listeners when pressed. The static helpers build the
 * object name and the sprite path for a suit and id. CardManager also uses the name as the key for
 * the front sprite when it creates cards.
 */
using UnityEngine;

public class Card : MonoBehaviour
{
    public delegate void OnCardClickEvent(Card card);
    /// <summary>
    /// Raised from OnMouseDown with this card as the argument; with no subscribers a click does
    /// nothing.
    /// </summary>
    public event OnCardClickEvent OnCardClick;

    public SpriteRenderer Front;
    public SpriteRenderer Back;
    public SpriteRenderer NonPlayable;

    public CardData Data;

    private CardState _state;
    public CardState State { get { return _state; } }

    #region FUNCTIONS

    /// <summary>
    /// Hides the non-playable overlay, so every card starts out looking playable.
    /// </summary>
    private void Awake()
    {
        SetNonPlayable(false);
    }

    /// <summary>
    /// Unity calls this when the pointer is pressed over the card's collider.
    /// </summary>
    private void OnMouseDown()
    {
        if (OnCardClick != null)
        {
            OnCardClick(this);
        }
    }

    public void SetData(CardData data)
    {
        Data = data;
    }

    /// <summary>
    /// Only Open and Close change the visible side: Open shows Front and hides Back, and Close does
    /// the reverse. Any other value is stored without touching the sprites.
    /// </summary>
    public void SetState(CardState state)
    {
        _state = state;

        if (_state == CardState.Open)
        {
            Front.gameObject.SetActive(true);
            Back.gameObject.SetActive(false);
        }
        else if (_state == CardState.Close)
        {
            Front.gameObject.SetActive(false);
            Back.gameObject.SetActive(true);
        }
    }

    public void SetNonPlayable(bool value)
    {
        NonPlayable.gameObject.SetActive(value);
    }

    public void SetSortingLayer(string layerName)
    {
        Front.sortingLayerName = layerName;
        Back.sortingLayerName = layerName;
        NonPlayable.sortingLayerName = layerName;
    }

    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }

    /// <summary>
    /// Both bounds are inclusive for floats; for example, -12 and 12 may yield (0, 0, 7.3).
    /// </summary>
    public Vector3 GetRandomRotation(float minZ, float maxZ)
    {
        float random = Random.Range(minZ, maxZ);
        return new Vector3(0, 0, random);
    }

    #endregion

    #region FUNCTIONS

    /// <summary>
    /// For example, Heart with id 5 gives "heart_5"; a type outside the four suits gives null.
    /// </summary>
    public static string GetCardName(CardType type, int id)
    {
        switch (type)
        {
            case CardType.Club:
                return "club_" + id;
            case CardType.Diamond:
                return "diamond_" + id;
            case CardType.Heart:
                return "heart_" + id;
            case CardType.Spade:
                return "spade_" + id;
            default: return null;
        }
    }

    /// <summary>
    /// Builds the same name as GetCardName under a folder per suit; for example, Spade 1 gives
    /// "sprites/cards/spade/spade_1". Unknown types give null.
    /// </summary>
    public static string GetSpritePath(CardType type, int id)
    {
        switch (type)
        {
            case CardType.Club:
                return "sprites/cards/club/club_" + id;
            case CardType.Diamond:
                return "sprites/cards/diamond/diamond_" + id;
            case CardType.Heart:
                return "sprites/cards/heart/heart_" + id;
            case CardType.Spade:
                return "sprites/cards/spade/spade_" + id;
            default: return null;
        }
    }

    #endregion
}
