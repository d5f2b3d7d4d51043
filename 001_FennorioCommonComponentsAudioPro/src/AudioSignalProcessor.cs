/*
 * Wraps a raw PCM stream of 8- or 16-bit samples at a given sampling rate and shares that format
 * with three processing components. The constructor validates the format, derives the full-scale
 * sample range and the decibel ceiling, and picks matching read and write handlers. Only after
 * that does it build the metrics analyzer, normalizer and silence compressor, whose constructors
 * read this state back through the processor. Each of those components does its work through
 * ProcessStreamSamples, which rewinds the stream and feeds every decoded sample to a callback,
 * with a flag marking the last one.
 */
using System;
using System.IO;

namespace Fennorio.CommonComponents.AudioProcessing
{
    public sealed class AudioSignalProcessor
    {
        public readonly SignalNormalizer Normalizer;
        public readonly SignalMetricsAnalyzer MetricsAnalyzer;
        public readonly SilenceCompressor SilenceCompressor;

        internal readonly AudioSignalUtilities Utilities;

        /// <summary>
        /// Reads the sample that starts at a byte offset and returns it as a signed value centred
        /// on zero.
        /// </summary>
        internal delegate int SampleExtractor(byte[] buffer, uint index);
        internal readonly SampleExtractor AudioSampleExtractor;

        /// <summary>
        /// Encodes a signed value as the bytes of one sample, clamping it to the format's range
        /// first.
        /// </summary>
        internal delegate byte[] SampleWriter(int value);
        internal readonly SampleWriter AudioSampleWriter;

        #region properties
        internal uint BytesPerSample
        {
            get;
            private set;
        }

        /// <summary>
        /// Count of distinct sample values, 2^(8*BytesPerSample): 256 for 8-bit and 65536 for
        /// 16-bit.
        /// </summary>
        internal uint MaximumSampleValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Decibel span from a one-unit sample up to full scale; AudioSignalUtilities adds it to
        /// shift block levels into the range 0..MaximumSPL.
        /// </summary>
        public uint MaximumSPL
        {
            get;
            private set;
        }

        internal uint SamplingRate
        {
            get;
            private set;
        }
        #endregion


        public AudioSignalProcessor(uint samplingRate, uint bytesPerSample)
        {
            if ((samplingRate > 0) && (bytesPerSample > 0) && (bytesPerSample <= Constants.MaximumBytesPerSample))
            {
                // Utilities keeps a reference to this processor and reads SamplingRate and
                // MaximumSampleValue on each call, so it can be created now, but both must be
                // assigned before SampleToDecibels is called below.
                Utilities = new AudioSignalUtilities(this);

                SamplingRate = samplingRate;
                BytesPerSample = bytesPerSample;

                MaximumSampleValue = (uint)Math.Pow(2, 8 * BytesPerSample);
                // Worked for 16-bit: 20*log10(1/65536) is about -96.3, the int cast truncates
                // toward zero to -96, and negating gives 96; for 8-bit, 1/256 gives 48.
                MaximumSPL = (uint)(Utilities.SampleToDecibels(1) * -1);

                switch (bytesPerSample)
                {
                    case 1:
                        {
                            AudioSampleExtractor = ValueHandlers.Common8bitValueExtractor;
                            AudioSampleWriter = ValueHandlers.Common8bitValueWriter;
                            break;
                        }

                    case 2:
                        {
                            AudioSampleExtractor = ValueHandlers.Common16bitValueExtractor;
                            AudioSampleWriter = ValueHandlers.Common16bitValueWriter;
                            break;
                        }

                    // Reached for any sample size that has no extractor and writer pair here.
                    default:
                        {
                            throw new ArgumentException(Messages.UnsupportedFormat);
                        }
                }
            }
            else
            {
                throw new ArgumentException(Messages.UnsupportedFormat);
            }


            // Created last because their constructors read Utilities, SamplingRate and MaximumSPL,
            // which must already be set.
            MetricsAnalyzer = new SignalMetricsAnalyzer(this);
            Normalizer = new SignalNormalizer(this);
            SilenceCompressor = new SilenceCompressor(this);
        }

        internal static class ValueHandlers
        {
            public static int Common8bitValueExtractor(byte[] buffer, uint index)
            {
                // Any indexing failure is rethrown as a bare ApplicationException, and the
                // original exception is not kept.
                try
                {
                    // 8-bit PCM is unsigned with silence at 128: centred on 0 like the 16-bit samples.
                    return (buffer[index] - 128);
                }
                catch
                {
                    throw new ApplicationException();
                }
            }

            public static int Common16bitValueExtractor(byte[] buffer, uint index)
            {
                try
                {
                    // BitConverter uses the machine's byte order, so the stream's bytes are read
                    // in that order (little-endian on common platforms).
                    return (BitConverter.ToInt16(buffer, (int)index));
                }
                catch
                {
                    throw new ApplicationException();
                }
            }


            public static byte[] Common8bitValueWriter(int value)
            {
                byte[] buffer = new byte[1] { 0 };

                try
                {
                    // Clamps to the signed 8-bit range, then shifts back to unsigned around 128.
                    buffer[0] = (byte)(((value >= 0) ? Math.Min(value, SByte.MaxValue) : Math.Max(value, SByte.MinValue)) + 128);
                }
                catch
                {
                    throw new ApplicationException();
                }

                return buffer;
            }

            public static byte[] Common16bitValueWriter(int value)
            {
                byte[] buffer = null;

                try
                {
                    // Clamps the value to -32768..32767 so the cast to short cannot wrap; for
                    // example, 40000 becomes 32767 and -40000 becomes -32768.
                    value = ((value >= 0) ? Math.Min(value, Int16.MaxValue) : Math.Max(value, Int16.MinValue));
                    buffer = BitConverter.GetBytes((short)value);
                }
                catch
                {
                    throw new ApplicationException();
                }

                return buffer;
            }
        }

        /// <summary>
        /// Called once per decoded sample in stream order; isLastSample turns true once the bytes
        /// consumed reach the stream's length.
        /// </summary>
        internal delegate void SamplesProcessor(int value, bool isLastSample);

        /// <summary>
        /// Returns false for null arguments or when anything throws, including Seek on a
        /// non-seekable stream and any exception from the callback. An empty stream returns true
        /// without calling the processor.
        /// </summary>
        internal bool ProcessStreamSamples(Stream audioStream, SamplesProcessor processor)
        {
            if ((audioStream != null) && (processor != null))
            {
                byte[] buffer = new byte[Constants.WorkBufferSize];
                // Counts down the bytes still unread, so the sample that uses up the stream's
                // length is the one flagged as last.
                long windowLeftCounter = audioStream.Length;

                try
                {
                    audioStream.Seek(0, SeekOrigin.Begin);

                    while (audioStream.Position < audioStream.Length)
                    {
                        int bytesRead = audioStream.Read(buffer, 0, buffer.Length);

                        // Only whole samples within the bytes just read are passed on.
                        for (uint bufferIndex = 0; bufferIndex + BytesPerSample <= bytesRead; bufferIndex += BytesPerSample)
                        {
                            windowLeftCounter -= BytesPerSample;
                            processor(AudioSampleExtractor(buffer, bufferIndex), windowLeftCounter <= 0);
                        }
                    }
                }
                catch
                {
                    return false;
                }

                return true;
            }
            else
            {
                return false;
            }
        }


        internal static class Constants
        {
            /// <summary>
            /// 4096 bytes per read, which is 4096 samples at 8-bit or 2048 at 16-bit.
            /// </summary>
            public const uint WorkBufferSize = 1024 /*bytes*/ * 4;
            public const uint MaximumBytesPerSample = 2; /*bytes*/
        }

        internal static class Messages
        {
            public const string InvalidParameter = "An invalid parameter was specified.";
            public const string UnsupportedFormat = "The bytes per sample format specified is not supported.";
        }
    }
}
