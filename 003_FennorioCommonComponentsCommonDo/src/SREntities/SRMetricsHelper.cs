/*
 * Text helpers for speech-recognition metrics. GetFinalWord finds the span of corrected editor
 * text that replaced a recognized word, widening from its recorded position over word characters
 * until it meets a break or another recognized word. GetFinalText applies this to the first and
 * last recognized words to get the whole corrected span. GetCharacter and IsValidCharacter drive
 * the scanning, with SpecialCharacters acting as word breaks. ComputeLevenshteinDistance gives the
 * edit cost used by SRMetricsData.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fennorio.CommonComponents.CommonDomain.SREntities
{
    /// <summary>
    /// Compute levensthein distance
    /// </summary>
    public static class SRMetricsHelper
    {
        /// <summary>
        /// startPosition and endPosition come in as the word's recorded span and go out as the span
        /// actually found; groupKey marks the word's own split group, whose neighbours do not stop
        /// the scan.
        /// </summary>
        public static string GetFinalWord(string EditorText, Guid groupKey, string originalWord, ref int startPosition, ref int endPosition, List<RecognizedWord> allRecognizedWords, bool includeSpecialCharacters = false)
        {
            if (string.IsNullOrEmpty(EditorText))
                return string.Empty;

            // Fast path: when the text at the recorded start still equals the original word and is
            // bounded by a break on both sides, that text is returned. A punctuation word needs
            // only the break after it.
            if (EditorText.Length >= (startPosition + originalWord.Length))
            {
                string textWord = EditorText.Substring(startPosition, originalWord.Length);
                string nextChar = GetCharacter(EditorText, (startPosition + originalWord.Length), true);
                string prevChar = GetCharacter(EditorText, startPosition, false);
                if (originalWord.Trim().Equals(textWord.Trim()))
                {
                    if (!IsValidCharacter(nextChar))
                    {
                        if (!IsValidCharacter(prevChar) || SpecialCharacters.Contains(textWord))
                        {
                            endPosition = startPosition + originalWord.Length;
                            return textWord;
                        }
                    }
                }
            }

            int newStart = startPosition;
            int newEnd = endPosition;

            var finalText = string.Empty;

            // Otherwise the span is widened outward from its recorded bounds. A span that is just
            // a special character is returned without widening.
            if (startPosition >= 0 && EditorText.Length >= endPosition)
            {
                finalText = EditorText.Substring(startPosition, endPosition - startPosition);
                if (SpecialCharacters.Contains(finalText))
                {
                    return finalText;
                }

                //from the beginning of the word
                var character = GetCharacter(EditorText, startPosition, false);
                if ((endPosition - startPosition) > 0)
                {
                    // Moves the start left while the character before it is a word character. It
                    // stops at the end of another group's non-empty recognized word. An empty span
                    // is not widened to the left.
                    while (IsValidCharacter(character, includeSpecialCharacters) && newStart >= 0)
                    {
                        if (allRecognizedWords.Find(x => x.TextLength + x.TextPosition == newStart && x.SplitGroupKey != groupKey && x.TextLength > 0) != null)
                        {
                            break;
                        }

                        newStart--;
                        character = GetCharacter(EditorText, newStart, false);
                    }
                }

                //from the end of the word
                character = GetCharacter(EditorText, endPosition, true);
                // Moves the end right while the character at it is a word character, stopping
                // inside or at the edge of another group's non-empty recognized word. For example,
                // "pat" at 10..13 in "patients" grows to 10..18.
                while (IsValidCharacter(character, includeSpecialCharacters) && newEnd <= EditorText.Length)
                {
                    if (allRecognizedWords.Find(x => x.TextPosition <= newEnd
                                                    && newEnd <= x.TextPosition + x.TextLength
                                                    && x.SplitGroupKey != groupKey
                                                    && x.TextLength > 0) != null)
                    {
                        break;
                    }
                    newEnd++;
                    character = GetCharacter(EditorText, newEnd, true);
                }

                // The widened bounds are written back to the caller even when the final range
                // check fails.
                startPosition = newStart;
                endPosition = newEnd;
                // A span may reach the very end of the text.
                if (startPosition >= 0 && EditorText.Length >= endPosition)
                {
                    finalText = EditorText.Substring(startPosition, endPosition - startPosition);
                }
            }

            return finalText;
        }

        private static bool IsValidCharacter(string character, bool includeSpecialCharacters = false)
        {
            // A word character is any non-whitespace character not in SpecialCharacters, or any
            // non-whitespace character at all when includeSpecialCharacters is set. The empty
            // string that GetCharacter returns out of range is never one, so scans stop at the
            // text's edges.
            if (!string.IsNullOrWhiteSpace(character.Trim()) && (!SpecialCharacters.Contains(character) || includeSpecialCharacters))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Membership is by whole string, so GetCharacter's one-character results are checked
        /// against it. The list also decides which added words ComputeAverageLevenshtein does not
        /// count.
        /// </summary>
        public static List<string> SpecialCharacters = new List<string> {".", ",", ";", ":", "'", "«","»","<", ">", "[", "]", "{", "}", "“", "”", "‘", "’", ")", "(", "!", "?", "-", "_", "/", "\\", "+", "=", "+", "*", "\"", "|", "~", "`", "&", "$", "%", "^", "¼", "½", "¾", "£", "//", "±", "¢", "¥", "§", "…", "ƒ", "¶", "°", "©", "®", "÷" };

        /// <summary>
        /// Classic dynamic-programming edit distance with unit costs for insert, delete and
        /// substitute, comparing characters exactly, so case counts. For example, "cat" to "cut" is
        /// 1 and "of" to "off" is 1.
        /// </summary>
        public static int ComputeLevenshteinDistance(string originalWord, string correctedWord)
        {
            int originalWordLength = originalWord.Length;
            int correctedWordLength = correctedWord.Length;
            int[,] DistanceMatrix = new int[originalWordLength + 1, correctedWordLength + 1];

            // An empty word costs the full length of the other word.
            if (originalWordLength == 0)
            {
                return correctedWordLength;
            }

            if (correctedWordLength == 0)
            {
                return originalWordLength;
            }

            // The first column and row hold the cost of building each prefix from nothing; the
            // empty loop bodies do this in the increment clause.
            for (int orginalIndex = 0; orginalIndex <= originalWordLength; DistanceMatrix[orginalIndex, 0] = orginalIndex++) ;

            for (int correctedIndex = 0; correctedIndex <= correctedWordLength; DistanceMatrix[0, correctedIndex] = correctedIndex++) ;

            for (int i = 1; i <= originalWordLength; i++)
            {
                for (int j = 1; j <= correctedWordLength; j++)
                {
                    int cost = (correctedWord[j - 1] == originalWord[i - 1]) ? 0 : 1;
                    DistanceMatrix[i, j] = Math.Min(Math.Min(DistanceMatrix[i - 1, j] + 1, DistanceMatrix[i, j - 1] + 1), DistanceMatrix[i - 1, j - 1] + cost);
                }
            }
            return DistanceMatrix[originalWordLength, correctedWordLength];
        }

        /// <summary>
        /// Forward gives the character at position, and backward gives the one just before it;
        /// outside the text the result is empty.
        /// </summary>
        public static string GetCharacter(string editorText, int position, bool forward)
        {
            string character = string.Empty;
            if (forward)
            {
                if (editorText.Length >= position + 1)
                {
                    character = editorText.Substring(position, 1);
                }
            }
            else
            {
                if (position - 1 >= 0)
                {
                    character = editorText.Substring(position - 1, 1);
                }
            }
            return character;
        }

        /// <summary>
        /// Returns the corrected text from the widened start of the recognized word with the lowest
        /// position to the widened end of the one with the highest. Both widened bounds are written
        /// back through the ref parameters.
        /// </summary>
        public static string GetFinalText(string editorText, List<RecognizedWord> recognizedWords, ref int startPosition, ref int endPosition, bool includeSpecialCharanters = false)
        {
            if (string.IsNullOrEmpty(editorText) || recognizedWords == null || recognizedWords.Count == 0)
                return string.Empty;

            // Ties on position resolve to the first such word in the list.
            RecognizedWord firstWord = recognizedWords.Find(x => x.TextPosition == recognizedWords.Min(a => a.TextPosition));

            RecognizedWord lastWord = recognizedWords.Find(x => x.TextPosition == recognizedWords.Max(a => a.TextPosition));

            int startPositionFirstWord = firstWord.TextPosition;

            int endPositionFirstWord = firstWord.TextPosition + firstWord.TextLength;

            string cleanWordInterval = SRMetricsHelper.GetFinalWord(editorText, firstWord.SplitGroupKey, firstWord.OriginalWord, ref startPositionFirstWord, ref endPositionFirstWord, recognizedWords, includeSpecialCharanters);

            // Only the widened start of the first word and the widened end of the last word are
            // used; the returned strings are not.
            startPosition = startPositionFirstWord;

            int startPositionLastWord = lastWord.TextPosition;

            int endPositionLastWord = lastWord.TextPosition + lastWord.TextLength;

            cleanWordInterval = SRMetricsHelper.GetFinalWord(editorText, lastWord.SplitGroupKey, lastWord.OriginalWord, ref startPositionLastWord, ref endPositionLastWord, recognizedWords, includeSpecialCharanters);

            // A stored end past a shortened text stops at the text's end.
            endPosition = Math.Min(endPositionLastWord, editorText.Length);

            return editorText.Substring(startPosition, endPosition - startPosition);
        }
    }
}
