/*
 * Writes a copy of a PCM stream in which each 50 ms block's mean, its DC offset, is subtracted,
 * and the jump between consecutive blocks' offsets is spread over the first 10 ms of each new
 * block. A callback passed to ProcessStreamSamples buffers samples. At each block end it computes
 * the mean, re-encodes the block through the processor's clamping writer and writes it out before
 * the next block starts. The output is flushed after the whole input is processed, whatever the
 * result.
 */
using System;
using System.IO;

namespace Fennorio.CommonComponents.AudioProcessing
{
    public sealed class SignalNormalizer
    {
        private static class Constants
        {
            public const uint NormalizationWindowSize = 50 /*ms*/;
            public const uint MergeWindowSize = 10 /*ms*/;
        }

        private AudioSignalProcessor signalProcessor;

        public SignalNormalizer(AudioSignalProcessor signalProcessor)
        {
            if (signalProcessor != null)
            {
                this.signalProcessor = signalProcessor;
            }
            else
            {
                throw new ArgumentException("An invalid parameter was specified.");
            }
        }

        /// <summary>
        /// Returns false for null streams, an unreadable input, an unwritable output or a
        /// processing failure; anything already written to the output stays there.
        /// </summary>
        public bool NormalizeSignal(Stream inputAudioStream, Stream outputStream)
        {
            if ((inputAudioStream != null) && (outputStream != null))
            {
                if ((inputAudioStream.CanRead == true) && (outputStream.CanWrite == true))
                {
                    uint samplesToAnalyze = signalProcessor.Utilities.MillisecondsToSamples(Constants.NormalizationWindowSize);
                    uint samplesToMerge = signalProcessor.Utilities.MillisecondsToSamples(Constants.MergeWindowSize);

                    int[] samplesBuffer = new int[samplesToAnalyze];
                    uint samplesCount = 0;
                    
                    long cumulativeSignal = 0;
                    uint totalSamplesCount = 0;
                    long previousAverage = 0;

                    int highestSample = Int32.MinValue;
                    int lowestSample = Int32.MaxValue;

                    AudioSignalProcessor.SamplesProcessor samplesProcessor =
                    (int sample, bool isLastSample) =>
                    {
                        samplesBuffer[samplesCount++] = sample;

                        totalSamplesCount++;
                        cumulativeSignal += sample;
                        lowestSample = Math.Min(lowestSample, sample);
                        highestSample = Math.Max(highestSample, sample);

                        // A block ends only right after a sample is stored, so samplesCount is at
                        // least 1 and the division for the mean cannot be by zero.
                        if ((samplesCount >= samplesToAnalyze) || (isLastSample == true))
                        {
                            // Some DC offset cancellation...
                            int signalAverage = (int)(cumulativeSignal / (long)samplesCount);


                            // Signal normalization...
                            {
                                double averageShift;

                                // After the first block, the step is the difference between this
                                // block's mean and the previous one, divided across samplesToMerge
                                // samples. The first block has no predecessor, so its own mean
                                // becomes previousAverage and no ramp is applied.
                                if (totalSamplesCount > samplesToAnalyze)
                                {
                                    // Compute the average change between the previously processed frame and the current...
                                    averageShift = (double)(signalAverage - previousAverage) / samplesToMerge;
                                }
                                else
                                {
                                    averageShift = 0.0;
                                    previousAverage = signalAverage;
                                }

                                // The intention behind the normalization effect is to make silences more natural...
                                {
                                    // Sized for a full window, but only
                                    // samplesCount*BytesPerSample bytes are written, so a short
                                    // final block is handled.
                                    byte[] b = new byte[samplesToAnalyze * signalProcessor.BytesPerSample];
                                    // The ramp starts at current minus previous and is decremented
                                    // before each of the first samplesToMerge samples, reaching 0.
                                    // Example at 44.1 kHz: previous 100, current 200 and 441 merge
                                    // samples give a step of about 0.227. The first sample gets
                                    // 99.77, cast to 99, so 101 is subtracted, and from index 440
                                    // on the full 200 is subtracted.
                                    double transitionSignalAverage = signalAverage - previousAverage;

                                    for (uint index = 0; index < samplesCount; index++)
                                    {
                                        if (index < samplesToMerge)
                                        {
                                            transitionSignalAverage -= averageShift;
                                        }

                                        // The writer clamps to the sample range, so large offsets
                                        // saturate instead of wrapping.
                                        byte[] normalizedSample = signalProcessor.AudioSampleWriter(
                                            samplesBuffer[index] - signalAverage + (int)transitionSignalAverage);
                                        Buffer.BlockCopy(normalizedSample, 0, b, (int)(index * signalProcessor.BytesPerSample), normalizedSample.Length);
                                    }

                                    outputStream.Write(b, 0, (int)(samplesCount * signalProcessor.BytesPerSample));
                                }

                                previousAverage = signalAverage;
                            }


                            cumulativeSignal = 0;
                            samplesCount = 0;

                            highestSample = Int32.MinValue;
                            lowestSample = Int32.MaxValue;
                        }
                    };

                    bool result = signalProcessor.ProcessStreamSamples(inputAudioStream, samplesProcessor); outputStream.Flush();

                    return result;
                }
                else return false;
            }
            else return false;
        }
    }
}
