/*
 * Theme kinds, and board sprite slots that start at zero.
 */
using System;

public enum ThemeType
{
    Single = 1,
    Multi = 2
}

public enum ThemeBoardSprite
{
    CardBg = 0,
    Bg = 1
}
