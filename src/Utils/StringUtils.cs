using System;

namespace FenneDor.Utils
{
    public static class StringUtils
    {
        /// <summary>
        /// Adds count copies of c after s; a count below 1 leaves s as it is.
        /// Example: AppendChar("MYN1234", '-', 5) gives "MYN1234-----".
        /// </summary>
        public static string AppendChar(string s, char c, int count)
        {
            return count > 0 ? s + new string(c, count) : s;
        }

        /// <summary>
        /// Adds count copies of c before s; a count below 1 leaves s as it is.
        /// Example: PrependChar("20", '0', 2) gives "0020".
        /// </summary>
        public static string PrependChar(string s, char c, int count)
        {
            return count > 0 ? new string(c, count) + s : s;
        }

        /// <summary>
        /// Pads s with spaces to exactly width characters (on the left for Right alignment), or
        /// cuts it to width when it is longer.
        /// </summary>
        public static string GetFixedWidthString(this string s, int width, Alignment alignment)
        {
            if (s.Length > width)
            {
                return s.Substring(0, Math.Max(width, 0));
            }
            return alignment == Alignment.Right ? s.PadLeft(width) : s.PadRight(width);
        }
    }
}
