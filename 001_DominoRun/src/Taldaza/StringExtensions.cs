/*
 * Joins texts with a separator that is only put between two parts.
 */
namespace Taldaza
{
    public static class StringExtensions
    {
        /// <summary>
        /// Appends the value to the text, with the separator between them if the text is not empty.
        /// </summary>
        public static string Append(this string text, string value, string separator)
        {
            return string.IsNullOrEmpty(text) ? value : text + separator + value;
        }
    }
}
