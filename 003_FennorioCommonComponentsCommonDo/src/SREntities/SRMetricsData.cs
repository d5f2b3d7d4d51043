/*
 * Accumulates per-lexicon speech-recognition metrics for one dictation. It holds recognized words
 * (FinalWord is set when a word was corrected), deleted words, and added words. SetAddedWords
 * reads the corrected text between consecutive recognized words. It matches that text to deleted
 * words, which then count as corrections, and records the rest as added words.
 * ComputeAverageLevenshtein then turns the lists into an edit cost per post-recognition character,
 * so SetAddedWords has to run first for the added words to be counted.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fennorio.CommonComponents.CommonDomain.SREntities
{
    public class SRMetricsData
    {
        public string Lexicon { get; set; }
        
        /// <summary>
        /// Recognized words carry TextPosition and TextLength in the corrected text; FinalWord is
        /// non-null when the word was edited.
        /// </summary>
        public List<RecognizedWord> RecognizedWords = new List<RecognizedWord>();

        /// <summary>
        /// Words recognized but later removed; SetAddedWords may move them back into
        /// RecognizedWords as corrections.
        /// </summary>
        public List<RecognizedWord> DeletedWords = new List<RecognizedWord>();

        public List<string> AddedWords = new List<string>();

        public List<RecognizedWord> ReplacedWords = new List<RecognizedWord>();

        /// <summary>
        /// When a gap holds more than this many leftover words, they are not recorded as added.
        /// </summary>
        private int maxAcceptedAddedWords = 3;

        /// <summary>
        /// Toal no of chevcter post recognition, after dictation or BTC
        /// </summary>
        public int TotalPostRecognitionCharacters
        {
            get
            {
                int totcharchecked = 0;
                foreach (RecognizedWord rw in RecognizedWords)
                {
                    // An edited word counts its trimmed final length and an unedited word its
                    // original length. For example, "cat" corrected to "cats" plus the added word
                    // "the" gives 4 + 3 = 7.
                    totcharchecked = totcharchecked + (rw.FinalWord != null ? rw.FinalWord.Trim().Length : rw.OriginalWord.Length);
                }

                foreach (string addedword in AddedWords)
                {
                    totcharchecked = totcharchecked + addedword.Trim().Length;
                }
                return totcharchecked;
            }
        }

        public TimeSpan TotalDictationTime { get; set; }

        /// <summary>
        /// Compute addded word to be between recognized workds, in between deleted words
        /// </summary>
        /// <param name="postDictationText"></param>
        public void SetAddedWords(string postDictationText)
        {
            if ( string.IsNullOrEmpty(postDictationText))
            {
                return;
            }
            Dictionary<List<RecognizedWord>, string> newWords = new Dictionary<List<RecognizedWord>, string>();

            // Sorting by text position makes the word at i+1 the one that follows word i in the
            // text.
            RecognizedWords.Sort((x, y) => x.TextPosition.CompareTo(y.TextPosition));

            // Every gap between two consecutive recognized words is examined.
            for (int i = 0; i < this.RecognizedWords.Count - 1; i++)
            {
                int startPosition = this.RecognizedWords[i].TextPosition + this.RecognizedWords[i].TextLength;
                int endPosition = this.RecognizedWords[i + 1].TextPosition;

                // skip overlaps in recognition words
                if (endPosition > startPosition)
                {
                    // The gap text is cut from postDictationText by the recognized words'
                    // positions, so those positions must fit that text. A gap that holds only
                    // whitespace is ignored.
                    string addedword = postDictationText.Substring(startPosition, endPosition - startPosition).Trim();
                    if (!string.IsNullOrEmpty(addedword))
                    {
                        // The deleted words whose position lies within the gap, bounds included,
                        // become the dictionary key. List keys compare by reference, so each gap
                        // gets its own entry.
                        newWords.Add(this.DeletedWords.FindAll(x => startPosition <= x.TextPosition && x.TextPosition <= endPosition), addedword);
                    }
                }
                else
                {
                    // Reached when a word starts at or before the end of the previous one,
                    // including words that touch with no gap; these are only logged.
                    System.Diagnostics.EventLog.WriteEntry("FENNORIO", "In SetAddedWords - current word is: " + this.RecognizedWords[i] +
                        " start position is: " + (RecognizedWords[i].TextPosition + RecognizedWords[i].TextLength) +
                        " next word is: " + this.RecognizedWords[i + 1] +
                        " end position is: " + RecognizedWords[i + 1].TextPosition);
                }
            }

            foreach (KeyValuePair<List<RecognizedWord>, string> pair in newWords)
            {
                List<RecognizedWord> deletedsinceinsertion = pair.Key;
                // The gap text is split on spaces only, so punctuation stays attached to its word.
                List<string> wordsInBetween = pair.Value.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries).ToList();

                foreach (RecognizedWord deletedWord in deletedsinceinsertion)
                {
                    if (wordsInBetween.Count == 0) break;

                    // Each deleted word takes the gap word closest to its original by Levenshtein
                    // distance, the first one on a tie. For example, a deleted "off" with the gap
                    // "of the" gets distances 1 and 3 and takes "of", leaving "the".
                    deletedWord.FinalWord = wordsInBetween.Find(x => SRMetricsHelper.ComputeLevenshteinDistance(x, deletedWord.OriginalWord) == wordsInBetween.Min(y => SRMetricsHelper.ComputeLevenshteinDistance(y, deletedWord.OriginalWord)));
                    wordsInBetween.Remove(deletedWord.FinalWord);
                    this.RecognizedWords.Add(deletedWord);
                    // The word now counts as a correction, and every deleted word of its split
                    // group leaves DeletedWords with it.
                    this.DeletedWords.RemoveAll(x => x.SplitGroupKey == deletedWord.SplitGroupKey);
                }

                // Too many leftover words count neither as added words nor as deletions of this
                // gap.
                if (wordsInBetween.Count > maxAcceptedAddedWords)
                {
                    foreach (RecognizedWord deletedWord in pair.Key)
                    {
                        this.DeletedWords.Remove(deletedWord);
                    }
                }
                else if (wordsInBetween.Count > 0)
                {
                    this.AddedWords.AddRange(wordsInBetween);
                }
            }
        }

        /// <summary>
        /// Number of words post correction
        /// </summary>
        public int TotalPostCorrectionWords
        {
            get
            {
                // Counts words after SetAddedWords, when deleted words matched to gap text are
                // already in RecognizedWords.
                return AddedWords.Count + RecognizedWords.Count;
            }
        }

        /// <summary>
        /// Compute average leventshtein distance for recognized words that were corrected, and all added words
        /// </summary>
        public double ComputeAverageLevenshtein()
        {
            double result = 0;
            double distance = 0;

            // A deleted word costs its full trimmed original length.
            foreach (RecognizedWord rw in DeletedWords)
            {
                distance = distance + rw.OriginalWord.Trim().Length;
            }

            // compute lavensthein distance for words that were changed in post recognition
            foreach (RecognizedWord rw in RecognizedWords)
            {
                if (rw.FinalWord != null)
                {
                    // A corrected word costs its case-insensitive, trimmed edit distance; for
                    // example, "Cat" to "cut" costs 1.
                    distance = distance + SRMetricsHelper.ComputeLevenshteinDistance(rw.OriginalWord.Trim().ToLower(), rw.FinalWord.Trim().ToLower());
                }
            }

            // compute lavensthein distance for words that were added in post recognition, after dictation or BTC
            foreach (string addedword in AddedWords)
            {
                // An added word costs its trimmed length, unless it is one of the
                // SpecialCharacters entries.
                if (!SRMetricsHelper.SpecialCharacters.Contains(addedword.Trim()))
                {
                    distance = distance + addedword.Trim().Length;
                }
            }

            int totcharchecked = this.TotalPostRecognitionCharacters;
            if (totcharchecked > 0)
            {
                // The total cost is divided by TotalPostRecognitionCharacters. For example, one
                // correction of distance 1 over 3 characters gives 0.333; with no characters the
                // result stays 0.
                result = distance / totcharchecked;
            }

            return result;
        }
    }
}
