/*
 * Text to number conversion that gives 0 for text that is no number.
 */
using System.Globalization;

namespace Taldaza
{
    public static class Converter
    {
        public static int ToInteger(string text)
        {
            int value;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }
    }
}
