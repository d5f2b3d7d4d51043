using System;
using Fennorio.CommonComponents.CommonAudio;

// Usage: CommonAudioExample <inputPercent> [outputPercent]
// Prints the input and output volumes, sets new ones, prints them again.
VolumeHelper.GetAudioSettings(out int? inVolume, out int? outVolume);
Console.WriteLine($"Input {inVolume}%, output {outVolume}%");

if (args.Length > 0)
{
    VolumeHelper.SetAudioSettings(int.Parse(args[0]), args.Length > 1 ? int.Parse(args[1]) : (int?)null);
    VolumeHelper.GetAudioSettings(out inVolume, out outVolume);
    Console.WriteLine($"Input {inVolume}%, output {outVolume}%");
}
