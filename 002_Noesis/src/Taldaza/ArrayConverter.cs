/*
 * Writes number arrays as comma separated text and reads them back (invariant culture). Empty or
 * missing text gives an empty array.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Taldaza
{
    public class ArrayConverter
    {
        public string Convert(float[] values)
        {
            return string.Join(",", values.Select(v => v.ToString("R", CultureInfo.InvariantCulture)));
        }

        public string Convert(int[] values)
        {
            return string.Join(",", values.Select(v => v.ToString(CultureInfo.InvariantCulture)));
        }

        public float[] ConvertToFloatArray(string text)
        {
            return Split(text).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        }

        public int[] ConvertToIntArray(string text)
        {
            return Split(text).Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        }

        private static string[] Split(string text)
        {
            return (text ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
