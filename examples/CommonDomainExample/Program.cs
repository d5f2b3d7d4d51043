/*
 * Round-trips audio through WaveFile: two synthetic 16-bit mono tones are wrapped into WAV files,
 * merged into a third, which is then read back by path for its format and as a stream for its data
 * chunk; a failed merge exits with 1.
 */
using System;
using System.IO;
using Fennorio.CommonComponents.CommonDomain.WindowsMultimediaServices;

// Writes two small WAV files from PCM, merges them with WaveFile.MergeWaveFiles and prints the
// merged file's format and length. Usage: CommonDomainExample [folder]
internal static class Program
{
    private static int Main(string[] args)
    {
        string folder = args.Length > 0 ? args[0] : Path.GetTempPath();
        WaveFile.WAVEFORMATEX format = new WaveFile.WAVEFORMATEX(8000, 16, 1);
        string[] parts = { Path.Combine(folder, "part1.wav"), Path.Combine(folder, "part2.wav") };

        for (int i = 0; i < parts.Length; i++)
        {
            // Half a second of a tone, a different pitch for each part.
            MemoryStream pcm = new MemoryStream();
            BinaryWriter samples = new BinaryWriter(pcm);
            // 4000 samples of 2 bytes give 8000 bytes of PCM per part; the amplitude 8000 stays
            // well inside the 16-bit range of ±32767, and part 2 plays at 880 Hz.
            for (int n = 0; n < 4000; n++)
            {
                samples.Write((short)(8000 * Math.Sin(2 * Math.PI * 440 * (i + 1) * n / 8000)));
            }
            // Rewound so Generate reads the samples from the start.
            pcm.Position = 0;

            using (FileStream wav = File.Create(parts[i]))
            {
                WaveFile.Generate(wav, pcm, format, null);
                Console.WriteLine("{0}: {1} bytes", parts[i], wav.Length);
            }
        }

        string mergedFile = Path.Combine(folder, "merged.wav");
        // The using block closes the merged file before ExtractWaveFormat opens it again by path.
        using (FileStream merged = File.Create(mergedFile))
        {
            if (!WaveFile.MergeWaveFiles(merged, parts))
            {
                Console.WriteLine("The merge failed.");
                return 1;
            }
        }

        WaveFile.WAVEFORMATEX mergedFormat = WaveFile.ExtractWaveFormat(mergedFile);
        using (FileStream merged = File.OpenRead(mergedFile))
        {
            // The value returned for the data chunk is printed as the audio byte count and divided
            // by the format's byte rate to give seconds.
            int dataLength = WaveFile.LocateChunk(merged, "data");
            Console.WriteLine("{0}: format {1}, {2} Hz, {3} bits, {4} channel(s); {5} bytes, {6} of audio ({7:0.00} s)",
                mergedFile, mergedFormat.wFormatTag, mergedFormat.nSamplesPerSec, mergedFormat.wBitsPerSample, mergedFormat.nChannels,
                merged.Length, dataLength, dataLength / (double)mergedFormat.nAvgBytesPerSec);
        }
        return 0;
    }
}
