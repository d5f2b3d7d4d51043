using System;

namespace Fennorio.CommonComponents.Audio.AudioWizard.Pages
{
    /// <summary>
    /// Event args for a change of the calibration result.
    /// </summary>
    public class CalibrationResultChangedEventArgs : EventArgs
    {
        public CalibrationResult Result { get; set; }
    }
}
