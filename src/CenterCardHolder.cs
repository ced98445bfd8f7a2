/*
 * A holder for the cards played to the middle of the table, where each player's card lands on that
 * player's own slot.
 */
using UnityEngine;

public class CenterCardHolder : CardHolder
{
    public GameObject PlayerSlot_1;
    public GameObject PlayerSlot_2;
    public GameObject PlayerSlot_3;
    public GameObject PlayerSlot_4;

    #region FUNCTIONS

    /// <summary>
    /// x and y come from the player's slot; an id outside One to Four keeps -1, -1. z is minus the
    /// held count, so with 2 cards held the next one goes to z = -2, in front of the earlier cards
    /// for a camera looking along +z.
    /// </summary>
    protected override Vector3 OnGetNewCardPosition(bool isRadom, PlayerId playerId)
    {
        float x = -1;
        float y = -1;

        switch(playerId)
        {
            case PlayerId.One:
                x = PlayerSlot_1.transform.position.x;
                y = PlayerSlot_1.transform.position.y;
                break;

            case PlayerId.Two:
                x = PlayerSlot_2.transform.position.x;
                y = PlayerSlot_2.transform.position.y;
                break;

            case PlayerId.Three:
                x = PlayerSlot_3.transform.position.x;
                y = PlayerSlot_3.transform.position.y;
                break;

            case PlayerId.Four:
                x = PlayerSlot_4.transform.position.x;
                y = PlayerSlot_4.transform.position.y;
                break;
        }

        Vector3 result = transform.position;
        result.x = x;
        result.y = y;
        result.z = -Cards.Count;

        return result;
    }

    #endregion
}
