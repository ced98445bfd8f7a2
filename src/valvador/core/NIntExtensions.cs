using System.Globalization;

namespace valvador.core
{
    public static class NIntExtensions
    {
        /// <summary>
        /// A score with thousands separators, e.g. 12500 gives "12,500".
        /// </summary>
        public static string ToFormat(this int value)
        {
            return value.ToString("#,0", CultureInfo.InvariantCulture);
        }
    }
}
