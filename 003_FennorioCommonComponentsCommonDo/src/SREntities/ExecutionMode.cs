namespace Fennorio.CommonComponents.CommonDomain.SREntities
{
    /// <summary>
    /// Specifies what we want to start with
    /// </summary>
    public enum ExecutionMode
    {
        /// <summary>
        /// Plain Text Editor
        /// </summary>
        TextEditor = 0,

        /// <summary>
        /// Develop quick controls
        /// </summary>
        QuickControl,

        /// <summary>
        /// Text Quick Ccontrol
        /// </summary>
        TextQuickControl,

        /// <summary>
        /// RTF Quick controls
        /// </summary>
        RichTextQuickControl,

        /// <summary>
        /// We are building controls to work with CSPEECH
        /// </summary>
        CSpeechMode,

        /// <summary>
        /// Temporary controls and forms, specially for Logibec GDE
        /// </summary>
        Temporary
    }
}
