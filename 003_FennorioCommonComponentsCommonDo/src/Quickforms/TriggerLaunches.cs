namespace Fennorio.CommonComponents.CommonDomain.Quickforms
{
    /// <summary>
    /// Trigger button launch options
    /// </summary>
    public enum TriggerLaunches : byte
    {
        /// <summary>
        /// Default value
        /// </summary>
        [LocalizableEnum("PANDAWebRx")]
        PANDAWebRx,

        /// <summary>
        /// Used for Logibec GDE DynaMed integration.
        /// </summary>
        [LocalizableEnum("LogibecGDE")]
        LogibecGDE
    }
}
