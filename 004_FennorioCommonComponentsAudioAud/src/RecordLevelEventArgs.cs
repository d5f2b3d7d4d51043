using System;

namespace Fennorio.CommonComponents.Audio.AudioWizard
{
    /// <summary>
    /// Event args for a record level change event.
    /// </summary>
    public class RecordLevelEventArgs : EventArgs
    {
        public int NewRecordLevel { get; set; }
        /// <summary>
        /// The three statistics below are filled only in debug mode; otherwise they stay zero.
        /// </summary>
        public double AverageSPL { get; set; }
        public int SilencePacketsCount { get; set; }
        public int PacketsWithSoundCount { get; set; }
    }
}
