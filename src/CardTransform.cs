/*
 * Holds a position and rotation pair for a card; the constructor stores both.
 */
using UnityEngine;

public class CardTransform
{
    public Vector3 Position;
    public Quaternion Rotation;

    #region FUNCTIONS

    public CardTransform(Vector3 position, Quaternion rotation)
    {
        this.Position = position;
        this.Rotation = rotation;
    }

    #endregion
}
