// Stand-in for WaveLib.AudioMixer, the Windows mixer-line library that VolumeHelper (part 002)
// uses before Vista. No registry serves it and it drives audio devices, so this plain replacement
// keeps one recording line (microphone) and one playback line (speakers) in memory, with only the
// members VolumeHelper uses. The lines are the machine's: every Mixers sees the same ones.
using System;
using System.Collections.Generic;

namespace WaveLib.AudioMixer
{
    public enum MIXERLINE_COMPONENTTYPE
    {
        DESTINATION_SPEAKERS = 0x4,
        DESTINATION_HEADPHONES = 0x5,
        SOURCE_LINE = 0x1002,
        SOURCE_MICROPHONE = 0x1003
    }

    public class Mixers
    {
        private static readonly Mixer recording = new Mixer(MIXERLINE_COMPONENTTYPE.SOURCE_MICROPHONE);
        private static readonly Mixer playback = new Mixer(MIXERLINE_COMPONENTTYPE.DESTINATION_SPEAKERS);

        public Mixers(bool load)
        {
        }

        public Mixer Recording => recording;
        public Mixer Playback => playback;
    }

    public class Mixer
    {
        internal Mixer(MIXERLINE_COMPONENTTYPE componentType)
        {
            Lines = new List<MixerLine> { new MixerLine(componentType) };
        }

        public List<MixerLine> Lines { get; }
    }

    public class MixerLine
    {
        private int volume;

        public MixerLine(MIXERLINE_COMPONENTTYPE componentType)
        {
            ComponentType = componentType;
            volume = VolumeMax / 2;
        }

        public MIXERLINE_COMPONENTTYPE ComponentType { get; }
        public bool ContainsVolume => true;
        public int VolumeMax => 65535;

        public int Volume
        {
            get { return volume; }
            set { volume = Math.Max(0, Math.Min(value, VolumeMax)); }
        }
    }
}
