/*
 * Builds speech-recognition learning records from recognized passages that a user has edited and
 * hands them in one batch to the registered ISRLearningDataGatherer. Recognition answers are
 * grouped by sequence number and session, and each changed group is matched to its current span of
 * the full text. That span may be widened to neighbouring answers or line boundaries when its ends
 * differ from the original. The patient's name is masked in both texts, and matching audio from
 * the live stream and from the session's original recording is cut out, has name words muted and
 * is wrapped as wave data. FindClosestWords serves the sound masking, and nameReplacementTag links
 * the text masking to the sound masking.
 */
using Fennorio.CommonComponents.CommonDomain.Helpers;
using Fennorio.CommonComponents.CommonDomain.SREntities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using WMM = Fennorio.CommonComponents.CommonDomain.WindowsMultimediaServices;

namespace Fennorio.CommonComponents.CommonDomain.SREntities
{
    public class SRLearningHelper
    {
        /// <summary>
        /// Marker that StripConfidentialInformationFromText puts in place of name parts;
        /// StripConfidentialInformationFromSound searches the modified text for this same string to
        /// find which audio to mute.
        /// </summary>
        public const string nameReplacementTag = "<#ProperName>";

        /// <summary>
        /// Produces at most one record per group of answers sharing a SequenceNumber and SessionId,
        /// and sends nothing when no group yields a record. audioStream is read from the byte
        /// offsets that the answers' audio times give, so it must hold raw sample data in the
        /// layout waveFormat describes.
        /// </summary>
        public static void SendSRLearningData(RecognitionContents contents, string fullText, string authorKey, string reportTypeKey, string customerIdentifier, string patientFullName, Stream audioStream, WMM.WaveFile.WAVEFORMATEX waveFormat)
        {
            // With no gatherer registered, the method does no work at all.
            if (ServiceLocator.Contains<ISRLearningDataGatherer>())
            {
                var learningDataBatch = new List<RecognitionLearningData>();

                // The anonymous-type key compares by value, so answers with equal SequenceNumber
                // and SessionId fall into one group wherever they sit in the list.
                foreach (var answerGroup in contents.AllRecognitionAnswers.GroupBy(a => new { a.SequenceNumber, a.SessionId }))
                {
                    if (answerGroup.Any(a => a.HasChanges))
                    {
                        RecognitionLearningData learningData = new RecognitionLearningData();
                        learningData.DateTimeCreatedUtc = DateTime.UtcNow;

                        // The first answer with original text supplies both the original text and
                        // the Lexicon; a group with none produces no record.
                        RecognitionAnswer answerWithText = answerGroup.FirstOrDefault(a => !string.IsNullOrEmpty(a.OriginalText));
                        if (answerWithText != null)
                        {
                            learningData.OriginalText = answerWithText.OriginalText.Trim();
                            // The current text of the group runs from its lowest start to its
                            // highest end. For example, answers at 10 (length 4) and 15 (length 6)
                            // give the span 10..21, so fullText.Substring(10, 11).
                            int startPosition = answerGroup.Min(a => a.TextPosition);
                            int endPosition = answerGroup.Max(a => (a.TextPosition + a.TextLength));
                            string newText = fullText.Substring(startPosition, endPosition - startPosition).Trim();

                            // A group whose current text differs from the original only in case is
                            // skipped.
                            if (!string.Equals(learningData.OriginalText, newText, StringComparison.InvariantCultureIgnoreCase))
                            {
                                RecognitionAnswer previousAnswer = null;
                                RecognitionAnswer nextAnswer = null;

                                // Compares up to five characters at each end of the new and
                                // original text. For example, original "the patient" and new "the
                                // patient's" give testLength 5; the tails "tient" and "ent's"
                                // differ, so the end is widened.
                                int testLength = Math.Min(Math.Min(newText.Length, learningData.OriginalText.Length), 5);
                                string finePrintCandidate1 = newText.Substring((newText.Length - testLength), testLength);
                                string finePrintCandidate2 = learningData.OriginalText.Substring((learningData.OriginalText.Length - testLength), testLength);

                                // A changed tail means the edit may run past this answer's
                                // recorded span, so the end moves out to the start of the next
                                // answer, or to the end of the line when no answer follows.
                                if (finePrintCandidate1 != finePrintCandidate2)
                                {
                                    int endPositionToUse = endPosition;
                                    // Answers that start after the current end; the nearest one is
                                    // also kept as nextAnswer so the audio end can be moved to its
                                    // start.
                                    var nextValidAnswers = contents.AllRecognitionAnswers.Where(a => a.TextPosition > endPosition);
                                    if (nextValidAnswers.Count() > 0)
                                    {
                                        endPositionToUse = nextValidAnswers.Min(a => a.TextPosition);
                                        nextAnswer = nextValidAnswers.First(a => a.TextPosition == endPositionToUse);
                                    }
                                    else
                                    {
                                        if (endPositionToUse != fullText.Length)
                                        {
                                            // Extends to the next line break at or after the end,
                                            // or to the end of the text when there is none.
                                            endPositionToUse = fullText.IndexOf(Environment.NewLine, endPositionToUse);
                                            if (endPositionToUse < 0)
                                            {
                                                endPositionToUse = fullText.Length;
                                            }
                                        }
                                    }

                                    endPosition = endPositionToUse;
                                }

                                string titleCandidate1 = newText.Substring(0, testLength);
                                string titleCandidate2 = learningData.OriginalText.Substring(0, testLength);
                                // A changed head widens the start the same way: back to the end of
                                // the nearest earlier answer, or to the start of the current line.
                                if (titleCandidate1 != titleCandidate2)
                                {
                                    int startPositionToUse = startPosition;
                                    var previousValidAnswers = contents.AllRecognitionAnswers.Where(a => a.TextPosition + a.TextLength < startPosition);
                                    if (previousValidAnswers.Count() > 0)
                                    {
                                        startPositionToUse = previousValidAnswers.Max(a => a.TextPosition + a.TextLength);
                                        previousAnswer = previousValidAnswers.First(a => a.TextPosition + a.TextLength == startPositionToUse);
                                    }
                                    else
                                    {
                                        if (startPositionToUse != 0)
                                        {
                                            // Searches backward from startPosition for the nearest
                                            // line break before it; if one is found, the start
                                            // moves to just past it.
                                            startPositionToUse = fullText.LastIndexOf(Environment.NewLine, startPositionToUse, startPositionToUse);
                                            if (startPositionToUse < 0)
                                            {
                                                startPositionToUse = 0;
                                            }
                                            else
                                            {
                                                startPositionToUse += Environment.NewLine.Length;
                                            }
                                        }
                                    }

                                    startPosition = startPositionToUse;
                                }

                                // Cuts the modified text from the possibly widened span; the
                                // original text keeps the group's own span.
                                learningData.ModifiedText = fullText.Substring(startPosition, endPosition - startPosition).Trim();

                                // Widening can make the texts compare equal again, ignoring case,
                                // and then no record is made.
                                if (!string.Equals(learningData.OriginalText, learningData.ModifiedText, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // Masking comes after the comparison, so a change that only
                                    // touches the name still yields a record.
                                    learningData.ModifiedText = StripConfidentialInformationFromText(learningData.ModifiedText, patientFullName);
                                    learningData.OriginalText = StripConfidentialInformationFromText(learningData.OriginalText, patientFullName);

                                    learningData.AuthorKey = authorKey;
                                    learningData.Lexicon = answerWithText.Lexicon;
                                    learningData.ReportTypeKey = reportTypeKey;
                                    learningData.CustomerIdentifier = customerIdentifier;

                                    // Without a wave format, neither the live-stream clip nor the
                                    // original-recording clip is extracted, but the text record is
                                    // still added.
                                    if (waveFormat != null)
                                    {
                                        if (audioStream != null)
                                        {
                                            try
                                            {
                                                // Audio times span the group's timed answers. When
                                                // the text was widened to a neighbour, the audio is
                                                // widened to match: the start goes to the end of the
                                                // previous answer and the end to the start of the
                                                // next.
                                                TimeSpan startAudioTime = answerGroup.Where(a => a.AudioPosition.HasValue).Min(a => a.AudioPosition.Value);
                                                TimeSpan endAudioTime = answerGroup.Where(a => a.AudioPosition.HasValue && a.AudioDuration.HasValue).Max(a => a.AudioPosition.Value + a.AudioDuration.Value);
                                                if (previousAnswer != null)
                                                {
                                                    if (previousAnswer.AudioPosition.HasValue)
                                                    {
                                                        startAudioTime = previousAnswer.AudioPosition.Value + previousAnswer.AudioDuration.Value;
                                                    }
                                                }
                                                if (nextAnswer != null)
                                                {
                                                    if (nextAnswer.AudioPosition.HasValue)
                                                    {
                                                        endAudioTime = nextAnswer.AudioPosition.Value;
                                                    }
                                                }

                                                // Times become byte offsets in the stream, using the
                                                // format's bytes per second and block alignment.
                                                int startAudioPos = AudioHelper.ConvertTimeSpanToPosition(startAudioTime, waveFormat.nAvgBytesPerSec, waveFormat.nBlockAlign);
                                                int endAudioPos = AudioHelper.ConvertTimeSpanToPosition(endAudioTime, waveFormat.nAvgBytesPerSec, waveFormat.nBlockAlign);
                                                audioStream.Seek(startAudioPos, SeekOrigin.Begin);
                                                byte[] buffer = new byte[endAudioPos - startAudioPos];
                                                audioStream.Read(buffer, 0, endAudioPos - startAudioPos);
                                                using (MemoryStream newSoundStream = new MemoryStream(buffer))
                                                {
                                                    // The name is muted in the cut clip before it is
                                                    // wrapped, so the stored Sound already holds the
                                                    // masking. The text start passed here is the widened
                                                    // one, matching the offset of ModifiedText in
                                                    // fullText.
                                                    StripConfidentialInformationFromSound(contents.AllRecognizedWords, newSoundStream, learningData.ModifiedText, waveFormat, startAudioTime, endAudioTime, startPosition, patientFullName);
                                                    using (MemoryStream newSound = new MemoryStream())
                                                    {
                                                        // Generate writes the clip as a wave file into
                                                        // newSound, and Sound is set only when it reports
                                                        // success.
                                                        if (WMM.WaveFile.Generate(newSound, newSoundStream, waveFormat, null))
                                                        {
                                                            learningData.Sound = newSound.ToArray();
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Any failure leaves Sound unset and is only traced;
                                                // the record is still added below.
                                                Trace.TraceError("An exception was raised while trying to extract modified sound for SR learning: " + ex.ToString());
                                            }
                                        }

                                        // The original recording comes from the recognition batch
                                        // of the same session as the answer that gave the original
                                        // text.
                                        var recBatch = contents.AllRecognitionBatches.FirstOrDefault(b => b.SessionId == answerWithText.SessionId);
                                        if (recBatch != null)
                                        {
                                            if (recBatch.OriginalAudio != null)
                                            {
                                                // Only the first answer in the group with an
                                                // original relative position and duration sets the
                                                // clip bounds, and these bounds are never widened.
                                                var refAnswer = answerGroup.FirstOrDefault(a => a.OriginalRelativeAudioPosition.HasValue && a.OriginalAudioDuration.HasValue);
                                                if (refAnswer != null)
                                                {
                                                    int startAudioPos = AudioHelper.ConvertTimeSpanToPosition(refAnswer.OriginalRelativeAudioPosition.Value, waveFormat.nAvgBytesPerSec, waveFormat.nBlockAlign);
                                                    int endAudioPos = AudioHelper.ConvertTimeSpanToPosition(refAnswer.OriginalRelativeAudioPosition.Value + refAnswer.OriginalAudioDuration.Value, waveFormat.nAvgBytesPerSec, waveFormat.nBlockAlign);
                                                    try
                                                    {
                                                        byte[] buffer = new byte[(endAudioPos - startAudioPos)];
                                                        // Copying stops at the end of OriginalAudio, so a
                                                        // clip that runs past the recording keeps zero bytes
                                                        // in its tail.
                                                        for (int i = 0; i < endAudioPos - startAudioPos; i++)
                                                        {
                                                            if (startAudioPos + i >= recBatch.OriginalAudio.Length)
                                                                break;

                                                            buffer[i] = recBatch.OriginalAudio[startAudioPos + i];
                                                        }

                                                        using (MemoryStream newSoundStream = new MemoryStream(buffer))
                                                        {
                                                            // Name words are muted using their positions in the
                                                            // original recording, and startAudioPos rebases
                                                            // those positions onto the clip.
                                                            StripConfidentialInformationFromOriginalSound(contents.AllRecognizedWords, newSoundStream, refAnswer, startAudioPos, waveFormat, patientFullName);
                                                            using (MemoryStream newSound = new MemoryStream())
                                                            {
                                                                if (WMM.WaveFile.Generate(newSound, newSoundStream, waveFormat, null))
                                                                {
                                                                    learningData.OriginalSound = newSound.ToArray();
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Trace.TraceError("An exception was raised while trying to extract original sound for SR learning: " + ex.ToString());
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // The record is added whether or not either sound clip could
                                    // be made.
                                    learningDataBatch.Add(learningData);
                                }
                            }
                        }
                    }
                }

                // All records go to the gatherer in a single call.
                if (learningDataBatch.Count > 0)
                {
                    ServiceLocator.Get<ISRLearningDataGatherer>().SendLearningData(learningDataBatch);
                }
            }
        }

        /// <summary>
        /// Returns the text with each name part replaced by nameReplacementTag; a null or empty
        /// name returns the text unchanged.
        /// </summary>
        private static string StripConfidentialInformationFromText(string textToCheck, string patientFullName)
        {
            string strippedText = textToCheck;

            if (!string.IsNullOrEmpty(patientFullName))
            {
                // Splitting on spaces and commas gives empty entries for ", ", which are filtered
                // out. Dots are then removed, so an initial such as "A." becomes "A" and, at one
                // character, is not replaced.
                string[] nameParts = patientFullName.Split(new char[] { ' ', ',' });

                foreach (string namePart in nameParts.Where(s => !string.IsNullOrEmpty(s)))
                {
                    string candidateValue = namePart.Replace(".", "");
                    if (candidateValue.Length > 1)
                    {
                        // The name part is matched as plain text, inside longer words too.
                        strippedText = Regex.Replace(strippedText, Regex.Escape(candidateValue), nameReplacementTag, RegexOptions.IgnoreCase);
                    }
                }

                // Collapses runs of tags joined by a space, a comma-space or a comma into one tag.
                // The pass runs once less than the number of non-empty name parts, so a two-part
                // name that matches as "tag tag" ends as a single tag.
                for (int i = 0; i < nameParts.Where(s => !string.IsNullOrEmpty(s)).Count() - 1; i++)
                {
                    strippedText = strippedText.Replace(nameReplacementTag + " " + nameReplacementTag, nameReplacementTag);
                    strippedText = strippedText.Replace(nameReplacementTag + ", " + nameReplacementTag, nameReplacementTag);
                    strippedText = strippedText.Replace(nameReplacementTag + "," + nameReplacementTag, nameReplacementTag);
                }
            }

            return strippedText;
        }

        /// <summary>
        /// Mutes, in the clip cut from the original recording, each recognized word of the answer's
        /// session that equals a name part, ignoring case. Positions come from
        /// OriginalRelativeAudioPosition and are rebased by startAudioPos onto the clip.
        /// </summary>
        private static void StripConfidentialInformationFromOriginalSound(List<RecognizedWord> recognizedWords, MemoryStream soundStream, RecognitionAnswer refAnswer, int startAudioPos, WMM.WaveFile.WAVEFORMATEX waveFormat, string patientFullName)
        {
            // As in the text version, a null or empty name leaves the sound as it is.
            if (string.IsNullOrEmpty(patientFullName))
                return;
            // Unlike the text version, parts here are compared whole, without removing dots or
            // skipping empty or one-letter parts.
            string[] nameParts = patientFullName.Split(new char[] { ' ', ',' });

            // Keeps the words of the same session whose original start falls inside the reference
            // answer's original span, from its start up to, but not including, its end.
            var words = recognizedWords.Where(w => 
                                                (w.SessionId == refAnswer.SessionId) && 
                                                (w.OriginalRelativeAudioPosition >= refAnswer.OriginalRelativeAudioPosition.Value) &&
                                                (w.OriginalRelativeAudioPosition < (refAnswer.OriginalRelativeAudioPosition.Value + refAnswer.OriginalAudioDuration.Value))).ToList();

            for (int i = 0; i < words.Count; i++)
            {
                foreach (var item in nameParts)
                {
                    if (string.Compare(item, words[i].OriginalWord, true) == 0 || string.Compare(item, words[i].FinalWord, true) == 0)
                    {
                        int startIndex = AudioHelper.ConvertTimeSpanToPosition(words[i].OriginalRelativeAudioPosition, waveFormat.nAvgBytesPerSec, waveFormat.nBlockAlign);

                        int endIndex;
                        // A name word is muted from its own start up to the start of the next kept
                        // word; for the last kept word, up to the end of the reference answer. The
                        // order of words is taken as the list gives it.
                        if (i == words.Count - 1)
                        {
                            endIndex = AudioHelper.ConvertTimeSpanToPosition(refAnswer.OriginalRelativeAudioPosition.Value + refAnswer.OriginalAudioDuration.Value, waveFormat.nAvgBytesPerSec, waveFormat.nBlockAlign);
                        }
                        else
                        {
                            endIndex = AudioHelper.ConvertTimeSpanToPosition(words[i+1].OriginalRelativeAudioPosition, waveFormat.nAvgBytesPerSec, waveFormat.nBlockAlign);
                        }

                        // When the span is reversed or starts before the clip, this word is left
                        // as it is; either break only ends the scan of name parts, and the loop
                        // goes on with the next word.
                        if (endIndex < startIndex || startIndex < startAudioPos)
                            break;

                        AudioHelper.MuteSoundInStream(soundStream, startIndex - startAudioPos, endIndex - startAudioPos);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Mutes in the clip, whose time zero is answerStartAudioTime, the audio between the timed
        /// non-name words on either side of the first tag in modifiedText. Any exception is traced
        /// and empties the clip.
        /// </summary>
        private static void StripConfidentialInformationFromSound(List<RecognizedWord> recognizedWords, MemoryStream soundStream, string modifiedText, WMM.WaveFile.WAVEFORMATEX waveFormat, TimeSpan answerStartAudioTime, TimeSpan answerEndAudioTime, int answerStartTextPosition, string patientFullName)
        {
            try
            {
                int i = 0;
                while (i < modifiedText.Length)
                {
                    int tagIndex = modifiedText.IndexOf(nameReplacementTag, i);
                    if (tagIndex < 0)
                        break;

                    // A second tag in the same text empties the whole clip instead of muting it in
                    // parts.
                    if (i != 0)
                    {
                        soundStream.Seek(0, SeekOrigin.Begin);
                        soundStream.SetLength(0);
                        return;
                    }

                    i = tagIndex + 1;
                    // The tag's index in modifiedText is turned into a position in the full text
                    // by adding the text start of the span.
                    tagIndex += answerStartTextPosition;
                    int textEndIndex = tagIndex + 1;
                    RecognizedWord startWord;
                    RecognizedWord endWord;
                    // Searches all recognized words, not only this answer's, for the nearest timed
                    // non-name word ending at or before the tag and the nearest one starting at or
                    // after one character past it.
                    FindClosestWords(tagIndex, textEndIndex, recognizedWords, patientFullName, out startWord, out endWord);

                    TimeSpan audioStartIndex = answerStartAudioTime;
                    TimeSpan audioEndIndex = answerEndAudioTime;

                    // The mute starts where the previous word's audio ends; without one, it starts
                    // at the clip's start.
                    if (startWord != null)
                    {
                        audioStartIndex = startWord.AudioPosition.Value + startWord.AudioDuration.Value;
                    }

                    // The mute ends where the next word's audio begins; without one, it ends at
                    // the clip's end.
                    if (endWord != null)
                    {
                        audioEndIndex = endWord.AudioPosition.Value;
                    }

                    // Nothing is muted unless the span is positive. The times are then made
                    // relative to the clip start; for example, with the clip at 2 s and neighbour
                    // words ending at 3.1 s and starting at 3.9 s, 1.1 s to 1.9 s of the clip is
                    // muted.
                    if (audioEndIndex > audioStartIndex)
                    {
                        audioStartIndex -= answerStartAudioTime;
                        audioEndIndex -= answerStartAudioTime;
                        int streamIndexStart = AudioHelper.ConvertTimeSpanToPosition(audioStartIndex, waveFormat.nAvgBytesPerSec, waveFormat.nBlockAlign);
                        int streamIndexEnd = AudioHelper.ConvertTimeSpanToPosition(audioEndIndex, waveFormat.nAvgBytesPerSec, waveFormat.nBlockAlign);
                        // Clamps the byte range to the clip so that a neighbour word lying outside
                        // the clip cannot reach past it.
                        AudioHelper.MuteSoundInStream(soundStream, Math.Max(streamIndexStart, 0), (int)Math.Min(streamIndexEnd, soundStream.Length));
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("An exception occurred while removing confidential information from the sound stream: " + ex.ToString());
                // Emptying the clip on failure keeps unmasked audio out of the record.
                soundStream.Seek(0, SeekOrigin.Begin);
                soundStream.SetLength(0);
            }
        }

        /// <summary>
        /// Finds the closest timed word ending at or before startIndex and the closest one starting
        /// at or after endIndex, skipping words whose original or final text matches a name part,
        /// ignoring case.
        /// </summary>
        private static void FindClosestWords(int startIndex, int endIndex, List<RecognizedWord> allWords, string patientFullName, out RecognizedWord startWord, out RecognizedWord endWord)
        {
            int minBeginDistance = int.MaxValue;
            int minEndDistance = int.MaxValue;
            startWord = null;
            endWord = null;
            string[] nameParts = patientFullName.Split(new char[] { ' ', ',' });
            // Only words that have both an audio position and a duration are considered, since the
            // caller reads both.
            foreach (var wordMatch in allWords.Where(wm => wm.AudioPosition != null && wm.AudioDuration != null && !nameParts.Any(n => string.Compare(n, wm.OriginalWord, true) == 0 || string.Compare(n, wm.FinalWord, true) == 0)))
            {
                // For example, with startIndex 40, words ending at 35 and 38 give distances 5 and
                // 2, so the word ending at 38 is chosen. A word ending after 40 gives a negative
                // distance and is ignored.
                int distance = startIndex - (wordMatch.TextPosition + wordMatch.TextLength);
                if (distance >= 0 && distance < minBeginDistance)
                {
                    minBeginDistance = distance;
                    startWord = wordMatch;
                }
                distance = wordMatch.TextPosition - endIndex;
                if (distance >= 0 && distance < minEndDistance)
                {
                    minEndDistance = distance;
                    endWord = wordMatch;
                }
            }
        }

    }
}
