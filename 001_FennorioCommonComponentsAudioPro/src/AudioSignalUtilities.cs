/*
 * Converts between milliseconds, sample counts and decibel levels, using the owning processor's
 * sampling rate and full-scale value, which it reads on every call.
 */
using System;

namespace Fennorio.CommonComponents.AudioProcessing
{
    internal sealed class AudioSignalUtilities
    {
        private AudioSignalProcessor processor;

        internal AudioSignalUtilities(AudioSignalProcessor processor)
        {
            this.processor = processor;
        }

        public uint MillisecondsToSamples(uint milliseconds)
        {
            return ((uint)(milliseconds / 1000.0 * processor.SamplingRate));
        }

        public int SampleToDecibels(int audioSample)
        {
            // The magnitude is raised to at least 1, so a zero sample gives about -MaximumSPL dB
            // instead of the log of zero; for 16-bit, 32767 gives 20*log10(0.5), which truncates
            // to -6.
            return (int)(20 * Math.Log10((double)Math.Max(1, Math.Abs(audioSample)) / (double)processor.MaximumSampleValue));
        }

        /// <summary>
        /// Averages the per-sample dB values after shifting each by MaximumSPL, so the result lies
        /// in 0..MaximumSPL. For 16-bit, {32767, 0} gives 90 and 0, which average to 45. An empty
        /// array divides by zero and throws.
        /// </summary>
        public uint SamplesToDecibel(int[] audioSamples)
        {
            long samplesSPL = 0;

            // Calculated a rough signal level based on decibels...
            for (uint index = 0; index < audioSamples.Length; index++)
            {
                samplesSPL += SampleToDecibels(audioSamples[index]) + processor.MaximumSPL;
            }

            return (uint)(samplesSPL / audioSamples.Length);
        }

        public uint SamplesToMilliseconds(uint samplesCount)
        {
            return ((uint)(1000.0 * ((double)samplesCount / (double)Math.Max(1, processor.SamplingRate))));
        }
    }
}
