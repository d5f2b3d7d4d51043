namespace Fennorio.CommonComponents.CommonDomain.Quickforms
{
    /// <summary>
    /// Possible output formats for content
    /// </summary>
    public enum OutputFormats : byte
    {
        /// <summary>
        /// Default format
        /// </summary>
        [LocalizableEnum("DefaultFormat")]
        Default = 0,

        /// <summary>
        /// Custom format
        /// </summary>
        [LocalizableEnum("CustomFormat")]
        Custom = 1
    }
}
