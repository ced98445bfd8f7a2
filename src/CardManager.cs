/*
 * A singleton factory that instantiates card prefabs and dresses them with the current theme's
 * face and back sprites. It also measures CardSize once in Awake from the bounds of the prefab's
 * back sprite.
 */
using UnityEngine;

public class CardManager : MonoBehaviour
{
    public Card CardPrefab;

    [HideInInspector]
    public Vector2 CardSize;

    #region VARIABLES

    private static CardManager _instance = null;

    #endregion

    #region PROPERTIES

    public static CardManager Instance { get { return _instance; } }

    #endregion

    #region FUNCTIONS

    private void Awake()
    {
        _instance = this;

        CardSize = new Vector2(CardPrefab.Back.sprite.bounds.size.x, CardPrefab.Back.sprite.bounds.size.y);
    }

    public Card CreateCard(CardData cardData, Transform parent, ThemeData themeData)
    {
        Card card = Instantiate<Card>(CardPrefab);
        // Passing false keeps the prefab's local position, rotation and scale under the new
        // parent.
        card.transform.SetParent(parent, false);
        // The name, such as "club_3", is also the key for the front sprite lookup below.
        card.name = Card.GetCardName((CardType)cardData.Type, cardData.Id);
        card.Data = cardData;
        card.Front.sprite = ThemeManager.Instance.GetCardSprite(card.name);        
        card.Back.sprite = ThemeManager.Instance.GetBoardSprite(ThemeBoardSprite.CardBg);
        // New cards start face down.
        card.SetState(CardState.Close);
        return card;
    }

    #endregion
}
