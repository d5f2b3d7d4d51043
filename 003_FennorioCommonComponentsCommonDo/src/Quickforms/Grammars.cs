namespace Fennorio.CommonComponents.CommonDomain.Quickforms
{
    /// <summary>
    /// This is the list of available grammars. Their names are stored in the configuration file.
    /// </summary>
    public enum Grammars
    {
        /// <summary>
        /// Free Dictation
        /// </summary>
        [LocalizableEnum("FreeDictation")]
        FreeDictation,

        /// <summary>
        /// Booleans
        /// </summary>
        [LocalizableEnum("Booleans")]
        Booleans,

        /// <summary>
        /// Numbers
        /// </summary>
        [LocalizableEnum("Numbers")]
        Numbers,

        /// <summary>
        /// Spelling
        /// </summary>
        [LocalizableEnum("Spelling")]
        Spelling,

        /// <summary>
        /// Date
        /// </summary>
        [LocalizableEnum("Date")]
        Date,

        /// <summary>
        /// Time
        /// </summary>
        [LocalizableEnum("Time")]
        Time,

        /// <summary>
        /// Date and Time
        /// </summary>
        [LocalizableEnum("DateAndTime")]
        DateAndTime,

        /// <summary>
        /// Blood pressure
        /// </summary>
        [LocalizableEnum("BloodPressure")]
        BloodPressure,

        /// <summary>
        /// Temperature
        /// </summary>
        [LocalizableEnum("Temperature")]
        Temperature
    }
}
