namespace Fennorio.CommonComponents.Audio.AudioWizard
{
    /// <summary>
    /// Represents sound information for a given audio stream.
    /// </summary>
    public class SoundInformation
    {
        /// <summary>
        /// Difference in SPL between lowest and highest SPL in the given stream.  Indicates high background noise.
        /// </summary>
        public uint SilenceLevel { get; set; }

        /// <summary>
        /// Root mean squared deltas of all frames.  Indicates sound.
        /// </summary>
        public uint SignalSPL { get; set; }

        /// <summary>
        /// The lowest SPL of any 1ms segment.  Indicates probable quiet time.
        /// </summary>
        public uint LowestSPL { get; set; }

        /// <summary>
        /// The highest SPL of any 1ms segment.  Indicates probable loud time.
        /// </summary>
        public uint HighestSPL { get; set; }
    }
}
