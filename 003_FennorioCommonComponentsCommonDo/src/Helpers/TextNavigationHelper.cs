/*
 * Finds word, sentence and paragraph boundaries in plain text for cursor-based editing. It also
 * supplies culture-specific spacing sets and changes the case of an editor range. Everything rests
 * on three character tests. IsAlphaNumeric is the first. IsPartOfWord keeps periods, commas and
 * colons inside numbers and abbreviations. IsEndOfSentence also counts the text length itself as a
 * sentence end. The start and end finders scan from a position; the previous and next methods
 * combine them, stepping one unit further when the position lies inside the unit found first, and
 * extending the returned end over trailing separators and terminators. Paragraphs are split by the
 * caller's newline string written twice.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Fennorio.CommonComponents.CommonDomain.Helpers
{
    public class TextNavigationHelper
    {
        /// <summary>
        /// Word separators. '\n', '\r' and '\t' are also sentence terminators, so a line break both
        /// separates words and always ends a sentence, while a space only separates words.
        /// </summary>
        private static List<char> wordSeparators = new List<char> { ' ', '\n', '\r', '\t', '\a' };
        /// <summary>
        /// Abbreviations, each written with its trailing period (for example "etc."), whose period
        /// IsPartOfWord keeps inside the word instead of treating it as a sentence end. The word is
        /// matched from the previous separator, so attached punctuation such as an opening
        /// parenthesis must be part of the entry.
        /// </summary>
        private List<string> wordsWithPeriods = new List<string>();
        /// <summary>
        /// A terminator ends a sentence only when IsPartOfWord rejects it, so "3.5" or "10:30" does
        /// not split a sentence.
        /// </summary>
        private static List<char> sentenceTerminators = new List<char> { '.', '?', '!', '\n', '\r', '\t', ':' };
        /// <summary>
        /// Characters IsPartOfWord treats as outside a word; of these only ',', '.' and ':' can
        /// still count as word characters, and only in the cases it checks.
        /// </summary>
        private static List<char> contentTerminators = new List<char> { '.', '?', '!', '"', ',', '(', ')', '\n', '\r', '\t', ':', '\\', '/' };

        private static List<string> dateSeparators = new List<string> { "de", "du", "au" };

        /// <summary>
        /// The static properties hand out the shared lists themselves, not copies, so a change made
        /// through them affects every instance and every later call.
        /// </summary>
        public static List<char> WordSeparators
        {
            get { return wordSeparators; }
        }
        public static List<char> SentenceTerminators
        {
            get { return sentenceTerminators; }
        }

        public static List<char> ContentTerminators
        {
            get { return contentTerminators; }
        }

        public static List<string> DateSeparators
        {
            get { return dateSeparators; }
        }

        /// <summary>
        /// A null list becomes an empty one. A given list is kept by reference, so later changes
        /// the caller makes to it change which periods count as abbreviations.
        /// </summary>
        public TextNavigationHelper(List<string> wordsWithPeriods = null)
        {
            if (wordsWithPeriods == null)
                this.wordsWithPeriods = new List<string>();
            else
                this.wordsWithPeriods = wordsWithPeriods;
        }

        /// <summary>
        /// Returns the index of the first content character of the paragraph holding the position.
        /// Before scanning, a position at the text length or on a separator or sentence end first
        /// moves back to the nearest content character. If no doubled newline lies before it, the
        /// paragraph starts at 0.
        /// </summary>
        public int GetStartOfParagraph(string wholeText, int searchStartPosition, string editorNewLine)
        {
            if (wholeText == null)
                throw new ArgumentNullException("wholeText");
            if (searchStartPosition < 0 || searchStartPosition > wholeText.Length)
                throw new ArgumentOutOfRangeException("searchStartPosition");

            if (wholeText.Length == 0)
                return 0;

            // If we are on a word or the cursor is at the end of a sentence
            // then move back one.
            while (searchStartPosition >= 0 && 
                (wholeText.Length == searchStartPosition || 
                (WordSeparators.Contains(wholeText[searchStartPosition]) || 
                IsEndOfSentence(searchStartPosition, wholeText))))
                --searchStartPosition;

            // Reached when every character from the position back to 0 is a separator or sentence
            // end, so the paragraph starts at 0.
            if (searchStartPosition < 0)
                return 0;

            // We could not find beginning of paragraph (Assume beginning of text is
            // beginning of paragraph)
            var startParagraph = wholeText.LastIndexOf(editorNewLine + editorNewLine,
                                                       searchStartPosition);
            // A match is the index of the first newline of the pair; the loop walks forward over
            // it and any further separators or sentence ends. With "\n" as newline and
            // "Ab.\n\nCd", a search from 7 backs up to 6, LastIndexOf finds 3 and the loop stops
            // on 'C' at 5.
            if (startParagraph >= 0)
            {
                for (; 
                    startParagraph < wholeText.Length && 
                       (WordSeparators.Contains(wholeText[startParagraph]) ||
                        IsEndOfSentence(startParagraph, wholeText)); 
                    ++startParagraph)
                {}
                return startParagraph;
            }
            return 0;
        }

        /// <summary>
        /// Returns where the paragraph holding or following the position ends. Without
        /// includeTrailing this is just after its last non-separator character; with it, the first
        /// content character of the next paragraph. If no doubled newline follows, the result is
        /// the text length.
        /// </summary>
        public int GetEndOfParagraph(string wholeText, int searchStartPosition, bool includeTrailing, string editorNewLine)
        {
            if (wholeText == null)
                throw new ArgumentNullException("wholeText");
            if (searchStartPosition < 0 || searchStartPosition > wholeText.Length)
                throw new ArgumentOutOfRangeException("searchStartPosition");

            if (wholeText.Length == 0)
                return 0;

            // If we are at the start of the text or after a separator
            // then move forward.
            while (searchStartPosition < wholeText.Length && 
                   (searchStartPosition == 0 ||
                    WordSeparators.Contains(wholeText[searchStartPosition - 1])))
                ++searchStartPosition;

            // If there is a newline we have found the end of the a paragraph.
            var endParagraph = wholeText.IndexOf(editorNewLine + editorNewLine, searchStartPosition);
            // The loop above moves the position past any separators just before it and one
            // character into the following content, so a search from inside a run of blank lines
            // measures the paragraph after it. For "Ab.\n\nCd" from 0 the position becomes 1 and
            // IndexOf finds 3.
            if (endParagraph >= 0)
            {
                // Continuing that example, with trailing the end advances over both newlines to 5;
                // without it, it stays at 3 because the character before it is '.', not a
                // separator.
                if (includeTrailing)
                {
                    while (endParagraph < wholeText.Length &&
                           (WordSeparators.Contains(wholeText[endParagraph]) ||
                            IsEndOfSentence(endParagraph, wholeText)))
                        ++endParagraph;
                }
                else
                {
                    while (endParagraph > 0 &&
                           WordSeparators.Contains(wholeText[endParagraph - 1]))
                        --endParagraph;
                }
                return endParagraph;
            }
            return wholeText.Length;
        }

        /// <summary>
        /// Scans backward, remembering the lowest non-separator index seen, and stops at the first
        /// sentence end met after some content. Sentence ends met before any content are passed
        /// over, such as the position itself sitting on a period or at the text length. They
        /// therefore belong to the sentence being sought.
        /// </summary>
        public int GetStartOfSentence(string wholeText, int searchStartPosition)
        {
            if (wholeText == null)
                throw new ArgumentNullException("wholeText");
            if (searchStartPosition < 0 || searchStartPosition > wholeText.Length)
                throw new ArgumentOutOfRangeException("searchStartPosition");

            if (wholeText.Length == 0)
                return 0;

            // For "It is. We go" from 11, the content at 11, 10, 8 and 7 lowers the start to 7.
            // The space at 6 is skipped and the period at 5 stops the scan, giving 7. If only
            // separators and sentence ends precede the position, the result is 0.
            int? startSentence = null;
            // while within bounds do
            for (int i = searchStartPosition; i >= 0; --i)
            {
                if (IsEndOfSentence(i, wholeText))
                {
                    if (startSentence.HasValue)
                        break;
                    else
                        continue;
                }
                if (!WordSeparators.Contains(wholeText[i]))
                    startSentence = i;
            }
            return startSentence.HasValue ? startSentence.Value : 0;
        }

        /// <summary>
        /// Scans forward and returns the inclusive index of the terminator closing the first
        /// sentence with content at or after the position. If the text ends without one, it returns
        /// the index of the last content character. With no content at all it returns Length - 1.
        /// Terminators before any content are passed over.
        /// </summary>
        public int GetEndOfSentence(string wholeText, int searchStartPosition, bool includeTrailing = false)
        {
            if (wholeText == null)
                throw new ArgumentNullException("wholeText");
            if (searchStartPosition < 0 || searchStartPosition > wholeText.Length)
                throw new ArgumentOutOfRangeException("searchStartPosition");

            // while within bounds do
            int? endSentence = null;
            for (int i = searchStartPosition; i < wholeText.Length; ++i)
            {
                if (!WordSeparators.Contains(wholeText[i]) && !IsEndOfSentence(i, wholeText))
                    endSentence = i;

                // For "It is. We go" from 0 this stops at the period, returning 5. From 7 the loop
                // runs out and returns 11, the last 'o'.
                if (IsEndOfSentence(i, wholeText) && endSentence.HasValue)
                {
                    endSentence = i;
                    break;
                }
                
            }
            // includeTrailing turns the inclusive end into the index of the next sentence's first
            // character: from 5 it steps to 6 and over the space to 7. When no content was found
            // endSentence is null, the lifted comparisons are false and nothing moves.
            if (includeTrailing)
            {
                if (endSentence < wholeText.Length)
                    endSentence++;
                while (endSentence < wholeText.Length &&
                        (WordSeparators.Contains(wholeText[endSentence.Value]) ||
                        IsEndOfSentence(endSentence.Value, wholeText)))
                    endSentence++;
            }
            return endSentence.HasValue ? endSentence.Value : wholeText.Length - 1;
        }
        /// <summary>
        /// Determines if the character is part of a word or not
        /// </summary>
        /// <param name="charIndex"></param>
        /// <param name="fullText"></param>
        /// <returns></returns>
        private bool IsPartOfWord(int charIndex, string fullText)
        {
            // Out-of-range indices are not word characters, which lets the checks below probe
            // charIndex - 1 and charIndex + 1 freely. Letters, digits and underscores are word
            // characters; separators are not.
            if (charIndex < 0 || charIndex >= fullText.Length)
                return false;
            if (IsAlphaNumeric(fullText[charIndex]))
                return true;
            if (WordSeparators.Contains(fullText[charIndex]))
                return false;
            // Of the content terminators only ',', '.' and ':' can join a word. A character in
            // none of the lists, such as '-' or an apostrophe, falls through to true at the end.
            if (ContentTerminators.Contains(fullText[charIndex]))
            {
                if (fullText[charIndex] == ',' ||
                    fullText[charIndex] == '.' ||
                    fullText[charIndex] == ':')
                {
                    char? previousChar = null;
                    char? nextChar = null;
                    if (charIndex + 1 < fullText.Length)
                        nextChar = fullText[charIndex + 1];
                    if (charIndex > 0)
                        previousChar = fullText[charIndex - 1];

                    // A mark flanked by word characters, as in "3.5", "1,000" or "10:30", stays
                    // inside the word.
                    if (previousChar.HasValue &&
                        nextChar.HasValue &&
                        IsAlphaNumeric(previousChar.Value) &&
                        IsAlphaNumeric(nextChar.Value))
                        return true;

                    // Otherwise a period after a word character is tested as an abbreviation. It
                    // stays in the word if the word up to it, plus the period, is in
                    // wordsWithPeriods. A word that parses as a whole number makes the period a
                    // sentence end.
                    if (fullText[charIndex] == '.' &&
                        previousChar.HasValue &&
                        IsAlphaNumeric(previousChar.Value) &&
                        fullText[charIndex] == '.')
                    {
                        int startIndex = charIndex;
                        while (startIndex > 0 && !wordSeparators.Contains(fullText[startIndex - 1]))
                            startIndex--;

                        if (startIndex < charIndex)
                        {
                            string curWord = fullText.Substring(startIndex, charIndex - startIndex);
                            if (wordsWithPeriods.Contains(curWord + '.'))
                                return true;
                            int intCurWord;
                            if (Int32.TryParse(curWord, out intCurWord))
                                return false; // Dates and other numbers will always separate sentences
                            // For example "Mr." and "Dr." keep their period, because 'M' and 'D'
                            // are unchanged by ToUpper and 'r' by ToLower. "is." fails on 'i', so
                            // its period ends a sentence.
                            if (curWord.Length > 1 &&
                                curWord.Length < 4 &&
                                curWord[0].ToString() == curWord[0].ToString().ToUpper() &&
                                curWord.Last().ToString() == curWord.Last().ToString().ToLower())
                            {
                                // If word has 2 or 3 letters and only the first one is uppercase,
                                // then it is unlikely to be a sentence terminator
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// The text length itself counts as a sentence end, so scans that start there behave as if
        /// a terminator were present; an index beyond the length throws. '\n', '\r' and '\t' always
        /// end a sentence because IsPartOfWord rejects separators.
        /// </summary>
        public bool IsEndOfSentence(int charIndex, string fullText)
        {
            if (charIndex == fullText.Length)
                return true;
            if (SentenceTerminators.Contains(fullText[charIndex]) && !IsPartOfWord(charIndex, fullText))
                return true;
            return false;
        }

        /// <summary>
        /// Returns the sentence before the one holding the position. The result is a start index
        /// plus an exclusive end that reaches over trailing separators and terminators to the next
        /// sentence's first character. Both are null when there is no earlier sentence.
        /// </summary>
        public void GetPreviousSentence(string wholeText, int searchStartPosition, 
            out int? sentenceStartPosition, out int? sentenceEndPosition)
        {
            if (wholeText == null)
                throw new ArgumentNullException("wholeText");
            if (searchStartPosition < 0 || searchStartPosition > wholeText.Length)
                throw new ArgumentOutOfRangeException("searchStartPosition");
            if (searchStartPosition == 0)
            {
                sentenceStartPosition = null;
                sentenceEndPosition = null;
                return;
            }
            // GetEndOfSentence gives an inclusive end, so a position on the closing terminator or
            // past it fails the test below. That sentence itself is then returned. For "It is. We
            // go" a position of 11 or 12 returns (7, 12).
            sentenceStartPosition = GetStartOfSentence(wholeText, searchStartPosition);
            sentenceEndPosition = GetEndOfSentence(wholeText, sentenceStartPosition.Value, false);
            // Inside a sentence, search again from just before its start. From 9 in "It is. We go"
            // the current sentence is 7 to 11. The search from 6 finds 0 to 5, and the extension
            // below moves the end to 7.
            if (sentenceStartPosition <= searchStartPosition && searchStartPosition < sentenceEndPosition)
            {
                if (sentenceStartPosition == 0)
                {
                    sentenceStartPosition = null;
                    sentenceEndPosition = null;
                    return;
                }
                sentenceStartPosition = GetStartOfSentence(wholeText, sentenceStartPosition.Value - 1);
                sentenceEndPosition = GetEndOfSentence(wholeText, sentenceStartPosition.Value, false);
            }
            // Makes the inclusive end exclusive, then moves it over separators and terminators,
            // matching what GetEndOfSentence does with includeTrailing.
            if (sentenceEndPosition < wholeText.Length)
                sentenceEndPosition++;
            while (sentenceEndPosition < wholeText.Length &&
                   (WordSeparators.Contains(wholeText[sentenceEndPosition.Value]) ||
                   IsEndOfSentence(sentenceEndPosition.Value, wholeText)))
                sentenceEndPosition++;
        }

        /// <summary>
        /// Mirrors GetPreviousSentence going forward. It first finds the sentence whose content
        /// ends at or after the position. If the position lies past that sentence's first
        /// character, it moves on to the sentence after it.
        /// </summary>
        public void GetNextSentence(string wholeText, int searchStartPosition, 
            out int? sentenceStartPosition, out int? sentenceEndPosition)
        {
            if (wholeText == null)
                throw new ArgumentNullException("wholeText");
            if (searchStartPosition < 0 || searchStartPosition > wholeText.Length)
                throw new ArgumentOutOfRangeException("searchStartPosition");
            if (searchStartPosition == wholeText.Length)
            {
                sentenceStartPosition = null;
                sentenceEndPosition = null;
                return;
            }
            sentenceEndPosition = GetEndOfSentence(wholeText, searchStartPosition, false);
            // Starting from the sentence's own terminator works because GetStartOfSentence passes
            // over sentence ends met before any content.
            sentenceStartPosition = GetStartOfSentence(wholeText, sentenceEndPosition.Value);
            // A position exactly on a sentence's first character fails this test, so that sentence
            // is itself the next one. For "It is. We go" from 2, the sentence 0 to 5 is skipped.
            // The search from 6 ends at 11 and starts at 7, giving (7, 12).
            if (sentenceStartPosition < searchStartPosition && searchStartPosition <= sentenceEndPosition)
            {
                // A sentence ending on the last character leaves nothing after it.
                if (sentenceEndPosition == wholeText.Length - 1)
                {
                    sentenceStartPosition = null;
                    sentenceEndPosition = null;
                    return;
                }
                sentenceEndPosition = GetEndOfSentence(wholeText, sentenceEndPosition.Value + 1, false);
                sentenceStartPosition = GetStartOfSentence(wholeText, sentenceEndPosition.Value);
            }
            if (sentenceEndPosition < wholeText.Length)
                sentenceEndPosition++;
            while (sentenceEndPosition < wholeText.Length && 
                  (WordSeparators.Contains(wholeText[sentenceEndPosition.Value]) ||
                  IsEndOfSentence(sentenceEndPosition.Value, wholeText)))
                sentenceEndPosition++;
        }
        
        /// <summary>
        /// Uses the same stepping as GetPreviousSentence but with paragraph bounds. The end from
        /// GetEndOfParagraph is already past the last content character. The final extension moves
        /// it one more and over blank lines to the next paragraph's first character.
        /// </summary>
        public void GetPreviousParagraph(string wholeText, int searchStartPosition, 
            out int? paragraphStartPosition, out int? paragraphEndPosition,
            string editorNewLine)
        {
            if (wholeText == null)
                throw new ArgumentNullException("wholeText");
            if (searchStartPosition < 0 || searchStartPosition > wholeText.Length)
                throw new ArgumentOutOfRangeException("searchStartPosition");
            if (searchStartPosition == 0)
            {
                paragraphStartPosition = null;
                paragraphEndPosition = null;
                return;
            }
            paragraphStartPosition = GetStartOfParagraph(wholeText, searchStartPosition, editorNewLine);

            // A start at the text length is possible when everything after the last doubled
            // newline is separators; it gives an empty range instead of a search.
            if (paragraphStartPosition.Value < wholeText.Length)
                paragraphEndPosition = GetEndOfParagraph(wholeText, paragraphStartPosition.Value + 1, false, editorNewLine);
            else
                paragraphEndPosition = paragraphStartPosition;

            // For "Ab.\n\nCd" from 6 the current paragraph spans 5 to 7, so the search repeats
            // from 4 and finds 0 to 3. The extension turns this into (0, 5). The period at 2 is
            // not a sentence end, because "Ab" passes the short-word rule in IsPartOfWord.
            if (paragraphStartPosition <= searchStartPosition && searchStartPosition < paragraphEndPosition)
            {
                if (paragraphStartPosition == 0)
                {
                    paragraphStartPosition = null;
                    paragraphEndPosition = null;
                    return;
                }
                paragraphStartPosition = GetStartOfParagraph(wholeText, paragraphStartPosition.Value - 1, editorNewLine);

                if (paragraphStartPosition.Value < wholeText.Length)
                    paragraphEndPosition = GetEndOfParagraph(wholeText, paragraphStartPosition.Value + 1, false, editorNewLine);
                else
                    paragraphEndPosition = paragraphStartPosition;
            }
            if (paragraphEndPosition < wholeText.Length)
                paragraphEndPosition++;
            while (paragraphEndPosition < wholeText.Length &&
                   (WordSeparators.Contains(wholeText[paragraphEndPosition.Value]) ||
                   IsEndOfSentence(paragraphEndPosition.Value, wholeText)))
                paragraphEndPosition++;
        }

        /// <summary>
        /// Mirrors GetNextSentence with paragraph bounds. A position on or after the last character
        /// returns nulls at once.
        /// </summary>
        public void GetNextParagraph(string wholeText, int searchStartPosition, 
            out int? paragraphStartPosition, out int? paragraphEndPosition,
            string editorNewLine)
        {
            if (wholeText == null)
                throw new ArgumentNullException("wholeText");
            if (searchStartPosition < 0 || searchStartPosition > wholeText.Length)
                throw new ArgumentOutOfRangeException("searchStartPosition");
            if (searchStartPosition >= wholeText.Length - 1)
            {
                paragraphStartPosition = null;
                paragraphEndPosition = null;
                return;
            }
            paragraphEndPosition = GetEndOfParagraph(wholeText, searchStartPosition, false, editorNewLine);
            paragraphStartPosition = GetStartOfParagraph(wholeText, paragraphEndPosition.Value, editorNewLine);
            // From 1 in "Ab.\n\nCd" the first paragraph spans 0 to 3, so the search continues from
            // 4. GetEndOfParagraph skips the blank line and reaches the text end, 7. The start is
            // found at 5, giving (5, 7).
            if (paragraphStartPosition < searchStartPosition && searchStartPosition <= paragraphEndPosition)
            {
                // The end lies on or next to the last character, so no paragraph follows.
                if (paragraphEndPosition >= wholeText.Length - 1)
                {
                    paragraphStartPosition = null;
                    paragraphEndPosition = null;
                    return;
                }
                paragraphEndPosition = GetEndOfParagraph(wholeText, paragraphEndPosition.Value + 1, false, editorNewLine);
                paragraphStartPosition = GetStartOfParagraph(wholeText, paragraphEndPosition.Value, editorNewLine);
            }
            if (paragraphEndPosition < wholeText.Length)
                paragraphEndPosition++;
            while (paragraphEndPosition < wholeText.Length &&
                   (WordSeparators.Contains(wholeText[paragraphEndPosition.Value]) ||
                   IsEndOfSentence(paragraphEndPosition.Value, wholeText)))
                paragraphEndPosition++;
        }

        /// <summary>
        /// Returns the start and end position of the current word next to the cursor
        /// </summary>
        /// <param name="wholeText"></param>
        /// <param name="cursorPosition"></param>
        /// <param name="foundStartPosition"></param>
        /// <param name="foundEndPosition"></param>
        public void GetCurrentWord(string wholeText, int cursorPosition, 
            out int? foundStartPosition, out int? foundEndPosition)
        {
            if (wholeText == null)
                throw new ArgumentNullException("wholeText");
            if (cursorPosition < 0 || cursorPosition > wholeText.Length)
                throw new ArgumentOutOfRangeException("cursorPosition");

            foundEndPosition = null;
            foundStartPosition = null;

            // IsNullOrWhiteSpace covers any white-space character, not just the separators list.
            if (string.IsNullOrWhiteSpace(wholeText))
                return;

            // Walks back from the cursor to the nearest character that starts a word; index Length
            // is skipped because the cursor may sit after the last character, and if none is found
            // the search starts at 0. For "We go" a cursor at 5 finds 3 and returns (3, 5). A
            // cursor on the space after "We" returns (0, 2).
            int currentLetterIndex = 0;
            for (int i = cursorPosition; i >= 0; i--)
            {
                if (i < wholeText.Length && IsFirstLetterOfWord(wholeText, i))
                {
                    currentLetterIndex = i;
                    break;
                }
            }

            GetNextWords(wholeText, currentLetterIndex, 1, out foundStartPosition, out foundEndPosition);
        }

        /// <summary>
        /// Returns Start and End position of the next <paramref name="numberOfWords"/>
        /// words at the position <paramref name="searchStartPosition"/>
        /// </summary>
        /// <param name="wholeText"></param>
        /// <param name="searchStartPosition"></param>
        /// <param name="numberOfWords"></param>
        /// <param name="foundStartPosition"></param>
        /// <param name="foundEndPosition"></param>
        public void GetNextWords(string wholeText, int searchStartPosition, int numberOfWords,
            out int? foundStartPosition, out int? foundEndPosition)
        {
            if (wholeText == null)
                throw new ArgumentNullException("wholeText");
            if (searchStartPosition < 0 || searchStartPosition > wholeText.Length)
                throw new ArgumentOutOfRangeException("searchStartPosition");

            foundStartPosition = null;
            foundEndPosition = null;

            if (numberOfWords <= 0 || searchStartPosition == wholeText.Length)
                return;

            int curWordIndex = 0;
            // Counts only words that begin at or after the position: if it falls mid-word,
            // isNextWordStart starts false and the rest of that word is not counted.
            var isNextWordStart = searchStartPosition == 0 ||
                                  IsEndOfSentence(searchStartPosition - 1, wholeText) ||
                                  WordSeparators.Contains(wholeText[searchStartPosition - 1]);

            // A separator or sentence end is a boundary; the end is the first boundary after the
            // requested count, so it is exclusive. Characters that are neither, such as ',' or
            // '-', neither end a word nor start one, so "a,b" counts as one word.
            for (int i = searchStartPosition; i < wholeText.Length; i++)
            {
                if (IsEndOfSentence(i, wholeText) ||
                    WordSeparators.Contains(wholeText[i]))
                {
                    isNextWordStart = true;
                    if (curWordIndex == numberOfWords)
                    {
                        foundEndPosition = i;
                        break;
                    }
                    continue;
                }
                // For "It is. We go" from 0 with two words, 'I' at 0 and 'i' at 3 are counted. The
                // period at 5 is the next boundary, giving (0, 5).
                if (IsAlphaNumeric(wholeText[i]) & isNextWordStart)
                {
                    curWordIndex++;
                    isNextWordStart = false;
                    if (!foundStartPosition.HasValue)
                        foundStartPosition = i;

                }
            }
            // Text that runs out once the range has started ends it at the text length, even with
            // fewer words than asked. No word at all leaves both values null.
            if (!foundEndPosition.HasValue && foundStartPosition.HasValue)
                foundEndPosition = wholeText.Length;
        }

        /// <summary>
        /// Returns a list with all words contained in <parmref name="wholetext"/> and
        /// their position
        /// </summary>
        /// <param name="wholeText"></param>
        /// <returns></returns>
        public Dictionary<int, string> GetSplitWords(string wholeText)
        {
            // Keys are start indices. Each run of word characters is one entry, and each other
            // non-separator character is an entry of its own. Punctuation is kept, while spaces
            // and line breaks leave no entry.
            var result = new Dictionary<int, string>();
            if (wholeText.Length > 0)
            {
                int? wordStartIndex = null;
                for (int i = 0; i < wholeText.Length; i++)
                {
                    // For "Mr. Tan, ok." the result is {0: "Mr.", 4: "Tan", 7: ",", 9: "ok", 11:
                    // "."}. The period after "Mr" is a word character; the comma and the final
                    // period are not.
                    if (!IsPartOfWord(i, wholeText))
                    {
                        if (wordStartIndex.HasValue)
                        {
                            result.Add(wordStartIndex.Value,
                                wholeText.Substring(wordStartIndex.Value, i - wordStartIndex.Value));
                            wordStartIndex = null;
                        }
                        if (!TextNavigationHelper.WordSeparators.Contains(wholeText[i]))
                            result.Add(i, wholeText[i].ToString());
                    }
                    else
                    {
                        // No later character will flush a word character at the last index. It
                        // therefore closes the open word including itself, or becomes a
                        // single-character entry when no word is open.
                        if (i == wholeText.Length - 1)
                        {
                            if (!wordStartIndex.HasValue)
                            {
                                if (!TextNavigationHelper.WordSeparators.Contains(wholeText[i]))
                                    result.Add(i, wholeText[i].ToString());
                            }
                            else
                            {
                                result.Add(wordStartIndex.Value,
                                    wholeText.Substring(wordStartIndex.Value, i - wordStartIndex.Value + 1));
                            }
                            continue;
                        }
                        if (!wordStartIndex.HasValue)
                            wordStartIndex = i;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// charIndex must be inside the text. A letter or digit starts a word at index 0, after a
        /// separator, or after a sentence end. After other punctuation such as ',' it does not.
        /// </summary>
        public bool IsFirstLetterOfWord(string wholeText, int charIndex)
        {
            return IsAlphaNumeric(wholeText[charIndex]) &&
                   (charIndex == 0 ||
                    WordSeparators.Contains(wholeText[charIndex - 1]) ||
                    IsEndOfSentence(charIndex - 1, wholeText));
        }

        public static bool IsAlphaNumeric(char character)
        {
            // \w matches Unicode letters, digits and the underscore, among others. A new Regex is
            // built on every call, and the scans above call this for most characters they visit.
            var regEx = new Regex(@"[\w]");
            return regEx.IsMatch(character.ToString());
        }

        public static bool IsNumeric(char character)
        {
            // True for a character that parses alone as an Int32, such as '0' to '9'.
            int res;
            return Int32.TryParse(character.ToString(), out res);
        }

        /// <summary>
        /// Gets the set of characters that are used to format the dictation 
        /// </summary>
        /// <param name="cultureInfo"></param>
        /// <returns></returns>
        public static Dictionary<SpaceCharacterGroup, List<string>> GetSpaceCharacters(CultureInfo cultureInfo)
        {
            // Each list comes from a resource string for the given culture, with the usual
            // resource fallback, split on single spaces; doubled spaces therefore give empty
            // entries.
            System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(Fennorio.CommonComponents.CommonDomain.Properties.Resource));

            Dictionary<SpaceCharacterGroup, List<String>> res = new Dictionary<SpaceCharacterGroup, List<String>>();
            List<String> leftSpacedCharacters = resourceManager.GetString("LeftSpacedCharacters", cultureInfo).Split(' ').ToList();
            List<String> rightSpacedCharacters = resourceManager.GetString("RightSpacedCharacters", cultureInfo).Split(' ').ToList();
            List<String> nonSpacedCharacters = resourceManager.GetString("NonSpacedCharacters", cultureInfo).Split(' ').ToList();
            // Line breaks and tabs are always in the non-spaced group, whatever the resources
            // hold.
            nonSpacedCharacters.Add("\r");
            nonSpacedCharacters.Add("\n");
            nonSpacedCharacters.Add("\t");

            res.Add(SpaceCharacterGroup.LeftSpacedCharacters, leftSpacedCharacters);
            res.Add(SpaceCharacterGroup.RightSpacedCharacters, rightSpacedCharacters);
            res.Add(SpaceCharacterGroup.NonSpacedCharacters, nonSpacedCharacters);
            return res;
        }

        public static Dictionary<SpaceCharacterGroup, List<String>> GetSpaceCharacters(string lexicon)
        {
            // The culture comes from a code found inside the lexicon string. If none is found, or
            // GetCultureInfo throws for it, the current culture is used.
            CultureInfo culture = null;
            string cultureString = GetCurrentCulture(lexicon);
            if (!String.IsNullOrEmpty(cultureString))
            {
                try
                {
                    culture = CultureInfo.GetCultureInfo(cultureString);
                }
                catch (Exception)
                {
                    culture = CultureInfo.CurrentCulture;
                }
            }
            else
            {
                culture = CultureInfo.CurrentCulture;
            }
            return GetSpaceCharacters(culture);
        }

        public static string GetCurrentCulture(string fullTopic)
        {
            // Returns the first listed code that appears anywhere in the string, compared
            // case-insensitively and returned in the listed casing: "radiology_fr-ca" gives
            // "fr-CA". List order decides when several codes appear. Null or empty input, or no
            // match, gives null.
            if (!string.IsNullOrEmpty(fullTopic))
            {
                List<string> availableCultures = new List<string>();
                availableCultures.Add("en-CA");
                availableCultures.Add("en-US");
                availableCultures.Add("en-GB");
                availableCultures.Add("fr-CA");
                availableCultures.Add("fr-FR");
                availableCultures.Add("de-DE");

                foreach (string currCulture in availableCultures)
                {
                    if (fullTopic.ToLowerInvariant().Contains(currCulture.ToLowerInvariant()))
                    {
                        return currCulture;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the word immediately after the caret.
        /// </summary>
        /// <param name="caretPosition"></param>
        /// <param name="sentence"></param>
        /// <param name="startPosition"> </param>
        /// <returns></returns>
        public static string GetWordAt(int caretPosition, string sentence, out int startPosition)
        {
            // Null or empty text gives an empty string with start 0.
            if (string.IsNullOrEmpty(sentence))
            {
                startPosition = 0;
                return String.Empty;
            }

            startPosition = caretPosition;

            int endPosition = caretPosition;
            String s = String.Empty;

            // Grows left from the caret while the preceding character is neither whitespace nor in
            // SRMetricsHelper.SpecialCharacters. The loop below grows right the same way, so the
            // word touching the caret on either side is returned. For "We go", caret 4 gives "go"
            // from 3; caret 2 gives "We" from 0, since the space stops the right walk at once.
            while (startPosition > 0 && startPosition - 1 < sentence.Length)
            {
                s = sentence.Substring(startPosition - 1, 1).Trim();
                if (!(string.IsNullOrEmpty(s.Trim()) || SREntities.SRMetricsHelper.SpecialCharacters.Contains(s)))
                    startPosition = startPosition - 1;
                else
                    break;
            }

            while (endPosition < sentence.Length && endPosition >= 0)
            {
                s = sentence.Substring(endPosition, 1).Trim();
                if (!(string.IsNullOrEmpty(s) || SREntities.SRMetricsHelper.SpecialCharacters.Contains(s)))
                    endPosition++;
                else
                    break;
            }

            // A caret below 0 or past the text length leaves both walks idle and falls to the else
            // branch, reporting an empty word at 0. A caret exactly at the length still returns
            // the word before it.
            if (startPosition >= 0 && endPosition - startPosition >= 0 && sentence.Length > startPosition)
                return sentence.Substring(startPosition, Math.Min(endPosition - startPosition, sentence.Length - startPosition));
            else
            {
                startPosition = 0;
                return String.Empty;
            }
        }

        /// <summary>
        /// Replaces the editor text from startPos up to the exclusive endPos with a case-changed
        /// copy, using the current culture. If endPos is below startPos or past the text, Substring
        /// throws.
        /// </summary>
        public void ChangeTextCase(ITextEditor textEditor, int startPos, int endPos, WordCaseEnum format)
        {
            string newformattedText = string.Empty;

            switch (format)
            {
                case WordCaseEnum.LowerCase:
                    newformattedText = CultureInfo.CurrentCulture.TextInfo.ToLower(textEditor.Text.Substring(startPos, endPos - startPos));
                    break;
                case WordCaseEnum.UpperCase:
                    newformattedText = CultureInfo.CurrentCulture.TextInfo.ToUpper(textEditor.Text.Substring(startPos, endPos - startPos));
                    break;
                // Lowering first matters because TextInfo.ToTitleCase leaves words that are
                // entirely upper case unchanged, so "HELLO wORLD" only becomes "Hello World" this
                // way.
                case WordCaseEnum.CamelCase:
                    newformattedText = CultureInfo.CurrentCulture.TextInfo.ToLower(textEditor.Text.Substring(startPos, endPos - startPos));
                    newformattedText = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(newformattedText);
                    break;
            }
            textEditor.Replace(startPos, endPos, newformattedText, true);
        }
    }
}
