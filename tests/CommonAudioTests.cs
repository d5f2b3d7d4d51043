/*
 * Exercises the volume helper's Core Audio path against a device list that the tests fill
 * themselves, then checks the device and session objects directly after each read or write through
 * VolumeHelper. The constructor resets the shared enumerator to one render device and two capture
 * devices at known levels. Each test therefore starts from speakers at 0.8, microphone at 0.6 and
 * headset at 0.3. The last test reaches the mixer path's private percentage reader by reflection,
 * because that path cannot run here.
 */
using System.Linq;
using System.Reflection;
using CoreAudioApi;
using Fennorio.CommonComponents.CommonAudio;
using WaveLib.AudioMixer;
using Xunit;

namespace Fennorio.CommonComponents.Tests
{
    /// <summary>Jobs V1 and V2 of part 002, on the Core Audio stand-in (the branch that runs on this OS).</summary>
    public class CommonAudioTests
    {
        /// <summary>
        /// The only render device. The tests expect output reads and writes to land on it, or on a
        /// session it holds.
        /// </summary>
        private readonly MMDevice speakers = new MMDevice(EDataFlow.eRender);
        /// <summary>
        /// Two capture devices, so the tests can tell reading only the first microphone (0.6) apart
        /// from writing to every one.
        /// </summary>
        private readonly MMDevice microphone = new MMDevice(EDataFlow.eCapture);
        private readonly MMDevice headset = new MMDevice(EDataFlow.eCapture);

        public CommonAudioTests()
        {
            // Devices is static and outlives each test instance, so it is emptied before
            // refilling. The add order matters because reads take the microphone's 0.6, not the
            // headset's 0.3.
            MMDeviceEnumerator.Devices.Clear();
            MMDeviceEnumerator.Devices.AddRange(new[] { speakers, microphone, headset });
            // Levels are scalars from 0 to 1 and the helper reports percents, so 0.8 reads back as
            // 80.
            speakers.AudioEndpointVolume.MasterVolumeLevelScalar = 0.8f;
            microphone.AudioEndpointVolume.MasterVolumeLevelScalar = 0.6f;
            headset.AudioEndpointVolume.MasterVolumeLevelScalar = 0.3f;
        }

        [Fact]
        public void V1_GetReadsFirstMicrophoneAndDefaultSpeakersOrOwnSession()
        {
            // With no sessions on the speakers, output comes from the endpoint level and input
            // from the first capture device only.
            Assert.True(VolumeHelper.GetAudioSettings(out int? inVolume, out int? outVolume));
            Assert.Equal(60, inVolume);
            Assert.Equal(80, outVolume);

            // A session whose identifier names the program's own executable inside a longer path.
            // Once it exists, output is read from its volume (0.25 gives 25) instead of the
            // endpoint's 0.8.
            speakers.AudioSessionManager.Sessions.Add(new AudioSessionControl(@"{0.0.0}|\Device\HarddiskVolume2\Apps\SMIACore.exe%b{1}"));
            speakers.AudioSessionManager.Sessions[0].SimpleAudioVolume.MasterVolume = 0.25f;
            VolumeHelper.GetAudioSettings(out inVolume, out outVolume);
            Assert.Equal(25, outVolume);
        }

        [Fact]
        public void V2_SetChangesEveryMicrophoneAndTheDeviceWithItsMuteFlag()
        {
            // A session of some other program, so the endpoint must be changed and this session
            // left alone.
            speakers.AudioSessionManager.Sessions.Add(new AudioSessionControl("other.exe"));
            // 45 and 20 percent become scalars 0.45 and 0.2, and true asks for mute.
            VolumeHelper.SetAudioSettings(45, 20, true);

            Assert.Equal(0.45f, microphone.AudioEndpointVolume.MasterVolumeLevelScalar);
            Assert.Equal(0.45f, headset.AudioEndpointVolume.MasterVolumeLevelScalar);
            Assert.Equal(0.2f, speakers.AudioEndpointVolume.MasterVolumeLevelScalar);
            Assert.True(speakers.AudioEndpointVolume.Mute);
            // The unrelated session keeps its default volume of 1.
            Assert.Equal(1f, speakers.AudioSessionManager.Sessions[0].SimpleAudioVolume.MasterVolume);
            VolumeHelper.GetAudioSettings(out int? inVolume, out int? outVolume);
            Assert.Equal(45, inVolume);
            Assert.Equal(20, outVolume);
        }

        [Fact]
        public void V2_SetChangesOwnSessionsOnlyAndMuteNeedsHardwareSupport()
        {
            // Lower case with a short path: the expected match ignores case and the folder part.
            AudioSessionControl own = new AudioSessionControl(@"\Apps\smiacore.exe");
            speakers.AudioSessionManager.Sessions.Add(own);
            // A null input level leaves every microphone alone. With an own session present, only
            // that session changes, so the endpoint level and mute stay as they were.
            VolumeHelper.SetAudioSettings(null, 40, true);
            Assert.Equal(0.4f, own.SimpleAudioVolume.MasterVolume);
            Assert.Equal(0.8f, speakers.AudioEndpointVolume.MasterVolumeLevelScalar);
            Assert.False(speakers.AudioEndpointVolume.Mute);
            Assert.Equal(0.6f, microphone.AudioEndpointVolume.MasterVolumeLevelScalar);

            speakers.AudioSessionManager.Sessions.Clear();
            // With the session gone, the endpoint is written again. Hardware that reports volume
            // support only gets no mute, even though true is passed.
            speakers.AudioEndpointVolume.HardwareSupport = EEndpointHardwareSupport.Volume;
            VolumeHelper.SetAudioSettings(null, 40, true);
            Assert.Equal(0.4f, speakers.AudioEndpointVolume.MasterVolumeLevelScalar);
            Assert.False(speakers.AudioEndpointVolume.Mute);
        }

        [Fact]
        public void NoActiveRenderDeviceLeavesEverythingAlone()
        {
            // With the only render device unplugged, a read still returns true but yields no
            // values, and a write touches neither the microphone nor the speakers.
            speakers.State = EDeviceState.DEVICE_STATE_UNPLUGGED;

            Assert.True(VolumeHelper.GetAudioSettings(out int? inVolume, out int? outVolume));
            Assert.Null(inVolume);
            Assert.Null(outVolume);
            VolumeHelper.SetAudioSettings(10, 10);
            Assert.Equal(0.6f, microphone.AudioEndpointVolume.MasterVolumeLevelScalar);
            Assert.Equal(0.8f, speakers.AudioEndpointVolume.MasterVolumeLevelScalar);
        }

        [Fact]
        public void MixerLevelReadsBackAsItWasSet()
        {
            // The mixer branch runs only before Vista, so its read is called directly on a line
            // set the way SetAudioSettings sets it.
            MethodInfo volumePercentage = typeof(VolumeHelper).GetMethod("VolumePercentage", BindingFlags.NonPublic | BindingFlags.Static);
            MixerLine line = new Mixers(true).Recording.Lines.First();

            // Each percent is stored the way the setter computes it (maximum / 100 * percent,
            // truncated) and must read back unchanged for all 101 values. For example, with a
            // maximum of 65535, 1 percent is stored as 655 and must still read as 1.
            for (int percent = 0; percent <= 100; percent++)
            {
                line.Volume = (int)((line.VolumeMax / 100.0) * percent);
                Assert.Equal(percent, volumePercentage.Invoke(null, new object[] { line }));
            }
        }
    }
}
