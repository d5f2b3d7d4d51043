/*
 * Copies a PCM stream while dropping long silences, judging each 20 ms block against a
 * caller-supplied level on the 0..MaximumSPL scale of SamplesToDecibel. A callback passed to
 * ProcessStreamSamples queues each block and updates counters of loud and quiet blocks. It
 * switches between an active state, in which queued blocks are written at once, and an inactive
 * state, in which they are held. Held blocks are discarded whenever the quiet count passes the
 * limit derived from maximumSilenceDuration, so any quiet lead-in written when audio resumes comes
 * only from blocks held since the last discard.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Fennorio.CommonComponents.AudioProcessing
{
    public sealed class SilenceCompressor
    {
        private static class Constants // Default values
        {
            public const uint DefaultAnalysisWindowSize = 20;
            public const uint SignificantSignalDuration = 25;
            public const uint MinimumSilenceDuration = 50;
        }

        private AudioSignalProcessor signalProcessor;

        private readonly uint analysisWindowSamplesCount;
        private readonly uint significantSampleBlocksCount;

        public SilenceCompressor(AudioSignalProcessor signalProcessor)
        {
            this.signalProcessor = signalProcessor;

            analysisWindowSamplesCount = this.signalProcessor.Utilities.MillisecondsToSamples(Constants.DefaultAnalysisWindowSize);
            // Integer division: 25/20 is 1, so activation needs the loud count to exceed one
            // block.
            significantSampleBlocksCount = Constants.SignificantSignalDuration / Constants.DefaultAnalysisWindowSize;
        }

        /// <summary>
        /// Returns false for null or unusable streams or a maximumSilenceDuration below 50 ms;
        /// otherwise it returns the result of stream processing. Blocks still held when the stream
        /// ends are not written.
        /// </summary>
        public bool CompressSilences(Stream inputStream, Stream outputStream, uint silenceThreshold, uint maximumSilenceDuration)
        {
            bool result = true;

            uint audioBlocksCounter = 0;
            bool isAudioSignalActive = false;

            uint silenceBlocksCounter = 0;
            // Quiet blocks tolerated before discarding, for example 600 ms gives 30 blocks and the
            // minimum of 50 ms gives 2.
            uint silenceBlocksThreshold = maximumSilenceDuration / Constants.DefaultAnalysisWindowSize;

            if ((inputStream != null) && (outputStream != null))
            {
                if ((inputStream.CanRead == true) && (outputStream.CanWrite == true) &&
                    (maximumSilenceDuration >= Constants.MinimumSilenceDuration))
                {
                    uint samplesCounter = 0;
                    int[] samplesToAnalyze = new int[analysisWindowSamplesCount];

                    // Blocks waiting for an active or inactive decision, kept in stream order.
                    List<int[]> transientSamples = new List<int[]>(2);

                    AudioSignalProcessor.SamplesProcessor samplesProcessor =
                    (int sample, bool isLastSample) =>
                    {
                        samplesToAnalyze[samplesCounter++] = sample;

                        if ((samplesCounter == analysisWindowSamplesCount) || (isLastSample == true))
                        {
                            if (samplesCounter != analysisWindowSamplesCount)
                            {
                                // Only the final block can be short; resizing keeps padding zeros
                                // out of both the level and the output.
                                Array.Resize(ref samplesToAnalyze, (int)samplesCounter);
                            }

                            transientSamples.Add(samplesToAnalyze);

                            // Calculate the signal level in decibels...
                            long samplesSPL = signalProcessor.Utilities.SamplesToDecibel(samplesToAnalyze);

                            // at least a part of the signal is louder than the silence threshold...
                            if (samplesSPL > silenceThreshold)
                            {
                                // With a threshold of one block, a second loud block activates
                                // output. A single quiet block in between does not reset this
                                // counter, so loud, quiet, loud also activates.
                                audioBlocksCounter++;

                                // if the signal is louder and has reached more than SignificantSampleBlocksCount sample blocks...
                                // mark the audio stream as active...
                                if (audioBlocksCounter > significantSampleBlocksCount)
                                {
                                    isAudioSignalActive = true;
                                    audioBlocksCounter = 0;
                                    silenceBlocksCounter = 0;
                                }
                                else
                                {
                                    // Any loud block restarts the quiet count.
                                    silenceBlocksCounter = 0;
                                }
                            }
                            else
                            {
                                // no audio and the silence blocks counter is greater than... 
                                silenceBlocksCounter++;

                                // A single quiet block neither resets the loud count nor counts
                                // toward discarding.
                                if (silenceBlocksCounter > significantSampleBlocksCount)
                                {
                                    // if the silence is greater than SilenceDuration...
                                    // mark the audio stream as inactive and empty the audio block buffer...
                                    if (silenceBlocksCounter > silenceBlocksThreshold)
                                    {
                                        // While active, the queue holds only the current block, so
                                        // this drops it and stops output; while inactive it drops
                                        // all held blocks.
                                        if (isAudioSignalActive == true) isAudioSignalActive = false;

                                        silenceBlocksCounter = 0;
                                        transientSamples.Clear();
                                    }

                                    audioBlocksCounter = 0;
                                }
                            }

                            if ((isAudioSignalActive == true) && (transientSamples.Count > 0))
                            {
                                OutputSamples(transientSamples, outputStream);
                                transientSamples.Clear();
                            }

                            // A fresh array is needed because the previous one is now referenced
                            // from transientSamples, and reusing it would overwrite a queued
                            // block.
                            samplesToAnalyze = new int[analysisWindowSamplesCount];
                            samplesCounter = 0;
                        }
                    };
                    
                    result = signalProcessor.ProcessStreamSamples(inputStream, samplesProcessor); outputStream.Flush();
                }
                else return false;
            }
            else return false;

            return result;
        }

        /// <summary>
        /// Encodes every queued sample through the clamping writer into one buffer and writes it in
        /// a single call; it always returns true and writes nothing when the chunks are empty.
        /// </summary>
        private bool OutputSamples(List<int[]> samplesChunkList, Stream outputStream)
        {
            uint totalSamples = 0;

            foreach (int[] samplesChunk in samplesChunkList)
            {
                totalSamples += (uint)samplesChunk.Length;
            }

            if (totalSamples > 0)
            {
                byte[] b = new byte[totalSamples * signalProcessor.BytesPerSample];

                int copyIndex = 0;
                foreach (int[] samplesChunk in samplesChunkList)
                {
                    for (uint index = 0; index < samplesChunk.Length; index++)
                    {
                        byte[] normalizedSample = signalProcessor.AudioSampleWriter(samplesChunk[index]);
                        Buffer.BlockCopy(normalizedSample, 0, b, copyIndex, normalizedSample.Length);
                        copyIndex += normalizedSample.Length;
                    }
                }
                
                outputStream.Write(b, 0, b.Length);
            }

            return true;
        }
    }
}
