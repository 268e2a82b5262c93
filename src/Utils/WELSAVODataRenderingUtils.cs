/*
 * Wraps each case-insensitive occurrence of one or more keywords in a string with a
 * yellow-background font tag. HighlightKewords splits the keyword list and passes the text through
 * HighlightKeword once per keyword, and each pass builds a regex from the escaped keyword and lets
 * EvalMatch produce the replacement.
 */
using System;

namespace FenneDor.Utils
{
    /** Utility functions to process string that have embedded tags
     *  Ensure that the string does not contain special character that is also part of the tag
     */
    public class WELSAVODataRenderingUtils
    {

        public static string HighlightKewords(string text, string keywords)
        {
            try
            {
                if (keywords != null && keywords.Trim() != "")
                {
                    // Commas and plus signs both separate keywords, so "gold, palm+oil" yields
                    // "gold", " palm" and "oil", which are trimmed before use; a null or blank
                    // list leaves the text unchanged.
                    string[] keywordList = keywords.Split(new string[]{",","+"}, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < keywordList.Length; i++)
                    {
                        text = HighlightKeword(text, keywordList[i].Trim());
                    }
                }
            }
            catch (Exception exception)
            {
                // Text is reassigned after every keyword, so an exception returns the text with
                // whatever keywords were already highlighted.
                FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(exception);
            }
            return text;
        }

        public static string HighlightKeword(string text, string keyword)
        {
            System.Text.RegularExpressions.MatchEvaluator myMatchEval = new System.Text.RegularExpressions.MatchEvaluator(EvalMatch);
            // Escape makes regex metacharacters in the keyword match literally.
            string temp = System.Text.RegularExpressions.Regex.Replace(text, System.Text.RegularExpressions.Regex.Escape(keyword), myMatchEval, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            return temp;
        }

        public static string EvalMatch(System.Text.RegularExpressions.Match match)
        {
            string sValue = match.Value;
            // Using match.Value keeps the case the text already had, even though IgnoreCase
            // matched it.
            sValue = "<font style=\"background-color: yellow;\">" + sValue + "</font>";

            return sValue;
        }
    }
}
