/*
 * Holds string constants naming database columns and tables, split into a column class and a table
 * class, both internal so only this assembly sees them. Being const, each value is copied into
 * every use at compile time. Several constants under different identifiers hold the same string,
 * so code using either identifier refers to the same column.
 */
namespace Fennorio.CommonComponents.CommonDomain.Helpers
{
    /// <summary>
    /// Class implementing constants names of database column names
    /// </summary>
    internal class DatabaseColumnConstants
    {
        /// <summary>
        /// Key names are a pk or fk prefix plus a table name from DatabaseTableConstants, e.g. pk
        /// plus CSCVRBatch gives pkCSCVRBatch; these three values repeat further down as
        /// pkCSCVRBatch, pkCSCVRAnswer and fkCSCVRAnswer.
        /// </summary>
        internal const string CSCVRBatchKey = "pkCSCVRBatch";
        internal const string CSCVRAnswerKey = "pkCSCVRAnswer";
        internal const string CSCVRAnswerFK = "fkCSCVRAnswer";

        internal const string AudioDuration = "AudioDuration";
        /// <summary>
        /// The identifier reads RelativeAudio but the value reads AudioRelative, the same string as
        /// OriginalAudioRelativePositionTicks below; when renaming the column, search by value
        /// rather than by identifier.
        /// </summary>
        internal const string OriginalRelativeAudioPositionTicks = "OriginalAudioRelativePositionTicks";
        internal const string WordID = "WordID";
        internal const string TextPositionOffset = "TextPositionOffset";
        /// <summary>
        /// Distinct from fkJob further down: the two values differ only by the trailing s, so
        /// choosing the wrong one names a different column.
        /// </summary>
        internal const string fkJobs = "fkJobs";
        internal const string fkCSCVRAnswer = "fkCSCVRAnswer";
        internal const string Word = "Word"; //!< Word Column Name
        internal const string OriginalWord = "OriginalWord"; //!< OriginalWord Column Name
        internal const string AudioPosition = "AudioPosition"; //!< AudioPosition Column Name
        internal const string Duration = "Duration"; //!< Duration Column Name
        internal const string Confidence = "Confidence"; //!< Confidence ColumnName
        internal const string TextPosition = "TextPosition"; //!< TextPosition ColumnName
        internal const string TextLength = "TextLength"; //!< TextLength ColumnName
        internal const string Lexicon = "Lexicon";//!< Lexicon ColumnName
        internal const string AudioPositionTicks = "AudioPositionTicks";
        internal const string NextAnswerTextPosition = "NextAnswerTextPosition";
        internal const string AudioOffsetForNextResultsTicks = "AudioOffsetForNextResultsTicks";

        internal const string LastAnswerSequenceNumber = "LastAnswerSequenceNumber";
        internal const string CreationUtcTime = "CreationUtcTime";
        internal const string SequenceNumber = "SequenceNumber";
        internal const string AudioDurationTicks = "AudioDurationTicks";
        internal const string OriginalTextPosition = "OriginalTextPosition";
        internal const string SessionId = "SessionId";
        internal const string SelectedWaveFormat = "SelectedWaveFormat";
        
        internal const string OriginalAudio = "OriginalAudio";

        internal const string pkCSCVRAnswer = "pkCSCVRAnswer";
        internal const string fkCSCVRBatch = "fkCSCVRBatch";
        internal const string OriginalText = "OriginalText";
        internal const string SplitGroupKey = "SplitGroupKey";
        internal const string OriginalAudioRelativePositionTicks = "OriginalAudioRelativePositionTicks";
        internal const string OriginalAudioDurationTicks = "OriginalAudioDurationTicks";
        internal const string pkCSCVRBatch = "pkCSCVRBatch";

        internal const string Culture = "Culture";
        internal const string ExecutionMode = "ExecutionMode";

        /// <summary>
        /// Unlike the neighbouring names, these values carry an sp prefix that their identifiers
        /// lack.
        /// </summary>
        internal const string UpdateCSCVRJobData = "spUpdateCSCVRJobData";
        internal const string UpdateCSCVRAnswer = "spUpdateCSCVRAnswer";

        /// <summary>
        /// The short lower-case prefixes here are part of the values themselves, so each string
        /// must be used exactly as spelled, prefix included.
        /// </summary>
        internal const string fkReport = "fkReport";
        internal const string fkDepartment = "fkDepartment";
        internal const string fkAuthor = "fkAuthor";
        internal const string fkFacility = "fkFacility";
        internal const string cLexicon = "cLexicon";
        internal const string nTotalWords = "nTotalWords";
        internal const string nReplacedWords = "nReplacedWords";
        internal const string nRemovedWords = "nRemovedWords";
        internal const string nAddedWords = "nAddedWords";
        internal const string nCharacterErrorRate = "nCharacterErrorRate";
        internal const string nTotalCharacters = "nTotalCharacters";
        internal const string nDictationTime = "nDictationTime";
        internal const string dtDateTimeCreated = "dtDateTimeCreated";
        internal const string dtLastCalibration = "dtLastCalibration";

        internal const string fkJob = "fkJob";
        internal const string TextPositionTranOffset = "TextPositionTranOffset";

        internal const string bFromCSCDict = "bFromCSCDict";
    }

    /// <summary>
    /// Class implementing constants names of database tables
    /// </summary>
    internal class DatabaseTableConstants
    {
        /// <summary>
        /// The key constants in the column class are these names with a pk or fk prefix, but
        /// nothing in code links them, so renaming a table here leaves those key strings unchanged.
        /// </summary>
        internal const string CSCVRJobData = "CSCVRJobData";
        internal const string CSCVRBatch = "CSCVRBatch";
        internal const string CSCVRAnswer = "CSCVRAnswer";
    }
}
