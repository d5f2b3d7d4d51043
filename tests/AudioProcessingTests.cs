/*
 * xUnit checks of AudioSignalProcessor's metrics analyzer, normalizer and silence compressor on
 * PCM synthesized in memory at 8000 Hz. Append writes seconds of tone, offset and noise, Pcm joins
 * such pieces and rewinds, and Metrics runs the analyzer. Each test holds measured levels or
 * output lengths to bounds derived from the synthesized input, for 8-bit and 16-bit samples where
 * it takes a size.
 */
using System;
using System.IO;
using Fennorio.CommonComponents.AudioProcessing;
using Xunit;

namespace Fennorio.CommonComponents.Tests
{
    /// <summary>Jobs A1 to A3 of part 001, on PCM built here at 8000 Hz.</summary>
    public class AudioProcessingTests
    {
        private const int Rate = 8000;

        /// <summary>Samples as PCM: a tone of the given amplitude (0 gives silence) plus an offset and some noise.</summary>
        private static void Append(MemoryStream pcm, int bytesPerSample, double seconds, int amplitude, int offset = 0, int noise = 0)
        {
            // A fixed seed makes the noise the same on every call and every run, so the metrics
            // the asserts compare are repeatable.
            Random random = new Random(7);
            for (int i = 0; i < (int)(seconds * Rate); i++)
            {
                int value = offset + (int)(amplitude * Math.Sin(2 * Math.PI * 440 * i / Rate)) + (noise > 0 ? random.Next(-noise, noise + 1) : 0);
                // 8-bit PCM is unsigned with silence at 128, so a value of 0 is written as 128;
                // 16-bit values go out as two bytes in the machine's byte order.
                if (bytesPerSample == 1) pcm.WriteByte((byte)(value + 128));
                else pcm.Write(BitConverter.GetBytes((short)value), 0, 2);
            }
        }

        private static MemoryStream Pcm(int bytesPerSample, params Action<MemoryStream>[] parts)
        {
            MemoryStream pcm = new MemoryStream();
            foreach (Action<MemoryStream> part in parts) part(pcm);
            pcm.Position = 0;
            return pcm;
        }

        /// <summary>
        /// The returned array holds, in order, threshold, average, lowest and highest, which the
        /// tests read as m[0] to m[3].
        /// </summary>
        private static uint[] Metrics(int bytesPerSample, Stream pcm, out bool normalize)
        {
            AudioSignalProcessor processor = new AudioSignalProcessor(Rate, (uint)bytesPerSample);
            Assert.True(processor.MetricsAnalyzer.GetMetrics(pcm, out uint threshold, out uint average, out uint lowest, out uint highest, out normalize));
            return new[] { threshold, average, lowest, highest };
        }

        [Fact]
        public void A1_MetricsSeparateNoiseFromToneAndSpotDcOffset()
        {
            // One second of noise within ±30 followed by one second of a tone of amplitude 10000.
            uint[] m = Metrics(2, Pcm(2, s => Append(s, 2, 1, 0, noise: 30), s => Append(s, 2, 1, 10000)), out bool normalize);

            // The lowest level is the noise's and the highest the tone's: the threshold falls
            // between them and the average on the tone.
            Assert.True(m[2] < m[0] && m[0] < m[3]);
            Assert.InRange((int)m[1], (int)m[3] - 2, (int)m[3]);
            Assert.False(normalize);

            // A tone of amplitude 1000 riding on an offset of 5000 is expected to trigger the
            // normalization suggestion.
            Metrics(2, Pcm(2, s => Append(s, 2, 1, 1000, offset: 5000)), out normalize);
            Assert.True(normalize);
        }

        [Fact]
        public void A1_EightBitSilenceAt128IsQuieterThanAQuietTone()
        {
            // Index 3 is the highest level: a run of constant 128 bytes must measure 0.
            uint silence = Metrics(1, Pcm(1, s => Append(s, 1, 1, 0)), out bool normalize)[3];
            uint tone = Metrics(1, Pcm(1, s => Append(s, 1, 1, 20)), out _)[3];

            Assert.Equal(0u, silence);
            Assert.True(tone > silence);
            Assert.False(normalize);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void A2_NormalizeRemovesDcOffsetAndKeepsLength(int bytesPerSample)
        {
            // The offset is half the amplitude: 25 on 50 for 8-bit, 2500 on 5000 for 16-bit; 8-bit
            // peaks reach 75 + 128 = 203, still inside a byte.
            int amplitude = bytesPerSample == 1 ? 50 : 5000, offset = amplitude / 2;
            MemoryStream input = Pcm(bytesPerSample, s => Append(s, bytesPerSample, 1, amplitude, offset));
            MemoryStream output = new MemoryStream();

            Assert.True(new AudioSignalProcessor(Rate, (uint)bytesPerSample).Normalizer.NormalizeSignal(input, output));

            Assert.Equal(input.Length, output.Length);
            byte[] bytes = output.ToArray();
            long sum = 0;
            int max = 0;
            for (int i = 0; i < bytes.Length; i += bytesPerSample)
            {
                int value = bytesPerSample == 1 ? bytes[i] - 128 : BitConverter.ToInt16(bytes, i);
                sum += value;
                max = Math.Max(max, Math.Abs(value));
            }
            // The mean after normalizing must be within a twentieth of the amplitude (±2 for
            // 8-bit, ±250 for 16-bit), and the peak within 90% to 110% of it (45 to 55, or 4500 to
            // 5500).
            Assert.InRange(sum / (bytes.Length / bytesPerSample), -amplitude / 20, amplitude / 20);
            Assert.InRange(max, amplitude * 9 / 10, amplitude * 11 / 10);
        }

        [Theory]
        [InlineData(1, 40)]
        [InlineData(2, 10000)]
        public void A3_CompressDropsLongSilencesAndKeepsShortOnes(int bytesPerSample, int amplitude)
        {
            SilenceCompressor compressor = new AudioSignalProcessor(Rate, (uint)bytesPerSample).SilenceCompressor;
            // Bytes in one second of audio: 8000 for 8-bit, 16000 for 16-bit.
            long second = Rate * bytesPerSample;

            MemoryStream output = new MemoryStream();
            // The input is 4 s: a tone, 2 s of silence, a tone; keeping both tones and at most one
            // second of the gap gives between 2 and 3 seconds of bytes.
            Assert.True(compressor.CompressSilences(Pcm(bytesPerSample, s => Append(s, bytesPerSample, 1, amplitude), s => Append(s, bytesPerSample, 2, 0), s => Append(s, bytesPerSample, 1, amplitude)), output, 10, 600));
            Assert.InRange(output.Length, 2 * second, 3 * second);

            output = new MemoryStream();
            // A 0.3 s gap must survive almost whole: the output keeps at least 0.25 s of it and is
            // no longer than the 2.3 s of input.
            Assert.True(compressor.CompressSilences(Pcm(bytesPerSample, s => Append(s, bytesPerSample, 1, amplitude), s => Append(s, bytesPerSample, 0.3, 0), s => Append(s, bytesPerSample, 1, amplitude)), output, 10, 600));
            Assert.InRange(output.Length, 2 * second + second / 4, (long)(2.3 * second));
        }

        [Fact]
        public void UnsupportedFormatsThrowAndBadStreamsReturnFalse()
        {
            // 0-byte and 3-byte samples and a zero rate are rejected at construction.
            Assert.Throws<ArgumentException>(() => new AudioSignalProcessor(Rate, 0));
            Assert.Throws<ArgumentException>(() => new AudioSignalProcessor(Rate, 3));
            Assert.Throws<ArgumentException>(() => new AudioSignalProcessor(0, 2));

            AudioSignalProcessor processor = new AudioSignalProcessor(Rate, 2);
            MemoryStream output = new MemoryStream();
            // Null and failing streams make each method return false instead of throwing.
            Assert.False(processor.MetricsAnalyzer.GetMetrics(null, out _, out _, out _, out _, out _));
            Assert.False(processor.Normalizer.NormalizeSignal(null, output));
            Assert.False(processor.SilenceCompressor.CompressSilences(null, output, 10, 600));
            // With 49 as the last argument, compressing a valid tone is expected to fail.
            Assert.False(processor.SilenceCompressor.CompressSilences(Pcm(2, s => Append(s, 2, 1, 100)), output, 10, 49));

            Assert.False(processor.MetricsAnalyzer.GetMetrics(new FailingStream(), out _, out _, out _, out _, out _));
            Assert.False(processor.Normalizer.NormalizeSignal(new FailingStream(), output));
            Assert.False(processor.SilenceCompressor.CompressSilences(new FailingStream(), output, 10, 600));
        }

        /// <summary>A readable stream whose reads fail, as a device that goes away would.</summary>
        private sealed class FailingStream : MemoryStream
        {
            /// <summary>
            /// 100 zero bytes make the stream readable with a non-zero length, so only the Read
            /// override causes the failure.
            /// </summary>
            public FailingStream() : base(new byte[100]) { }

            public override int Read(byte[] buffer, int offset, int count) => throw new IOException("device lost");
        }
    }
}
