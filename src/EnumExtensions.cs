using System;

/// <summary>
/// Enum helpers the scripts call without a namespace.
/// </summary>
public static class EnumExtensions
{
    public static int ToInt(this Enum value)
    {
        return Convert.ToInt32(value);
    }

    /// <summary>
    /// The next declared member, wrapping after the last, e.g. GameCount One -> Three -> Five -> One.
    /// </summary>
    public static T Next<T>(this T value) where T : struct, Enum
    {
        T[] values = (T[])Enum.GetValues(typeof(T));
        int index = Array.IndexOf(values, value);
        return values[(index + 1) % values.Length];
    }
}
