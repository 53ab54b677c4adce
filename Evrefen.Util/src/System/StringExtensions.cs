namespace System
{
    /// <summary>
    /// Shortening of display texts (captions, trace lines).
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// The text cut to at most maxLength characters, followed by suffix when it was cut. With
        /// atWordBoundary the cut falls on the last blank within the first maxLength characters;
        /// when there is none, the result is empty. A text that fits is returned as it is.
        /// </summary>
        public static string Shorten(this string text, int maxLength, bool atWordBoundary = false, string suffix = null)
        {
            if (text == null || text.Length <= maxLength)
            {
                return text;
            }

            int length = maxLength;
            if (atWordBoundary)
            {
                length = text.LastIndexOf(' ', maxLength);
                if (length <= 0)
                {
                    return string.Empty;
                }
            }

            return text.Substring(0, length).TrimEnd() + suffix;
        }
    }
}
