namespace Fennorio.CommonComponents.CommonDomain.Quickforms
{
    /// <summary>
    /// Possible values for a control in ReadOnly mode
    /// </summary>
    public enum TableEntryRestrictions : byte
    {
        /// <summary>
        /// Default value. Table is in edit mode
        /// </summary>
        [LocalizableEnum("AllowEditsOnOtherAuthorEntries")]
        AllowEditsOnOtherAuthorEntries = 0,

        /// <summary>
        /// Table cannot be edited
        /// </summary>
        [LocalizableEnum("DontAllowEdits")]
        DontAllowEdits = 1,

        /// <summary>
        /// Edits allowed on the author entries
        /// </summary>
        [LocalizableEnum("AllowEditsOnAuthorEntries")]
        AllowEditsOnAuthorEntries = 2,

        /// <summary>
        /// Entries can be added only to the half signed reports
        /// </summary>
        [LocalizableEnum("AllowEditsOnHalfSignedReports")]
        AllowEditsOnHalfSignedReports = 3
    }
}
