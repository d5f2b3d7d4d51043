// Stand-in for CoreAudioApi, the Windows Core Audio endpoint library that VolumeHelper (part 002)
// calls. No registry serves it and it drives audio devices, so this plain replacement keeps the
// machine's endpoints, their levels, mute flags and audio sessions in memory, with only the
// members VolumeHelper uses. Devices lists the endpoints; a test may change it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace CoreAudioApi
{
    public enum EDataFlow { eRender, eCapture, eAll }

    [Flags]
    public enum EDeviceState { DEVICE_STATE_ACTIVE = 1, DEVICE_STATE_DISABLED = 2, DEVICE_STATE_NOTPRESENT = 4, DEVICE_STATE_UNPLUGGED = 8 }

    public enum ERole { eConsole, eMultimedia, eCommunications }

    [Flags]
    public enum EEndpointHardwareSupport { Volume = 1, Mute = 2, Meter = 4 }

    public class MMDeviceEnumerator
    {
        /// <summary>The machine's endpoints; the first active one of a flow is its default device.</summary>
        public static readonly List<MMDevice> Devices = new List<MMDevice> { new MMDevice(EDataFlow.eRender), new MMDevice(EDataFlow.eCapture) };

        public List<MMDevice> EnumerateAudioEndPoints(EDataFlow dataFlow, EDeviceState stateMask)
        {
            return Devices.Where(d => (dataFlow == EDataFlow.eAll || d.DataFlow == dataFlow) && (d.State & stateMask) != 0).ToList();
        }

        public MMDevice GetDefaultAudioEndpoint(EDataFlow dataFlow, ERole role)
        {
            MMDevice device = EnumerateAudioEndPoints(dataFlow, EDeviceState.DEVICE_STATE_ACTIVE).FirstOrDefault();
            if (device == null) throw new InvalidOperationException("Element not found.");
            return device;
        }
    }

    public class MMDevice
    {
        public MMDevice(EDataFlow dataFlow)
        {
            DataFlow = dataFlow;
        }

        public EDataFlow DataFlow { get; }
        public EDeviceState State { get; set; } = EDeviceState.DEVICE_STATE_ACTIVE;
        public AudioEndpointVolume AudioEndpointVolume { get; } = new AudioEndpointVolume();
        public AudioSessionManager AudioSessionManager { get; } = new AudioSessionManager();
    }

    public class AudioEndpointVolume
    {
        public float MasterVolumeLevelScalar { get; set; } = 0.5f;
        public bool Mute { get; set; }
        public EEndpointHardwareSupport HardwareSupport { get; set; } = EEndpointHardwareSupport.Volume | EEndpointHardwareSupport.Mute;
    }

    public class AudioSessionManager
    {
        public List<AudioSessionControl> Sessions { get; } = new List<AudioSessionControl>();
    }

    public class AudioSessionControl
    {
        public AudioSessionControl(string sessionIdentifier)
        {
            SessionIdentifier = sessionIdentifier;
        }

        public string SessionIdentifier { get; }
        public SimpleAudioVolume SimpleAudioVolume { get; } = new SimpleAudioVolume();
    }

    public class SimpleAudioVolume
    {
        public float MasterVolume { get; set; } = 1f;
    }
}
