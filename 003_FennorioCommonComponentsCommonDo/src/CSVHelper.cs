/*
 * Reads and writes CSV text one cell at a time. GetNextCellContents takes the first cell off the
 * front of the text it is given and returns it, so repeated calls walk a whole file. FormatForCSV
 * quotes a value and adds the separating comma to any cell that is not first in its line.
 */
using System;
using System.Linq;

namespace Fennorio.CommonComponents.CommonDomain
{
    public static class CSVHelper
    {
        /// <summary>
        /// remainingText must not be null; it is cut in place past the cell and its separator.
        /// Empty and whitespace-only cells come back as null, and doubled quotes come back as
        /// single ones.
        /// </summary>
        public static string GetNextCellContents(ref string remainingText)
        {
            string returnString = null;

            if (remainingText.StartsWith("\""))
            {
                int lastQuoteIndex = remainingText.IndexOf("\"", 1);
                // A quote followed by another quote is an escaped quote inside the cell, so the
                // search skips the pair. Example: in "a""b",x the search finds index 2, sees a
                // quote at index 3 and moves on to index 5. It returns a""b, which becomes a"b,
                // and leaves x.
                while (lastQuoteIndex > 0 && remainingText.Length > lastQuoteIndex + 1 && remainingText[lastQuoteIndex + 1] == '\"')
                    lastQuoteIndex = remainingText.IndexOf("\"", lastQuoteIndex + 2);

                if (lastQuoteIndex > 0)
                {
                    returnString = remainingText.Substring(1, lastQuoteIndex - 1);
                    // Drops the closing quote and the separator that follows it, a comma or a line
                    // end; a cell that ends the text leaves nothing.
                    remainingText = remainingText.Substring(lastQuoteIndex + 1);
                    remainingText = remainingText.Substring(remainingText.StartsWith(Environment.NewLine) ? Environment.NewLine.Length : Math.Min(1, remainingText.Length));
                }
                else
                {
                    // With no closing quote, everything after the opening quote is taken as the
                    // cell and the text is used up.
                    returnString = remainingText.Substring(1, remainingText.Length - 1);
                    remainingText = string.Empty;
                }
            }
            else
            {
                // An unquoted cell ends at the first comma or line end, whichever comes first, or
                // at the end of the text.
                int endOfCellIndex = remainingText.IndexOf(",");
                int endOfLineIndex = remainingText.IndexOf(Environment.NewLine);

                int endIndex = 0;
                if (endOfCellIndex >= 0 && endOfLineIndex >= 0)
                    endIndex = Math.Min(endOfCellIndex, endOfLineIndex);
                else if (endOfCellIndex >= 0)
                    endIndex = endOfCellIndex;
                else if (endOfLineIndex >= 0)
                    endIndex = endOfLineIndex;
                else
                    endIndex = remainingText.Length;

                // An empty cell, as when the text starts with a comma, leaves returnString null.
                if (endIndex > 0)
                    returnString = remainingText.Substring(0, endIndex);

                // Empty text is left as it is, because both searches fail there and endIndex is 0.
                // For the last cell of the text, Math.Min keeps the cut inside the text and leaves
                // it empty.
                if (remainingText.Length != 0)
                {
                    // A line end separator is as long as Environment.NewLine.
                    if (endIndex == endOfLineIndex)
                        remainingText = remainingText.Substring(endIndex + Environment.NewLine.Length);
                    else
                        remainingText = remainingText.Substring(Math.Min(endIndex + 1, remainingText.Length));
                }
            }

            if (string.IsNullOrWhiteSpace(returnString))
                returnString = null;

            if (returnString != null && returnString.Contains("\"\""))
                returnString = returnString.Replace("\"\"", "\"");

            return returnString;
        }
        /// <summary>
        /// Values are quoted with inner quotes doubled; text that parses as a long is wrapped as
        /// ="…" instead. Null or empty values stay unquoted. Example: a"b as a later cell gives
        /// ,"a""b", and 007 gives ,="007".
        /// </summary>
        public static string FormatForCSV(string inputString, bool isFirstCellInLine)
        {
            if (!string.IsNullOrEmpty(inputString))
            {
                inputString = inputString.Replace("\"", "\"\"");

                long numberCheck;
                if (long.TryParse(inputString, out numberCheck))
                    inputString = string.Format(@"=""{0}""", inputString);
                else
                    inputString = string.Format(@"""{0}""", inputString);
            }

            if (!isFirstCellInLine)
                inputString = string.Format(@",{0}", inputString);

            return inputString;
        }
    }
}
