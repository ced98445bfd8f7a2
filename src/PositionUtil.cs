/*
 * Returns copies of a position with x, y or both replaced, read from a Transform's world position
 * or a GameObject's RectTransform anchoredPosition. Nothing is assigned, so callers write the
 * result back themselves.
 */
using UnityEngine;

public class PositionUtil
{
    #region Position

    /// <summary>
    /// The z of the world position is kept unchanged.
    /// </summary>
    public static Vector3 SetPosition(Transform transform, Vector2 pos)
    {
        Vector3 tempPos = transform.position;
        tempPos.x = pos.x;
        tempPos.y = pos.y;
        return tempPos;
    }

    public static Vector2 SetPosition(GameObject go, Vector2 pos)
    {
        // Throws if the GameObject has no RectTransform, since GetComponent then yields null.
        Vector2 tempPos = go.GetComponent<RectTransform>().anchoredPosition;
        tempPos.x = pos.x;
        tempPos.y = pos.y;
        return tempPos;
    }

    public static Vector3 SetPositionX(Transform transform, float x)
    {
        Vector3 tempPos = transform.position;
        tempPos.x = x;
        return tempPos;
    }

    public static Vector2 SetPositionX(GameObject go, float x)
    {
        Vector2 tempPos = go.GetComponent<RectTransform>().anchoredPosition;
        tempPos.x = x;
        return tempPos;
    }

    public static Vector3 SetPositionY(Transform transform, float y)
    {
        Vector3 tempPos = transform.position;
        tempPos.y = y;
        return tempPos;
    }

    public static Vector2 SetPositionY(GameObject go, float y)
    {
        Vector2 tempPos = go.GetComponent<RectTransform>().anchoredPosition;
        tempPos.y = y;
        return tempPos;
    }

    #endregion
}
