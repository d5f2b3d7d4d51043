/*
 * Converts speech-recognition data between DataTable rows and the RecognitionContents object
 * model, in both directions. GetRecognitionContents loads batches, answers and words from three
 * tables, in that order, and attaches each word to the answer that GetAnswerForWord returns for
 * it. It then folds answers sharing a sequence number and session, and words sharing a split group
 * key, into single objects that span their parts. The writing side flattens a RecognitionContents
 * back into batch, answer and word tables and builds the parameter array for a usage-metrics
 * record. Answers must exist before words are read, because each word takes its session and
 * original audio offset from its answer.
 */
namespace Fennorio.CommonComponents.CommonDomain.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Linq;

    using Fennorio.CommonComponents.CommonDomain.BusinessObjects;
    using Fennorio.CommonComponents.CommonDomain.SREntities;

    /// <summary>
    /// Holds no state: every method works only on the tables and the RecognitionContents passed to
    /// it.
    /// </summary>
    public static class SRHelper
    {
        #region Recognition Content

        /// <summary>
        /// Builds one RecognizedWord per row. Word times come from this table as seconds, while
        /// answers and batches use ticks. A row with a null SplitGroupKey gets a fresh random key,
        /// so that word is alone in its group and MergeSplitWords never combines it with another.
        /// </summary>
        private static void GetRecognitionWords(DataTable CSCVRJobDataTable, RecognitionContents recognitionContents)
        {
            foreach (DataRow wordRow in CSCVRJobDataTable.Rows)
            {
                RecognizedWord word = new RecognizedWord
                {
                    Key = new Guid(Convert.ToString(wordRow["WordID"])),
                    FinalWord = wordRow["Word"].ToString(),
                    OriginalWord = wordRow["OriginalWord"].ToString(),
                    Confidence = (float)Convert.ToDouble(wordRow["Confidence"]),
                    AudioDuration = TimeSpan.FromSeconds(Convert.ToDouble(wordRow["Duration"])),
                    AudioPosition = TimeSpan.FromSeconds(Convert.ToDouble(wordRow["AudioPosition"])),
                    TextPosition = Convert.ToInt32(wordRow["TextPosition"]),
                    SplitGroupKey = wordRow["SplitGroupKey"] == DBNull.Value ? Guid.NewGuid() : new Guid(Convert.ToString(wordRow["SplitGroupKey"])),
                    TextLength = Convert.ToInt32(wordRow["TextLength"])
                };

                // A missing answer key is replaced by a new random Guid before the lookup, so
                // GetAnswerForWord always receives a non-empty key.
                RecognitionAnswer answer = recognitionContents.GetAnswerForWord(
                    word,
                    wordRow["fkCSCVRAnswer"] == DBNull.Value ? Guid.NewGuid() : new Guid(Convert.ToString(wordRow["fkCSCVRAnswer"])));

                if (answer != null)
                {
                    // The table holds neither the word's session nor its position in the original
                    // audio: both are restored from the answer it belongs to.
                    word.SessionId = answer.SessionId;
                    // Keeps the word's offset inside its answer. Example: answer
                    // OriginalRelativeAudioPosition 10 s, answer AudioPosition 2 s, word
                    // AudioPosition 3.5 s gives 10 + (3.5 - 2) = 11.5 s. Both answer times must
                    // have values; answers built by GetAnswers always do.
                    word.OriginalRelativeAudioPosition = answer.OriginalRelativeAudioPosition.Value + (word.AudioPosition.Value - answer.AudioPosition.Value);
                    answer.PrimaryResult.Words.Add(word);
                }

                // Every word reaches the flat list, including words whose answer was not found and
                // so belong to no answer's result.
                recognitionContents.AllRecognizedWords.Add(word);
            }
        }

        /// <summary>
        /// Answers with the same SequenceNumber and SessionId are parts of one answer. Each such
        /// group becomes one clone of its first member, spanning all parts in audio and text and
        /// holding all their words.
        /// </summary>
        private static void MergeSplitAnswers(RecognitionContents recognitionContents)
        {
            // Merged answers are collected here and swapped in only after every group has been
            // examined.
            List<RecognitionAnswer> answersToAdd = new List<RecognitionAnswer>();

            foreach (var answers in recognitionContents.AllRecognitionAnswers.GroupBy(a => new { a.SequenceNumber, a.SessionId }))
            {
                if (answers.Count() > 1)
                {
                    var clone = answers.FirstOrDefault().Clone();
                    // A new, empty result, so the merged answer's word list is filled only by the
                    // loop below.
                    clone.PrimaryResult = new RecognitionResult(5d);
                    // Example: parts at 2 s lasting 1 s and at 3.5 s lasting 0.5 s give position 2
                    // s and duration 4 - 2 = 2 s. At least one part must have a position (and one
                    // a position and duration), otherwise Min or Max throws on an empty sequence.
                    var minAP = answers.Where(a => a.AudioPosition.HasValue).Min(a => a.AudioPosition.Value);
                    var maxAP = answers.Where(a => a.AudioPosition.HasValue && a.AudioDuration.HasValue).Max(a => a.AudioPosition.Value + a.AudioDuration.Value);
                    clone.AudioPosition = minAP;
                    clone.AudioDuration = maxAP - minAP;

                    var minIndex = answers.Min(a => a.TextPosition);
                    // Example: parts at text 10 length 5 and at 15 length 7 give TextPosition 10
                    // and TextLength 22 - 10 = 12.
                    var maxIndex = answers.Max(a => a.TextPosition + a.TextLength);
                    clone.TextPosition = minIndex;
                    clone.TextLength = maxIndex - minIndex;
                    answersToAdd.Add(clone);

                    // Words are appended part by part, in the order the parts appear in
                    // AllRecognitionAnswers.
                    foreach (var answer in answers.ToList())
                    {
                        foreach (var word in answer.PrimaryResult.Words)
                        {
                            clone.PrimaryResult.Words.Add(word);
                        }
                    }
                }
            }

            foreach (var answer in answersToAdd)
            {
                // Removing by key drops every part of the group, and the merged answer is then
                // added at the end of the list, leaving one answer per key.
                recognitionContents.AllRecognitionAnswers.RemoveAll(x => x.SequenceNumber == answer.SequenceNumber && 
                                                                            x.SessionId == answer.SessionId);
                recognitionContents.AllRecognitionAnswers.Add(answer);
            }
        }

        /// <summary>
        /// Runs after MergeSplitAnswers, so the words of all parts of one answer already sit in a
        /// single result. Within each answer, words sharing a SplitGroupKey are replaced by one
        /// clone of the first word that spans the whole group in text and audio.
        /// </summary>
        private static void MergeSplitWords(RecognitionContents recognitionContents)
        {
            foreach (RecognitionAnswer answer in recognitionContents.AllRecognitionAnswers)
            {
                List<RecognizedWord> wordsToAdd = new List<RecognizedWord>();

                // Grouping happens only inside one answer, so pieces with the same key in
                // different answers are not combined here.
                foreach (var words in answer.PrimaryResult.Words.GroupBy(a => new { a.SplitGroupKey }))
                {
                    // Never null, since a group always has at least one word; single-word groups
                    // are left untouched.
                    RecognizedWord word = words.FirstOrDefault();

                    if (words.Count() > 1)
                    {
                        var guid = word.SplitGroupKey;
                        var minIndex = words.Min(a => a.TextPosition);
                        // Example: pieces at text 20 length 4 and at 24 length 5 give TextPosition
                        // 20 and TextLength 29 - 20 = 9. The audio span follows the same rule as
                        // for answers, with the same need for at least one timed piece.
                        var maxIndex = words.Max(a => a.TextPosition + a.TextLength);
                        var minAP = words.Where(a => a.AudioPosition.HasValue).Min(a => a.AudioPosition.Value);
                        var maxAP = words.Where(a => a.AudioPosition.HasValue && a.AudioDuration.HasValue).Max(a => a.AudioPosition.Value + a.AudioDuration.Value);

                        var clone = words.FirstOrDefault().Clone();
                        clone.TextPosition = minIndex;
                        clone.TextLength = maxIndex - minIndex;
                        // The merged word keeps the group's key, which is what the removals below
                        // match on.
                        clone.SplitGroupKey = guid;
                        clone.AudioPosition = minAP;
                        clone.AudioDuration = maxAP - minAP;
                        wordsToAdd.Add(clone);
                    }
                }

                if (wordsToAdd.Count > 0)
                {
                    foreach (var word in wordsToAdd)
                    {
                        // Removal must come before adding: with the order reversed, the merged
                        // word, carrying the same key, would be deleted too. The removal from
                        // AllRecognizedWords matches the key across all answers, not just this
                        // one.
                        answer.PrimaryResult.Words.RemoveAll(x => x.SplitGroupKey == word.SplitGroupKey);
                        recognitionContents.AllRecognizedWords.RemoveAll(x => x.SplitGroupKey == word.SplitGroupKey);
                        recognitionContents.AllRecognizedWords.Add(word);
                        answer.PrimaryResult.Words.Add(word);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one RecognitionAnswer per row, with an empty result that GetRecognitionWords
        /// fills later. All times are read as ticks, and every loaded answer is flagged HasChanges.
        /// Convert.ToInt16 throws OverflowException for a sequence number outside the Int16 range.
        /// </summary>
        private static void GetAnswers(DataTable CSCVRJobAnswer, RecognitionContents recognitionContents)
        {
            foreach (DataRow answerRow in CSCVRJobAnswer.Rows)
            {
                RecognitionAnswer answer = new RecognitionAnswer
                {
                    Key = new Guid(answerRow["pkCSCVRAnswer"].ToString()),
                    SessionId = new Guid(answerRow["SessionId"].ToString()),
                    OriginalText = answerRow["OriginalText"].ToString(),
                    Lexicon = answerRow["Lexicon"].ToString(),
                    PrimaryResult = new RecognitionResult(5d),
                    SequenceNumber = Convert.ToInt16(answerRow["SequenceNumber"]),
                    AudioPosition = TimeSpan.FromTicks(Convert.ToInt64(answerRow["AudioPositionTicks"])),
                    AudioDuration = TimeSpan.FromTicks(Convert.ToInt64(answerRow["AudioDurationTicks"])),
                    OriginalAudioDuration = TimeSpan.FromTicks(Convert.ToInt64(answerRow["OriginalAudioDurationTicks"])),
                    OriginalRelativeAudioPosition = TimeSpan.FromTicks(Convert.ToInt64(answerRow["OriginalAudioRelativePositionTicks"])),
                    HasChanges = true,
                    TextPosition = Convert.ToInt32(answerRow["TextPosition"]),
                    TextLength = Convert.ToInt32(answerRow["TextLength"])
                };

                recognitionContents.AllRecognitionAnswers.Add(answer);
            }
        }

        /// <summary>
        /// Order matters: answers must be loaded before words so GetRecognitionWords can find them,
        /// and answers are merged before words so that pieces of a word split across answer parts
        /// end up in one answer's result.
        /// </summary>
        public static RecognitionContents GetRecognitionContents(DataTable CSCVRJobBatch, DataTable CSCVRJobAnswer, DataTable CSCVRJobDataTable)
        {
            RecognitionContents recognitionContents = new RecognitionContents("<###>");

            GetBatches(CSCVRJobBatch, recognitionContents);
            GetAnswers(CSCVRJobAnswer, recognitionContents);
            GetRecognitionWords(CSCVRJobDataTable, recognitionContents);
            MergeSplitAnswers(recognitionContents);
            MergeSplitWords(recognitionContents);

            return recognitionContents;
        }

        /// <summary>
        /// Builds one RecognitionBatch per row. OriginalAudio is read with "as", so a null column
        /// gives a null array instead of an exception.
        /// </summary>
        private static void GetBatches(DataTable CSCVRJobBatch, RecognitionContents recognitionContents)
        {
            foreach (DataRow batchRow in CSCVRJobBatch.Rows)
            {
                RecognitionBatch batch = new RecognitionBatch
                {
                    Key = new Guid(batchRow["pkCSCVRBatch"].ToString()),
                    SessionId = new Guid(batchRow["SessionId"].ToString()),
                    Lexicon = batchRow["Lexicon"].ToString(),

                    AudioOffsetForNextResults = TimeSpan.FromTicks(Convert.ToInt64(batchRow["AudioOffsetForNextResultsTicks"])),
                    AudioPosition = TimeSpan.FromTicks(Convert.ToInt64(batchRow["AudioPositionTicks"])),
                    OriginalAudio = batchRow["OriginalAudio"] as byte[]
                };

                recognitionContents.AllRecognitionBatches.Add(batch);
            }
        }

        #endregion

        #region DataTable Updating

        /// <summary>
        /// Returns sixteen parameters whose positions are fixed by the array below; the index
        /// assignments must stay in step with it. Any exception while filling values is traced and
        /// swallowed, and the array is still returned with the parameters not yet reached left
        /// without values.
        /// </summary>
        public static SqlParameter[] GetCSCSRUsageMetricsSQLParams(
            int fkAuthor, 
            JobBag job,
            string lexicon,
            int nbTotalWords,
            int nbReplacedWords,
            int nbRemovedWords,
            int nbAddedWords,
            double characterErrorRate,
            int totalCharacters, 
            long dictationTime,
            DateTime? dateTimeLastCalibration,
            bool fromCSCDict = false)
        {
            SqlParameter[] sqlParams = new[] 
            {
                new SqlParameter("fkAuthor", SqlDbType.Int),
                new SqlParameter("fkJobs", SqlDbType.Int),
                new SqlParameter("fkReport", SqlDbType.Int),
                new SqlParameter("fkDepartment", SqlDbType.Int),
                new SqlParameter("fkFacility", SqlDbType.Int),
                new SqlParameter("cLexicon", SqlDbType.VarChar, 1000), 
                new SqlParameter("nTotalWords", SqlDbType.Int),
                new SqlParameter("nReplacedWords", SqlDbType.Int),
                new SqlParameter("nRemovedWords", SqlDbType.Int),
                new SqlParameter("nAddedWords", SqlDbType.Int),
                new SqlParameter("nCharacterErrorRate", SqlDbType.Float),
                new SqlParameter("nTotalCharacters", SqlDbType.Int),
                new SqlParameter("nDictationTime", SqlDbType.BigInt), 
                new SqlParameter("dtDateTimeCreated", SqlDbType.DateTime), 
                new SqlParameter("dtLastCalibration", SqlDbType.DateTime),
                new SqlParameter("bFromCSCDict", SqlDbType.Bit)
            };

            try
            {
                sqlParams[0].Value = fkAuthor; // int
                if (job != null)
                {
                    // Example: Key "123" becomes 123, and an empty key becomes DBNull. A
                    // non-numeric key makes int.Parse throw, which leaves this and every later
                    // parameter unset.
                    sqlParams[1].Value = string.IsNullOrEmpty(job.Key) ? DBNull.Value : (object)int.Parse(job.Key); // int
                    sqlParams[2].Value = string.IsNullOrEmpty(job.ReportKey) ? DBNull.Value : (object)int.Parse(job.ReportKey); // int
                    sqlParams[3].Value = job.DepartmentKey; // int
                    sqlParams[4].Value = job.FacilityKey; // int
                }
                else
                {
                    sqlParams[1].Value = DBNull.Value;
                    sqlParams[2].Value = DBNull.Value;
                    sqlParams[3].Value = DBNull.Value;
                    sqlParams[4].Value = DBNull.Value;
                }

                sqlParams[5].Value = lexicon;
                sqlParams[6].Value = nbTotalWords; // int
                sqlParams[7].Value = nbReplacedWords;
                sqlParams[8].Value = nbRemovedWords;
                sqlParams[9].Value = nbAddedWords;
                sqlParams[10].Value = characterErrorRate;
                sqlParams[11].Value = totalCharacters;
                sqlParams[12].Value = dictationTime; // long
                // The creation stamp is the local time of this machine when the parameters are
                // built.
                sqlParams[13].Value = DateTime.Now;
                sqlParams[14].Value = dateTimeLastCalibration.HasValue ? dateTimeLastCalibration.Value : (object)DBNull.Value;
                sqlParams[15].Value = fromCSCDict;
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
            }

            return sqlParams;
        }

        /// <summary>
        /// Flattens every recognized word into one row, sorted by AudioPosition; words with no
        /// position sort first. Returns null when the contents hold no word list. Times are written
        /// as seconds, the unit GetRecognitionWords reads back.
        /// </summary>
        public static DataTable CreateCSCVRJobDataTable(int cscDictJob, RecognitionContents recognitionContents)
        {
            if (recognitionContents.AllRecognizedWords == null)
            {
                return null;
            }

            List<RecognizedWord> words = recognitionContents.AllRecognizedWords.OrderBy(w => w.AudioPosition).ToList();

            DataTable dataTable = new DataTable("CSCVRJobData");
            dataTable.Columns.Add("fkJob", typeof(int));
            dataTable.Columns.Add("WordID", typeof(Guid));
            dataTable.Columns.Add("fkCSCVRAnswer", typeof(Guid));
            dataTable.Columns.Add("Word", typeof(string));
            dataTable.Columns.Add("OriginalWord", typeof(string));
            dataTable.Columns.Add("AudioPosition", typeof(float));
            dataTable.Columns.Add("Duration", typeof(float));
            dataTable.Columns.Add("Confidence", typeof(float));
            dataTable.Columns.Add("TextPosition", typeof(int));
            dataTable.Columns.Add("TextLength", typeof(int));
            dataTable.Columns.Add("Lexicon", typeof(string));
            dataTable.Columns.Add("TextPositionTranOffset", typeof(int));
            dataTable.Columns.Add("SplitGroupKey", typeof(Guid)); 

            foreach (RecognizedWord word in words)
            {
                DataRow dataRow = dataTable.NewRow();
                
                // Rows carry no answer key here, so a new random Guid is passed as the fallback
                // key.
                RecognitionAnswer answer = recognitionContents.GetAnswerForWord(word, Guid.NewGuid());

                dataRow[0] = cscDictJob;
                dataRow[1] = word.Key;
                // A word with no answer is written with Guid.Empty as its answer key and an empty
                // lexicon.
                dataRow[2] = answer != null ? answer.Key : Guid.Empty;
                dataRow[3] = word.FinalWord;
                dataRow[4] = word.OriginalWord;
                dataRow[5] = word.AudioPosition.HasValue ? word.AudioPosition.Value.TotalSeconds : 0.0d;
                dataRow[6] = word.AudioDuration.HasValue ? word.AudioDuration.Value.TotalSeconds : 0.0d;
                dataRow[7] = word.Confidence;
                dataRow[8] = word.TextPosition;
                dataRow[9] = word.TextLength;
                dataRow[10] = answer != null ? answer.Lexicon : string.Empty;
                // Written to TextPositionTranOffset, a column that GetRecognitionWords does not
                // read.
                dataRow[11] = word.TextPositionOffset;
                dataRow[12] = word.SplitGroupKey;

                dataTable.Rows.Add(dataRow);
            }

            return dataTable;
        }

        /// <summary>
        /// Writes one row per batch, ordered by OriginalTextPosition, and returns null under the
        /// same condition as the word table.
        /// </summary>
        public static DataTable CreateCSCVRBatchTable(int cscDictJob, RecognitionContents recognitionContents)
        {
            if (recognitionContents.AllRecognizedWords == null)
            {
                return null;
            }

            List<RecognitionBatch> batches = recognitionContents.AllRecognitionBatches.OrderBy(w => w.OriginalTextPosition).ToList();

            DataTable dataTable = new DataTable("CSCVRBatch");
            dataTable.Columns.Add("fkJobs", typeof(int));
            dataTable.Columns.Add("pkCSCVRBatch", typeof(Guid));
            dataTable.Columns.Add("AudioPositionTicks", typeof(long));
            dataTable.Columns.Add("NextAnswerTextPosition", typeof(int));
            dataTable.Columns.Add("OriginalTextPosition", typeof(int));
            dataTable.Columns.Add("SessionId", typeof(Guid));
            dataTable.Columns.Add("AudioOffsetForNextResultsTicks", typeof(long));
            dataTable.Columns.Add("CreationUtcTime", typeof(DateTime));
            dataTable.Columns.Add("LastAnswerSequenceNumber", typeof(int));
            dataTable.Columns.Add("Culture", typeof(string));
            dataTable.Columns.Add("Lexicon", typeof(string));
            dataTable.Columns.Add("ExecutionMode", typeof(int));
            dataTable.Columns.Add("OriginalAudio", typeof(byte[]));

            foreach (RecognitionBatch batch in batches)
            {
                DataRow dataRow = dataTable.NewRow();
                
                dataRow[0] = cscDictJob;
                dataRow[1] = batch.Key;
                // Times are stored as ticks, matching what GetBatches reads. The other extra
                // columns, such as NextAnswerTextPosition, Culture and ExecutionMode, are written
                // but not read by GetBatches.
                dataRow[2] = batch.AudioPosition.Ticks;
                dataRow[3] = batch.NextAnswerTextPosition;
                dataRow[4] = batch.OriginalTextPosition;
                dataRow[5] = batch.SessionId;
                dataRow[6] = batch.AudioOffsetForNextResults.Ticks;
                dataRow[7] = batch.CreationUtcTime;
                dataRow[8] = batch.LastAnswerSequenceNumber;
                dataRow[9] = batch.Culture;
                dataRow[10] = batch.Lexicon;
                // The enum is stored as its integer value.
                dataRow[11] = (int)batch.ExecutionMode;
                dataRow[12] = batch.OriginalAudio;
 
                dataTable.Rows.Add(dataRow);
            }

            return dataTable;
        }

        /// <summary>
        /// Writes one row per answer, ordered by AudioPosition, and returns null under the same
        /// condition as the word table.
        /// </summary>
        public static DataTable CreateCSCVRAnswerTable(int cscDictJob, RecognitionContents recognitionContents)
        {
            if (recognitionContents.AllRecognizedWords == null)
            {
                return null;
            }

            List<RecognitionAnswer> answers = recognitionContents.AllRecognitionAnswers.OrderBy(w => w.AudioPosition).ToList();

            DataTable dataTable = new DataTable("CSCVRAnswer");
            dataTable.Columns.Add("fkJobs", typeof(int));
            dataTable.Columns.Add("pkCSCVRAnswer", typeof(Guid));
            dataTable.Columns.Add("CreationUtcTime", typeof(DateTime));
            dataTable.Columns.Add("SequenceNumber", typeof(int));
            dataTable.Columns.Add("OriginalText", typeof(string));
            dataTable.Columns.Add("Lexicon", typeof(string));
            dataTable.Columns.Add("OriginalAudioRelativePositionTicks", typeof(long));
            dataTable.Columns.Add("OriginalAudioDurationTicks", typeof(long));
            dataTable.Columns.Add("AudioPositionTicks", typeof(long));
            dataTable.Columns.Add("AudioDurationTicks", typeof(long));
            dataTable.Columns.Add("SessionId", typeof(Guid));
            dataTable.Columns.Add("TextPosition", typeof(int));
            dataTable.Columns.Add("TextLength", typeof(int));

            foreach (RecognitionAnswer answer in answers)
            {
                // Answers without OriginalText produce no row.
                if (answer.OriginalText != null)
                {
                    DataRow dataRow = dataTable.NewRow();

                    recognitionContents.GetBatchForAnswer(answer);

                    dataRow[0] = cscDictJob;
                    dataRow[1] = answer.Key;
                    dataRow[2] = answer.CreationUtcTime;
                    dataRow[3] = answer.SequenceNumber;
                    dataRow[4] = answer.OriginalText;
                    dataRow[5] = answer.Lexicon;
                    // A missing time is written as 0 ticks, so reading the row back gives
                    // TimeSpan.Zero rather than no value.
                    dataRow[6] = answer.OriginalRelativeAudioPosition.HasValue ? answer.OriginalRelativeAudioPosition.Value.Ticks : 0; 
                    dataRow[7] = answer.OriginalAudioDuration.HasValue ? answer.OriginalAudioDuration.Value.Ticks : 0; 
                    dataRow[8] = answer.AudioPosition.HasValue ? answer.AudioPosition.Value.Ticks : 0;
                    dataRow[9] = answer.AudioDuration.HasValue ? answer.AudioDuration.Value.Ticks : 0;
                    dataRow[10] = answer.SessionId;
                    dataRow[11] = answer.TextPosition;
                    dataRow[12] = answer.TextLength;

                    dataTable.Rows.Add(dataRow);
                }
            }

            return dataTable;
        }

        #endregion
    }
}
