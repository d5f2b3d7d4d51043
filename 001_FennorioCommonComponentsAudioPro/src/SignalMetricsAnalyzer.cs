/*
 * Measures a PCM stream in 50 ms blocks to estimate a silence threshold, the average level of the
 * louder blocks, the lowest and highest block levels, and whether the DC offset is large enough to
 * suggest normalization. A callback passed to ProcessStreamSamples fills one block at a time and
 * scores it with SamplesToDecibel. It then updates a histogram of all block levels and a second
 * histogram of the mean levels of steady runs of blocks. After the stream ends, the steady-run
 * histogram yields the silence threshold, and the blocks above that threshold give the average
 * signal level.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Fennorio.CommonComponents.AudioProcessing
{
    public sealed class SignalMetricsAnalyzer
    {
        private static class Constants
        {
            public const uint DefaultAnalysisWindowSize = 50;
            public const uint DefaultSilenceDuration = 600;
            public const uint MaximumToleratedSignalShift = 55;
            public const double PMFThreshold = 0.95;
            public const double SignalTolerance = 1.0 / 10.0; // Relative 10% differences in signal average between blocks are acceptable...
        }

        private AudioSignalProcessor signalProcessor;

        private readonly uint analysisWindowSize;
        /// <summary>
        /// Number of consecutive blocks (12, covering 600 ms at 50 ms per block) that must stay
        /// within splTolerance of the run's mean before the run counts as steady.
        /// </summary>
        private readonly uint significantBlocksThreshold;
        /// <summary>
        /// Ten percent of MaximumSPL, rounded up and at least 1: 96 gives 10 dB for 16-bit, and 48
        /// gives 5 dB for 8-bit.
        /// </summary>
        private readonly uint splTolerance;

        public SignalMetricsAnalyzer(AudioSignalProcessor signalProcessor)
        {
            if (signalProcessor != null)
            {
                this.signalProcessor        = signalProcessor;
                this.analysisWindowSize     = this.signalProcessor.Utilities.MillisecondsToSamples(Constants.DefaultAnalysisWindowSize);
                this.significantBlocksThreshold = 12;
                // Allow for a minimum difference of 1 dB, if the signal tolerance * the maximum SPL is a... smaller value.
                this.splTolerance           = (uint)Math.Max(1, Math.Ceiling(this.signalProcessor.MaximumSPL * Constants.SignalTolerance));
            }
            else
            {
                throw new ArgumentException("An invalid parameter was specified.");
            }
        }

        public bool GetMetrics(Stream inputAudioStream, out uint silenceThreshold, out uint averageSignalSPL, out uint lowestSPL, out uint highestSPL, out bool isNormalizationSuggested)
        {
            silenceThreshold = 0;
            averageSignalSPL = 0;
            lowestSPL = 0;
            highestSPL = 0;
            isNormalizationSuggested = false;

            bool result;

            if ((inputAudioStream != null) && (inputAudioStream.CanRead == true))
            {
                uint transientLowestSPL = signalProcessor.MaximumSampleValue;
                uint transientHighestSPL = 0;

                uint samplesCounter = 0;
                int[] samplesToAnalyze = new int[analysisWindowSize];

                ulong globalSPL = 0;
                ulong globalBlocksCount = 0;
                ulong globalSamplesCount = 0;
                long globalSignalAverage = 0;

                ulong lowVarianceSPL = 0;
                ulong lowVarianceBlocksCount = 0;
                ulong lowVarianceSequenceCount = 0;

                SortedDictionary<uint, uint> lowVarianceSPLDistribution = new SortedDictionary<uint, uint>();
                SortedDictionary<uint, uint> globalSPLDistribution = new SortedDictionary<uint, uint>();

                // Every possible block level from 0 to MaximumSPL is preloaded, so histogram
                // increments never hit a missing key.
                for (uint sample = 0; sample <= signalProcessor.MaximumSPL; sample++)
                {
                    lowVarianceSPLDistribution.Add(sample, 0);
                    globalSPLDistribution.Add(sample, 0);
                }

                AudioSignalProcessor.SamplesProcessor samplesProcessor =
                (int sample, bool isLastSample) =>
                {
                    globalSamplesCount++;

                    samplesToAnalyze[samplesCounter++] = sample;

                    // A block closes when it is full or at the last sample. Only that final block
                    // can be short, and it is resized so averaging counts just the real samples.
                    if ((samplesCounter == analysisWindowSize) || (isLastSample == true))
                    {
                        if (samplesCounter != analysisWindowSize)
                        {
                            Array.Resize(ref samplesToAnalyze, (int)samplesCounter);
                        }

                        uint spl = signalProcessor.Utilities.SamplesToDecibel(samplesToAnalyze);
                        globalSPL += spl;
                        globalSPLDistribution[spl]++;
                        globalBlocksCount++;

                        int signalAverage = 0;
                        foreach (int value in samplesToAnalyze)
                        {
                            signalAverage += value;
                        }
                        globalSignalAverage += signalAverage;

                        transientLowestSPL = Math.Min(transientLowestSPL, spl);
                        transientHighestSPL = Math.Max(transientHighestSPL, spl);


                        // lowVarianceSPL is the running sum and lowVarianceSequenceCount the
                        // length of the current run, so their quotient is the run's mean. A block
                        // further than splTolerance from that mean restarts the run, for example
                        // tolerance 10, mean 30 and block 42. Otherwise the block extends the run,
                        // and at 12 blocks the run's mean is recorded and the run is cleared.
                        if (lowVarianceSequenceCount == 0)
                        {
                            lowVarianceSPL = spl;
                            lowVarianceSequenceCount++;
                        }
                        else if (Math.Abs(spl - (long)(lowVarianceSPL / lowVarianceSequenceCount)) > splTolerance)
                        {
                            lowVarianceSPL = spl;
                            lowVarianceSequenceCount = 1;
                        }
                        else
                        {
                            lowVarianceSPL += spl;
                            lowVarianceSequenceCount++;

                            if (lowVarianceSequenceCount >= significantBlocksThreshold)
                            {
                                lowVarianceBlocksCount++;
                                lowVarianceSPLDistribution[(uint)(lowVarianceSPL / lowVarianceSequenceCount)]++;
                                lowVarianceSPL = 0;
                                lowVarianceSequenceCount = 0;
                            }
                        }

                        samplesCounter = 0;
                    }
                };

                result = signalProcessor.ProcessStreamSamples(inputAudioStream, samplesProcessor);

                if (result == true)
                {
                    // Compute the silence threshold...
                    double cumulativeProbability = 0.0;
                    // Mean block level over the whole stream; Max guards against an empty stream
                    // with no blocks.
                    ulong globalSPLAverage = (ulong)(globalSPL / Math.Max(1, globalBlocksCount));

                    // Walks the levels upward, with the threshold following the last level that
                    // holds steady runs. The walk stops once the cumulative share exceeds 95% or
                    // the level reaches the global mean, and the threshold then takes that level.
                    // Example: 18 runs at 20 and 2 at 60 with a global mean of 40 give a share of
                    // 0.9 at level 20, and the walk ends at 40. With no steady runs, 0/0 yields
                    // NaN, so only the global-mean test can stop the walk.
                    foreach (KeyValuePair<uint, uint> SPLProbability in lowVarianceSPLDistribution)
                    {
                        cumulativeProbability += ((double)SPLProbability.Value / (double)lowVarianceBlocksCount);

                        if ((cumulativeProbability > Constants.PMFThreshold) || (SPLProbability.Key >= globalSPLAverage))
                        {
                            silenceThreshold = SPLProbability.Key;
                            break;
                        }
                        else if (SPLProbability.Value != 0)
                        {
                            silenceThreshold = SPLProbability.Key;
                        }
                    }

                    // Compute the average signal...
                    uint globalSPLCount = 0;
                    ulong globalSignalSPL = 0;

                    // Averages only the blocks louder than the threshold; when the threshold
                    // equals MaximumSPL, the start is clamped so that the top level is still
                    // counted.
                    for (uint spl = Math.Min(silenceThreshold + 1, signalProcessor.MaximumSPL);
                        spl <= signalProcessor.MaximumSPL; spl++)
                    {
                        if (globalSPLDistribution[spl] > 0)
                        {
                            globalSPLCount += globalSPLDistribution[spl];
                            globalSignalSPL += (globalSPLDistribution[spl] * spl);
                        }
                    }

                    averageSignalSPL = (uint)(globalSignalSPL / Math.Max(1, globalSPLCount));
                    // An empty stream has no block, so its lowest SPL stays zero.
                    lowestSPL = globalBlocksCount > 0 ? transientLowestSPL : 0;
                    highestSPL = transientHighestSPL;
                    // Takes the mean sample value over the whole stream, its DC offset, on the
                    // same 0..MaximumSPL scale. For 16-bit, a mean of 1000 gives -36+96=60, which
                    // is above 55 and true, while a mean of 100 gives 40 and false.
                    isNormalizationSuggested = (signalProcessor.Utilities.SampleToDecibels((int)(globalSignalAverage / (long)Math.Max(1, globalSamplesCount)))
                            + signalProcessor.MaximumSPL) > Constants.MaximumToleratedSignalShift;
                }
            }
            else
            {
                result = false;
            }

            return result;
        }
    }
}
