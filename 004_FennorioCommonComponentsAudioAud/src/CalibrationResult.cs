namespace Fennorio.CommonComponents.Audio.AudioWizard
{
    /// <summary>
    /// Outcome of a microphone calibration; None while it is still running.
    /// </summary>
    public enum CalibrationResult
    {
        None,
        Success,
        MicrophoneMuted,
        Error
    }
}
