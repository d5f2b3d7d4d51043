/*
 * Exercises the audio and speech-recognition helpers with WAV data held in memory or in temporary
 * files. It covers byte-offset arithmetic and muting, building and parsing RIFF chunks, merging
 * files, a custom header chunk, and the serialization of dictation header fields. Recognition
 * contents built by helper methods are turned into data tables and rebuilt from them, and the
 * rebuild merges answers with the same session and sequence number and words with the same split
 * group. Accuracy metrics and usage-metric SQL parameters are checked against values worked out by
 * hand. The learning-data tests register a mocked gatherer in the ServiceLocator, send a
 * dictation, and inspect what it captured: the patient name should be replaced by a tag and its
 * audio span zeroed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using Fennorio.CommonComponents.CommonDomain;
using Fennorio.CommonComponents.CommonDomain.BusinessObjects;
using Fennorio.CommonComponents.CommonDomain.Helpers;
using Fennorio.CommonComponents.CommonDomain.SREntities;
using Fennorio.CommonComponents.CommonDomain.WindowsMultimediaServices;
using Moq;
using Xunit;

namespace Fennorio.CommonComponents.Tests
{
    /// <summary>Part 003's audio and speech-recognition jobs (D2, D8 to D10, D16 to D19).</summary>
    public class AudioSpeechTests
    {
        /// <summary>
        /// 8000 Hz, 16-bit mono, so nBlockAlign is 2 (asserted in D8) and the audio runs at 16000
        /// bytes per second, the rate AssertMutedBetween relies on.
        /// </summary>
        private static readonly WaveFile.WAVEFORMATEX Pcm8k = new WaveFile.WAVEFORMATEX(8000, 16, 1);

        /// <summary>
        /// Wraps raw sample bytes in a complete WAV image. The assertion makes a failed Generate
        /// fail the calling test instead of handing back a partial stream.
        /// </summary>
        private static byte[] Wav(WaveFile.WAVEFORMATEX format, byte[] data)
        {
            MemoryStream wav = new MemoryStream();
            Assert.True(WaveFile.Generate(wav, new MemoryStream(data), format, null));
            return wav.ToArray();
        }

        /// <summary>
        /// Builds a unique path in the temp folder. Without contents no file is created, so the
        /// path doubles as a missing file for the IOException and merge-failure cases.
        /// </summary>
        private static string TempFile(byte[] contents = null)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".wav");
            if (contents != null) File.WriteAllBytes(file, contents);
            return file;
        }

        [Fact]
        public void D2_ByteOffsetsAndMuting()
        {
            // Rounds down to a whole block: 1003 with 4-byte blocks gives 250 blocks, which is
            // 1000.
            Assert.Equal(1000, AudioHelper.AlignToBlock(1003, 4));
            // Position is seconds times bytes per second, kept on a block boundary: 1.5 × 176400 =
            // 264600, 3.2 × 32000 = 102400, and 0.05 × 32000 = 1600, each already a multiple of
            // its block size.
            Assert.Equal(264600, AudioHelper.ConvertTimeSpanToPosition(TimeSpan.FromSeconds(1.5), 176400, 4));
            Assert.Equal(102400, AudioHelper.ConvertTimeSpanToPosition(TimeSpan.FromSeconds(3.2), 32000, 2));
            Assert.Equal(1600, AudioHelper.ConvertTimeSpanToPosition(TimeSpan.FromMilliseconds(50), 32000, 2));

            MemoryStream audio = new MemoryStream(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
            audio.Position = 5;
            // The start index is included and the end is not, so bytes 2 to 5 are zeroed. The
            // stream's earlier position of 5 does not limit or shift the range.
            AudioHelper.MuteSoundInStream(audio, 2, 6);
            Assert.Equal(new byte[] { 1, 2, 0, 0, 0, 0, 7, 8 }, audio.ToArray());
            // The call leaves the stream rewound to 0 rather than restoring the caller's position.
            Assert.Equal(0, audio.Position);
            // A start past the end is rejected, not treated as an empty range.
            Assert.Throws<ArgumentOutOfRangeException>(() => AudioHelper.MuteSoundInStream(audio, 6, 2));
        }

        [Fact]
        public void D8_WaveFilesBuiltAndReadInManagedCode()
        {
            // 1046 bytes is the 12-byte RIFF/WAVE header, plus the fmt chunk (8 + 18), plus the
            // data chunk header (8), plus 1000 samples.
            MemoryStream wav = new MemoryStream(Wav(Pcm8k, new byte[1000]));
            Assert.Equal(1046, wav.Length);
            BinaryReader reader = new BinaryReader(wav);
            wav.Position = 4;
            // The RIFF size excludes its own 8-byte id and size field: 1046 − 8 = 1038.
            Assert.Equal(1038, reader.ReadInt32());
            wav.Position = 16;
            // The fmt chunk is written at 18 bytes, which includes the cbSize field even though
            // cbSize is 0.
            Assert.Equal(18, reader.ReadInt32());

            WaveFile.WAVEFORMATEX format = WaveFile.ExtractWaveFormat(wav);
            Assert.Equal(new[] { 8000, 2, 0 }, new[] { format.nSamplesPerSec, format.nBlockAlign, format.cbSize });
            // LocateChunk returns the chunk's declared size and, as Samples relies on, leaves the
            // stream at the chunk's first data byte. It returns -1 when the stream has no RIFF
            // structure.
            Assert.Equal(1000, WaveFile.LocateChunk(wav, "data"));
            // Rewrites the declared data size, so a later search reports the new length.
            WaveFile.SetWaveStreamLength(wav, 500);
            Assert.Equal(500, WaveFile.LocateChunk(wav, "data"));
            Assert.Equal(-1, WaveFile.LocateChunk(new MemoryStream(Encoding.ASCII.GetBytes("not a wave file")), "data"));

            WaveFile.WAVEFORMATEX adpcm = new WaveFile.WAVEFORMATEX(22050, 4, 1, 256);
            // 11177 equals 22050 × 256 / 505 rounded down, where 505 is the value the extra format
            // bytes carry in D9.
            Assert.Equal(11177, adpcm.nAvgBytesPerSec);
            MemoryStream adpcmWav = new MemoryStream(Wav(adpcm, new byte[512]));
            // The block-based format gains a 4-byte fact chunk and 2 extra format bytes, so cbSize
            // is 2.
            Assert.Equal(4, WaveFile.LocateChunk(adpcmWav, "fact"));
            Assert.Equal(2, WaveFile.ExtractWaveFormat(adpcmWav).cbSize);
        }

        [Fact]
        public void StandardSixteenByteFormatChunkReadsWithNoExtraBytes()
        {
            // The plain PCM layout most tools write: a 16-byte fmt chunk with no cbSize.
            MemoryStream wav = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(wav);
            writer.Write(Encoding.ASCII.GetBytes("RIFF"));
            writer.Write(36 + 4);
            writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            writer.Write(16);
            // Only the first 16 bytes of the structure are written, leaving out cbSize. The RIFF
            // size of 40 covers "WAVE" (4), the fmt chunk (8 + 16) and the data chunk (8 + 4).
            writer.Write(Pcm8k.ToByteArray(), 0, 16);
            writer.Write(Encoding.ASCII.GetBytes("data"));
            writer.Write(4);
            writer.Write(-1);

            // Each pass starts wherever the previous read left the stream, so every read must find
            // the format again on its own and give the same result, with cbSize 0 when the chunk
            // has none.
            for (int i = 0; i < 100; i++)
            {
                WaveFile.WAVEFORMATEX format = WaveFile.ExtractWaveFormat(wav);
                Assert.Equal(8000, format.nSamplesPerSec);
                Assert.Equal(0, format.cbSize);
            }
        }

        [Fact]
        public void D9_WaveFilesThroughTheMultimediaCalls()
        {
            string first = TempFile(Wav(Pcm8k, new byte[] { 1, 2, 3, 4 }));
            string second = TempFile(Wav(Pcm8k, new byte[] { 5, 6 }));
            // The block-based file supplies extra format bytes for ExtractFormatExtraInformation.
            string adpcm = TempFile(Wav(new WaveFile.WAVEFORMATEX(22050, 4, 1, 256), new byte[256]));
            string withHeader = TempFile();
            // Appends a 4-byte LIST chunk after the data chunk, to check that merging keeps only
            // audio.
            string tagged = TempFile(Wav(Pcm8k, new byte[] { 5, 6 }).Concat(Encoding.ASCII.GetBytes("LIST\x04\0\0\0abcd")).ToArray());
            try
            {
                WaveFile.WAVEFORMATEX format = WaveFile.ExtractWaveFormat(first);
                Assert.Equal(new[] { 8000, 16, 0 }, new[] { format.nSamplesPerSec, (int)format.wBitsPerSample, format.cbSize });
                // The extra format bytes hold the little-endian 16-bit value 505.
                Assert.Equal(BitConverter.GetBytes((short)505), WaveFile.ExtractFormatExtraInformation(adpcm, WaveFile.ExtractWaveFormat(adpcm)));
                // A path with no file behind it surfaces as an IOException, not as a default
                // format.
                Assert.Throws<IOException>(() => WaveFile.ExtractWaveFormat(TempFile()));

                MemoryStream merged = new MemoryStream();
                Assert.True(WaveFile.MergeWaveFiles(merged, new[] { first, second }));
                // Data chunks are joined in the order of the file list: 4 + 2 = 6 bytes, read back
                // as 1 to 6.
                Assert.Equal(6, WaveFile.LocateChunk(merged, "data"));
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, new BinaryReader(merged).ReadBytes(6));
                // A missing input makes the merge report false instead of throwing.
                Assert.False(WaveFile.MergeWaveFiles(new MemoryStream(), new[] { TempFile() }));
                merged = new MemoryStream();
                Assert.True(WaveFile.MergeWaveFiles(merged, new[] { first, tagged }));
                Assert.Equal(6, WaveFile.LocateChunk(merged, "data"));
                // The data chunk ends the merged stream, so the trailing LIST chunk from the
                // tagged file is not copied.
                Assert.Equal(merged.Position + 6, merged.Length);

                CSCWaveHeader1_5 header = new CSCWaveHeader1_5();
                header[KnownHeaderFields.AuthorName] = "Dr Lee";
                byte[] headerBytes = header.Serialize();
                // Writes the serialized header as its own chunk ahead of the format, followed by
                // the three sample bytes.
                Assert.True(WaveFile.GenerateWithFennorioHeader(withHeader, headerBytes, new MemoryStream(new byte[] { 9, 8, 7 }), 8000, 16, 1));

                using (FileStream written = File.OpenRead(withHeader))
                {
                    BinaryReader reader = new BinaryReader(written);
                    Assert.Equal("RIFF", Encoding.ASCII.GetString(reader.ReadBytes(4)));
                    Assert.Equal(written.Length - 8, reader.ReadInt32());
                    // The custom chunk id comes directly after "WAVE", before the fmt chunk.
                    Assert.Equal("WAVECSC ", Encoding.ASCII.GetString(reader.ReadBytes(8)));
                    Assert.Equal(headerBytes, reader.ReadBytes(reader.ReadInt32()));
                    // LocateChunk skips past the custom and fmt chunks and reports the declared
                    // data size of 3.
                    Assert.Equal(3, WaveFile.LocateChunk(written, "data"));
                    // RIFF chunks are padded to an even length, so a zero byte follows the three
                    // odd-length samples.
                    Assert.Equal(new byte[] { 9, 8, 7, 0 }, reader.ReadBytes(4));
                }
                // The format can still be read from a file whose first chunk is the custom header.
                Assert.Equal(8000, WaveFile.ExtractWaveFormat(withHeader).nSamplesPerSec);
            }
            finally
            {
                foreach (string file in new[] { first, second, adpcm, withHeader, tagged }) File.Delete(file);
            }
        }

        [Fact]
        public void D10_DictationHeaderFieldsRoundTrip()
        {
            CSCWaveHeader1_5 header = new CSCWaveHeader1_5();
            header[KnownHeaderFields.JobNumber] = 1234567;
            header[KnownHeaderFields.AuthorName] = "Dr Émile";
            header[KnownHeaderFields.DictStart] = new DateTime(2024, 1, 31, 8, 5, 0);
            header[KnownHeaderFields.DueBy] = new DateTime(2025, 3, 9, 17, 45, 30);
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Serialization and deserialization run under a culture with different number and date
            // formats, so field values must not depend on the current culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            // The seven-digit job number reads back as its first six digits, both before and after
            // the round trip.
            Assert.Equal(123456, header[KnownHeaderFields.JobNumber]);
            Assert.Equal("1.5", header[KnownHeaderFields.Version]);

            byte[] bytes = header.Serialize();
            // The serialized header has a fixed size of 654 bytes, and Length reports the same
            // figure.
            Assert.Equal(654, bytes.Length);
            Assert.Equal(bytes.Length, header.Length);

            CSCWaveHeader1_5 read = new CSCWaveHeader1_5();
            // The reader uses ISO-8859-1, so the accented character in the author name round-trips
            // as one byte.
            Assert.True(read.Deserialize(new BinaryReader(new MemoryStream(bytes), Encoding.GetEncoding("iso-8859-1"))));
            Assert.Equal("Dr Émile", read[KnownHeaderFields.AuthorName]);
            Assert.Equal(123456, read[KnownHeaderFields.JobNumber]);
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            Assert.Equal(new DateTime(2024, 1, 31, 8, 5, 0), read[KnownHeaderFields.DictStart]);
            Assert.Equal(new DateTime(2025, 3, 9, 17, 45, 30), read[KnownHeaderFields.DueBy]);
            // Each field checks the type of the value assigned; a string for the numeric job
            // number throws.
            Assert.Throws<ArgumentException>(() => header[KnownHeaderFields.JobNumber] = "text");
        }

        /// <summary>
        /// One answer and one word, each split into two pieces. Rebuilding from tables should merge
        /// each pair into a single span that runs from the first piece's start to the second
        /// piece's end.
        /// </summary>
        private static RecognitionContents SplitDictation()
        {
            Guid session = Guid.NewGuid(), split = Guid.NewGuid();
            RecognitionContents contents = new RecognitionContents("<###>");
            contents.AllRecognitionBatches.Add(new RecognitionBatch { SessionId = session, Lexicon = "en-US", OriginalAudio = new byte[] { 1, 2 } });
            // Both answer pieces share the session and sequence number 1. Text spans 10..14 and
            // 15..21 merge to position 10, length 11. Audio spans 2–3 s and 3.5–4 s merge to 2 s
            // lasting 2 s.
            RecognitionAnswer first = new RecognitionAnswer { SessionId = session, SequenceNumber = 1, OriginalText = "one", TextPosition = 10, TextLength = 4, AudioPosition = TimeSpan.FromSeconds(2), AudioDuration = TimeSpan.FromSeconds(1), PrimaryResult = new RecognitionResult(5) };
            RecognitionAnswer second = new RecognitionAnswer { SessionId = session, SequenceNumber = 1, OriginalText = "one", TextPosition = 15, TextLength = 6, AudioPosition = TimeSpan.FromSeconds(3.5), AudioDuration = TimeSpan.FromSeconds(0.5), PrimaryResult = new RecognitionResult(5) };
            contents.AllRecognitionAnswers.AddRange(new[] { first, second });
            // Both word pieces share a split group key. Text spans 10..13 and 15..17 merge to
            // position 10, length 7. Audio spans 2–2.5 s and 3.5–3.75 s merge to 2 s lasting 1.75
            // s.
            contents.AllRecognizedWords.Add(new RecognizedWord { OriginalWord = "hyper", FinalWord = "hyper", SplitGroupKey = split, TextPosition = 10, TextLength = 3, AudioPosition = TimeSpan.FromSeconds(2), AudioDuration = TimeSpan.FromSeconds(0.5) });
            contents.AllRecognizedWords.Add(new RecognizedWord { OriginalWord = "tension", FinalWord = "tension", SplitGroupKey = split, TextPosition = 15, TextLength = 2, AudioPosition = TimeSpan.FromSeconds(3.5), AudioDuration = TimeSpan.FromSeconds(0.25) });
            return contents;
        }

        [Fact]
        public void D16_RecognitionContentsToTablesAndBack()
        {
            RecognitionContents contents = SplitDictation();
            DataTable words = SRHelper.CreateCSCVRJobDataTable(7, contents);
            DataTable answers = SRHelper.CreateCSCVRAnswerTable(7, contents);
            DataTable batches = SRHelper.CreateCSCVRBatchTable(7, contents);
            // The tables keep one row per piece (two words, two answers, one batch); merging
            // happens only in GetRecognitionContents.
            Assert.Equal(new[] { 2, 2, 1 }, new[] { words.Rows.Count, answers.Rows.Count, batches.Rows.Count });
            // The job data table is what DatabaseHelper.PerformBulkCopy sends to CSCVRJobData.
            Assert.Equal("CSCVRJobData", words.TableName);
            // The connection string points at a port with nothing listening and a one-second
            // timeout, so the bulk copy fails fast. Any exception is accepted.
            Assert.ThrowsAny<Exception>(() => DatabaseHelper.PerformBulkCopy(words, "Data Source=127.0.0.1,1;User ID=sa;Password=none;Connect Timeout=1"));
            Assert.Equal(7, words.Rows[0]["fkJob"]);
            // Each word row points back to its answer through the answer's Key, and each row
            // carries the job key passed in.
            Assert.Equal(contents.AllRecognitionAnswers[0].Key, words.Rows[0]["fkCSCVRAnswer"]);

            RecognitionContents read = SRHelper.GetRecognitionContents(batches, answers, words);
            RecognitionAnswer answer = read.AllRecognitionAnswers.Single();
            // Merged answer span as traced in SplitDictation.
            Assert.Equal(new[] { 10, 11 }, new[] { answer.TextPosition, answer.TextLength });
            Assert.Equal(new[] { 2.0, 2.0 }, new[] { answer.AudioPosition.Value.TotalSeconds, answer.AudioDuration.Value.TotalSeconds });
            RecognizedWord word = read.AllRecognizedWords.Single();
            // Merged word span as traced in SplitDictation.
            Assert.Equal(new[] { 10, 7 }, new[] { word.TextPosition, word.TextLength });
            Assert.Equal(new[] { 2.0, 1.75 }, new[] { word.AudioPosition.Value.TotalSeconds, word.AudioDuration.Value.TotalSeconds });
            // Rebuilding links the merged word into the answer's primary result and copies the
            // answer's session onto it.
            Assert.Same(word, answer.PrimaryResult.Words.Single());
            Assert.Equal(answer.SessionId, word.SessionId);
            Assert.Same(read.AllRecognitionBatches.Single(), read.GetBatchForAnswer(answer));
            // The answer is found by the key given, even though the word's position of 50 lies
            // outside the answer's span of 10 to 21.
            Assert.Same(answer, read.GetAnswerForWord(new RecognizedWord { TextPosition = 50 }, answer.Key));
        }

        [Fact]
        public void D17_UsageMetricsParameters()
        {
            JobBag job = new JobBag { Key = "345", ReportKey = "", DepartmentKey = 3, FacilityKey = 1 };
            // The job key "345" is parsed to the integer 345. The empty report key and the null
            // calibration date become DBNull.Value, and the dictation time stays a long.
            SqlParameter[] parameters = SRHelper.GetCSCSRUsageMetricsSQLParams(12, job, "en-US", 100, 5, 2, 3, 0.04, 520, 600000000, null);

            Assert.Equal(16, parameters.Length);
            Assert.Equal(345, parameters.Single(p => p.ParameterName == "fkJobs").Value);
            Assert.Equal(DBNull.Value, parameters.Single(p => p.ParameterName == "fkReport").Value);
            Assert.Equal(DBNull.Value, parameters.Single(p => p.ParameterName == "dtLastCalibration").Value);
            Assert.Equal(600000000L, parameters.Single(p => p.ParameterName == "nDictationTime").Value);

            // With a non-numeric job key and no other job keys, parameters 1 and 5 hold plain null
            // instead of DBNull.Value. The first parameter carries the first argument, 12.
            parameters = SRHelper.GetCSCSRUsageMetricsSQLParams(12, new JobBag { Key = "x" }, "en-US", 1, 0, 0, 0, 0, 1, 1, null);
            Assert.Equal(12, parameters[0].Value);
            Assert.Null(parameters[1].Value);
            Assert.Null(parameters[5].Value);
        }

        /// <summary>
        /// Builds a word whose final text matches the original, whose length comes from the text,
        /// and which lasts 0.25 s, starting at the given second.
        /// </summary>
        private static RecognizedWord Word(string text, int position, double start)
        {
            return new RecognizedWord { OriginalWord = text, FinalWord = text, TextPosition = position, TextLength = text.Length, AudioPosition = TimeSpan.FromSeconds(start), AudioDuration = TimeSpan.FromSeconds(0.25) };
        }

        [Fact]
        public void D18_AccuracyMetrics()
        {
            // One substitution turns "cat" into "cut"; three insertions turn an empty string into
            // "abc".
            Assert.Equal(1, SRMetricsHelper.ComputeLevenshteinDistance("cat", "cut"));
            Assert.Equal(3, SRMetricsHelper.ComputeLevenshteinDistance("", "abc"));

            SRMetricsData data = new SRMetricsData();
            data.RecognizedWords.Add(new RecognizedWord { OriginalWord = "cat", FinalWord = "cut" });
            data.RecognizedWords.Add(new RecognizedWord { OriginalWord = "dog", FinalWord = "dog" });
            // One edit over the two three-letter words gives 1/6. That is both the mean of the
            // per-word ratios 1/3 and 0 and one edit over six characters.
            Assert.Equal(1 / 6.0, data.ComputeAverageLevenshtein(), 6);

            List<RecognizedWord> words = new List<RecognizedWord> { Word("Hello", 0, 0), Word("world", 6, 1) };
            int start = 6, end = 11;
            // The word over 6..11 is extended across the letters that follow it, to "worlds", and
            // end moves to 12. The "!" stops the extension.
            Assert.Equal("worlds", SRMetricsHelper.GetFinalWord("Hello worlds!", words[1].SplitGroupKey, "world", ref start, ref end, words));
            Assert.Equal(12, end);
            start = 6;
            end = 11;
            // With no punctuation, the end of the text stops the extension at the same place.
            Assert.Equal("worlds", SRMetricsHelper.GetFinalWord("Hello worlds", words[1].SplitGroupKey, "world", ref start, ref end, words));
            Assert.Equal(12, end);
            // With an end of 12 beyond the 9-character text, the whole text is returned instead of
            // an exception being thrown.
            Assert.Equal("Hello wor", SRMetricsHelper.GetFinalText("Hello wor", words, ref start, ref end));
        }

        [Fact]
        public void AddedWordsIncludeTheLastGap()
        {
            SRMetricsData data = new SRMetricsData();
            data.RecognizedWords.AddRange(new[] { Word("the", 0, 0), Word("cat", 4, 1), Word("dog", 16, 2) });
            // The words cover 0..3, 4..7 and 16..19. The gap from 8 to 15 before the last word
            // holds the two words the editor added.
            data.SetAddedWords("the cat sat big dog");

            Assert.Equal(new[] { "sat", "big" }, data.AddedWords);
            // Three recognized words plus two added ones.
            Assert.Equal(5, data.TotalPostCorrectionWords);
        }

        /// <summary>
        /// Each instance registers a fresh mocked gatherer. Whatever the code under test sends
        /// through SendLearningData is appended to Received.
        /// </summary>
        private class Gatherer
        {
            public readonly List<RecognitionLearningData> Received = new List<RecognitionLearningData>();

            public Gatherer()
            {
                // The product registers its ISRLearningDataGatherer in the ServiceLocator.
                Mock<ISRLearningDataGatherer> gatherer = new Mock<ISRLearningDataGatherer>();
                gatherer.Setup(g => g.ServiceInterface).Returns(typeof(ISRLearningDataGatherer));
                // The callback copies each sent list into Received, so the test sees every item
                // from every call.
                gatherer.Setup(g => g.SendLearningData(It.IsAny<List<RecognitionLearningData>>())).Callback<List<RecognitionLearningData>>(Received.AddRange);
                ServiceLocator.Register(gatherer.Object);
            }
        }

        /// <summary>"Patient John Smith has a fever." dictated over 2 s of 8000 Hz audio, a word each 0.5 s.</summary>
        private static RecognitionContents FeverDictation(byte[] audio)
        {
            Guid session = Guid.NewGuid();
            RecognitionContents contents = new RecognitionContents("<###>");
            contents.AllRecognitionBatches.Add(new RecognitionBatch { SessionId = session, OriginalAudio = audio });
            contents.AllRecognitionAnswers.Add(new RecognitionAnswer
            {
                SessionId = session, SequenceNumber = 1, HasChanges = true, OriginalText = "patient john smith has fever", Lexicon = "en-US",
                TextPosition = 0, TextLength = 31, AudioPosition = TimeSpan.Zero, AudioDuration = TimeSpan.FromSeconds(2),
                OriginalRelativeAudioPosition = TimeSpan.Zero, OriginalAudioDuration = TimeSpan.FromSeconds(2), PrimaryResult = new RecognitionResult(5)
            });
            // The words sit at their offsets in the corrected 31-character text, which is also the
            // answer's TextLength. Word i spans i × 0.5 s to (i + 1) × 0.5 s, so the two name
            // words cover 0.5 to 1.5 s. No word is created for "a fever.".
            string[] spoken = { "Patient", "John", "Smith", "has" };
            int[] positions = { 0, 8, 13, 19 };
            for (int i = 0; i < spoken.Length; i++)
            {
                RecognizedWord word = Word(spoken[i], positions[i], i * 0.5);
                word.AudioDuration = TimeSpan.FromSeconds(0.5);
                word.SessionId = session;
                // Relative positions mirror the absolute ones because the dictation starts at
                // zero.
                word.OriginalRelativeAudioPosition = word.AudioPosition.Value;
                contents.AllRecognizedWords.Add(word);
            }
            return contents;
        }

        /// <summary>
        /// Returns only the data chunk's bytes, relying on LocateChunk leaving the stream at the
        /// first sample.
        /// </summary>
        private static byte[] Samples(byte[] wav)
        {
            MemoryStream stream = new MemoryStream(wav);
            return new BinaryReader(stream).ReadBytes(WaveFile.LocateChunk(stream, "data"));
        }

        private static void AssertMutedBetween(byte[] audio, double from, double to)
        {
            for (int i = 0; i < audio.Length; i++)
            {
                // At 16000 bytes per second, byte 8000 is at 0.5 s and byte 24000 is at 1.5 s.
                // Every byte must be zero exactly when its time falls in the half-open range.
                double time = i / 16000.0;
                Assert.True((time >= from && time < to) == (audio[i] == 0), "byte " + i);
            }
        }

        [Fact]
        public void D19_LearningDataWithoutThePatientName()
        {
            Gatherer gatherer = new Gatherer();
            // With no audio, only the text is cleaned: the subject name given as "last, first"
            // matches the dictated "first last" words.
            SRLearningHelper.SendSRLearningData(FeverDictation(null), "Patient John Smith has a fever.", "A1", "R1", "C1", "Smith, John", null, null);

            RecognitionLearningData sent = gatherer.Received.Single();
            // Both the recognized (lower-case) text and the corrected text replace the two name
            // words with one tag.
            Assert.Equal("patient <#ProperName> has fever", sent.OriginalText);
            Assert.Equal("Patient <#ProperName> has a fever.", sent.ModifiedText);
            Assert.Equal(new[] { "A1", "R1", "C1", "en-US" }, new[] { sent.AuthorKey, sent.ReportTypeKey, sent.CustomerIdentifier, sent.Lexicon });
            // No audio stream means no Sound is sent.
            Assert.Null(sent.Sound);

            byte[] audio = Enumerable.Repeat((byte)7, 32000).ToArray();
            gatherer.Received.Clear();
            // The name is given in upper case here, so the match does not depend on case. The
            // 32000 bytes are 2 s of audio at 16000 bytes per second.
            SRLearningHelper.SendSRLearningData(FeverDictation(audio), "Patient John Smith has a fever.", "A1", "R1", "C1", "SMITH, JOHN", new MemoryStream(audio), Pcm8k);
            sent = gatherer.Received.Single();
            // Both the edited and the original audio zero exactly the span of the two name words,
            // 0.5 to 1.5 s.
            AssertMutedBetween(Samples(sent.Sound), 0.5, 1.5);
            AssertMutedBetween(Samples(sent.OriginalSound), 0.5, 1.5);
        }

        [Fact]
        public void LearningDataFromReloadedContentsMutesTheOriginalAudio()
        {
            Gatherer gatherer = new Gatherer();
            byte[] audio = Enumerable.Repeat((byte)7, 32000).ToArray();
            RecognitionContents dictated = FeverDictation(audio);
            // Passes the contents through the three tables and back, so the muting below uses the
            // word timings as rebuilt from table rows.
            RecognitionContents reloaded = SRHelper.GetRecognitionContents(SRHelper.CreateCSCVRBatchTable(1, dictated), SRHelper.CreateCSCVRAnswerTable(1, dictated), SRHelper.CreateCSCVRJobDataTable(1, dictated));

            SRLearningHelper.SendSRLearningData(reloaded, "Patient John Smith has a fever.", "A1", "R1", "C1", "Smith, John", new MemoryStream(audio), Pcm8k);

            // The original audio is still muted over the name words after the round trip.
            AssertMutedBetween(Samples(gatherer.Received.Single().OriginalSound), 0.5, 1.5);
        }
    }
}
