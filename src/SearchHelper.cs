/*
 * Static string helpers for the search. They match queries against QueryObject lists by word
 * start, split camel-case names into words, and find the character positions used as word starts.
 * QueryByString expects each object's SearchIdentifier to be upper case and its SpacePositions to
 * come from FindCharacterPositions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MetroProvider
{
    public static class SearchHelper
    {
        public static string URLEncode(string szString)
        {
            return Uri.EscapeDataString(szString);
        }

        public static List<QueryObject> QueryByString(List<QueryObject> sourceCollection, string szQuery)
        {
            string[] theSearchWords;
            int[] theSearchWordLengths;
            bool matched;
            int i = 0, j = 0;
            List<QueryObject> result = new List<QueryObject>();
            if (szQuery == null)
                return result;
            string szUpper = szQuery.ToUpper();
            // Splitting on single spaces keeps empty words when spaces are doubled or at either
            // end. An empty word has length 0 and matches every object at its first position, so
            // an empty query matches everything.
            theSearchWords = szUpper.Split(' ');

            theSearchWordLengths = new int[theSearchWords.Length];
            for (j = 0; j < theSearchWords.Length; j++)
                theSearchWordLengths[j] = theSearchWords[j].Length;

            foreach (QueryObject obj in sourceCollection)
            {
                matched = false;
                if (obj.SpacePositions.Count > 0)
                {
                    for (i = 0; i < obj.SpacePositions.Count; i++)
                    {
                        for (j = 0; j < theSearchWords.Length; j++)
                            if (theSearchWordLengths[j] + obj.SpacePositions[i] <= obj.SearchIdentifier.Length &&
                                obj.SearchIdentifier.Substring(obj.SpacePositions[i], theSearchWordLengths[j]) == theSearchWords[j])
                            {
                                result.Add(obj);
                                matched = true;
                                break;
                            }
                        // Each object is added at most once: the inner break ends the word loop,
                        // and this break ends the position loop.
                        if (matched) break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A space goes before each capital letter not already after a space, so "MailApp" becomes
        /// "Mail App" and "ABC" becomes "A B C". Null or whitespace input gives "".
        /// </summary>
        public static string SpaceOutMetroName(string szTheApp)
        {
            if (String.IsNullOrWhiteSpace(szTheApp))
                return "";

            StringBuilder output = new StringBuilder(szTheApp.Length * 2);
            output.Append(szTheApp[0]);
            for (int i = 1; i < szTheApp.Length; i++)
            {
                if (Char.IsUpper(szTheApp[i]) && szTheApp[i - 1] != ' ')
                    output.Append(' ');
                output.Append(szTheApp[i]);
            }
            return output.ToString();
        }

        /// <summary>
        /// The list always starts with 0. Each found character adds the position after it, and the
        /// final failed search adds IndexOf's -1 plus 1, a trailing 0, which ends the loop. So
        /// "A.B" with '.' gives [0, 2, 0], and a string without the character gives [0, 0].
        /// </summary>
        public static List<int> FindCharacterPositions(string szTarget, char theChar)
        {
            List<int> results = new List<int>();
            int lastPosition = 0;

            results.Add(0);
            do
            {
                lastPosition = szTarget.IndexOf(theChar, lastPosition) + 1;
                results.Add(lastPosition);
            } while (lastPosition > 0);

            return results;
        }
    }
}
