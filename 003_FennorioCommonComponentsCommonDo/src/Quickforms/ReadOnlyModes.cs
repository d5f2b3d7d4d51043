namespace Fennorio.CommonComponents.CommonDomain.Quickforms
{
    /// <summary>
    /// Possible values for a control in ReadOnly mode
    /// </summary>
    public enum ReadOnlyModes : byte
    {
        /// <summary>
        /// Control in edit mode
        /// </summary>
        [LocalizableEnum("False")]
        False = 0,

        /// <summary>
        /// Control in read only mode, cannot be edited
        /// </summary>
        [LocalizableEnum("True")]
        True = 1,

        /// <summary>
        /// Once a form entry is used to create master form, the controls can be edited only after reports of the 
        /// form entry are created. 
        /// </summary>
        [LocalizableEnum("TrueForExistingEntries")]
        TrueForExistingEntries = 2
    }
}
