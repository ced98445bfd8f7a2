/*
 * RGBA channel values of one theme color, kept as plain floats for XML.
 */
using UnityEngine;

public class ThemeColor
{
    public float R;
    public float G;
    public float B;
    public float A;
}
