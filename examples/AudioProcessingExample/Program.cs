/*
 * Command-line demo of AudioSignalProcessor: one processor built from the given rate and sample
 * size prints the metrics of the file, then feeds the same open input stream to the normalizer and
 * the silence compressor, each writing its own file.
 */
using System;
using System.IO;
using Fennorio.CommonComponents.AudioProcessing;

// Usage: AudioProcessingExample <file.raw> <samplingRate> <bytesPerSample>
// Prints the signal metrics of a raw PCM file and writes <file>.normalized.raw and <file>.compressed.raw.
if (args.Length < 3)
{
    Console.WriteLine("Usage: AudioProcessingExample <file.raw> <samplingRate> <bytesPerSample>");
    return 1;
}

// uint.Parse throws on text that is not a non-negative whole number, so a bad rate or size ends
// the program with an exception.
AudioSignalProcessor processor = new AudioSignalProcessor(uint.Parse(args[1]), uint.Parse(args[2]));

using (FileStream input = File.OpenRead(args[0]))
{
    processor.MetricsAnalyzer.GetMetrics(input, out uint silenceThreshold, out uint averageSPL, out uint lowestSPL, out uint highestSPL, out bool normalize);
    Console.WriteLine($"Silence threshold {silenceThreshold} dB, average {averageSPL} dB, lowest {lowestSPL} dB, highest {highestSPL} dB, normalization suggested: {normalize}");

    // ChangeExtension with null strips the extension, so data.raw yields data.normalized.raw and
    // data.compressed.raw.
    string stem = Path.ChangeExtension(args[0], null);
    using (FileStream normalized = File.Create(stem + ".normalized.raw"))
    {
        processor.Normalizer.NormalizeSignal(input, normalized);
        Console.WriteLine($"{normalized.Name}: {normalized.Length} bytes");
    }
    using (FileStream compressed = File.Create(stem + ".compressed.raw"))
    {
        processor.SilenceCompressor.CompressSilences(input, compressed, silenceThreshold, 600);
        Console.WriteLine($"{compressed.Name}: {compressed.Length} bytes");
    }
}
return 0;
