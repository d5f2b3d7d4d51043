namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    using System;
    using Fennorio.CommonComponents.CommonDomain.BusinessObjects;

    /// <summary>
    /// Defines methods to communicate speech recognition statistics in PT Advantage.
    /// </summary>
    public interface ICSCSRUsageMetricsUploader : IService, IDisposable
    {
        #region ISRUsageMetricsUploader
        /// <summary>
        /// Stores speech recognition statistics in the database.
        /// </summary>
        /// <param name="author">Author with corrections.</param>
        /// <param name="job">Job for which corrections have been made.</param>
        /// <param name="lexicon">Lexicon used for speech recognition.</param>
        /// <param name="nbTotalWords">Total number of words of RTF content.</param>
        /// <param name="nbReplacedWords">Total number of replaced words.</param>
        /// <param name="nbRemovedWords">Total number of removed words.</param>
        /// <param name="nbAddedWords">Total number of added words.</param>
        /// <param name="characterErrorRate">Percentage of speech recognition character errors
        /// when a finding a match is attempted.</param>
        /// <param name="totalCharacters">Total number of characters of RTF content.</param>
        /// <param name="dictationTime">Accumulated <see cref="TimeSpan"/> of the dictation.</param>
        /// <param name="dateTimeLastCalibration">Date and time of the last microphone calibration,
        /// <see langword="null"/> if it has not been calibrated since installed.</param>
        void InsertCSCSRUsageMetrics(
            string author,
            JobBag job,
            string lexicon,
            int nbTotalWords,
            int nbReplacedWords,
            int nbRemovedWords,
            int nbAddedWords,
            double characterErrorRate,
            int totalCharacters,
            TimeSpan dictationTime,
            DateTime? dateTimeLastCalibration);
        #endregion
    }
}
