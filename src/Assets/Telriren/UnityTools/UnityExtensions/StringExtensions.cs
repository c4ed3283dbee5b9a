using System;
using System.Globalization;

namespace Assets.Telriren.UnityTools.UnityExtensions
{
    public static class StringExtensions
    {
        public static string FormatThis(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        /// <summary>
        /// The text without the prefix when it starts with it; else the text as it is.
        /// </summary>
        public static string RemoveAtStart(this string value, string prefix)
        {
            return value.StartsWith(prefix, StringComparison.Ordinal) ? value.Substring(prefix.Length) : value;
        }

        /// <summary>
        /// The text without the suffix when it ends with it; else the text as it is.
        /// </summary>
        public static string RemoveAtEnd(this string value, string suffix)
        {
            return value.EndsWith(suffix, StringComparison.Ordinal) ? value.Substring(0, value.Length - suffix.Length) : value;
        }

        /// <summary>
        /// True for null or "".
        /// </summary>
        public static bool IsEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static int ToInt(this string value)
        {
            return int.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The text before the first occurrence of the symbol, or all of it when there is none.
        /// </summary>
        public static string SubstringUntil(this string value, char symbol)
        {
            var index = value.IndexOf(symbol);
            return index < 0 ? value : value.Substring(0, index);
        }
    }
}
