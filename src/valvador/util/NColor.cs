using UnityEngine;

namespace valvador.util
{
    public static class NColor
    {
        /// <summary>
        /// A colour from 0-255 channels, alpha included.
        /// </summary>
        public static Color RGBToColor(int r, int g, int b, int a)
        {
            return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
        }

        /// <summary>
        /// The same colour with alpha from 0 to 1.
        /// </summary>
        public static Color SetAlpha(this Color color, float alpha)
        {
            color.a = alpha;
            return color;
        }
    }
}
