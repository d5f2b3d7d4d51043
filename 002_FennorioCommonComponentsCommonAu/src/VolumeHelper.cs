using System;
using System.Linq;
using CoreAudioApi;
using System.Diagnostics;
using WaveLib.AudioMixer;

namespace Fennorio.CommonComponents.CommonAudio
{
    /// <summary>
    /// This is a helper class for Setting and getting the Audio Volume (both input and output).
    /// All volumes are read or set as percentages (i.e value should always between 0 and 100).
    /// </summary>
    public static class VolumeHelper
    {
        #region Constants

        private const int MIXERLINE_COMPONENTTYPE_SRC_MICROPHONE = 0x1003;

        #endregion // Constants

        #region Public Methods

        /// <summary>
        /// Set the volume percentage based on the arguments.
        /// </summary>
        /// <param name="inVolumeMaster">Volume percentage to set input</param>
        /// <param name="outVolumeMaster">Volume percentage to set output</param>
        /// <param name="muteIfNotFound">Whether mute if an audio session cannot be found</param>
        public static void SetAudioSettings(int? inVolumeMaster, int? outVolumeMaster = null, bool muteIfNotFound = false)
        {
            // Any failure ends the whole call, so input may already be set when output fails. The
            // error is only traced and never reported to the caller.
            try
            {
                //older than vista os

                if (Environment.OSVersion.Version.Major < 6)
                {
                    Mixers mixers = new Mixers(true);

                    if (inVolumeMaster != null)
                    {
                        foreach (MixerLine line in mixers.Recording.Lines)
                        {
                            if (line.IsInput() && line.ContainsVolume)
                            {
                                // mixer line value range: 0 - 65535
                                line.Volume = (int)((line.VolumeMax / 100.0) * inVolumeMaster.Value);
                            }
                        }
                    }
                    if (outVolumeMaster != null)
                    {
                        foreach (MixerLine line in mixers.Playback.Lines)
                        {
                            if (line.IsOutput() && line.ContainsVolume)
                            {
                                // mixer line value range: 0 - 65535
                                line.Volume = (int)((line.VolumeMax / 100.0) * outVolumeMaster.Value);
                            }
                        }
                    }
                }
                else
                {
                    MMDeviceEnumerator devEnum = new MMDeviceEnumerator();

                    // Both output and input are skipped when there is no active render device, so
                    // a machine with only a microphone gets no change.
                    if (devEnum.EnumerateAudioEndPoints(EDataFlow.eRender, EDeviceState.DEVICE_STATE_ACTIVE).Count > 0)
                    {
                        if (outVolumeMaster != null)
                        {
                            var dataFlow = EDataFlow.eRender;
                            var role = ERole.eMultimedia;

                            MMDevice defaultDevice = devEnum.GetDefaultAudioEndpoint(dataFlow, role);
                            bool defaultDeviceFound = false;
                            for (int i = 0; i < defaultDevice.AudioSessionManager.Sessions.Count; i++)
                            {
                                AudioSessionControl session = defaultDevice.AudioSessionManager.Sessions[i];
                                if (session.SessionIdentifier.ToLower().Contains("smiacore.exe"))
                                {
                                    defaultDeviceFound = true;
                                    // Session volume is a scalar from 0.0 to 1.0, so the
                                    // percentage is divided by 100; for example, 40 gives 0.4.
                                    // Every matching session is set, not just the first one.
                                    session.SimpleAudioVolume.MasterVolume = outVolumeMaster.Value / 100f;
                                }
                            }

                            // The endpoint is only adjusted when no matching session exists on the
                            // default multimedia render device. In that case the whole device
                            // volume changes, not just this application's.
                            if (!defaultDeviceFound)
                            {
                                defaultDevice.AudioEndpointVolume.MasterVolumeLevelScalar = outVolumeMaster.Value / 100f;


                                if (defaultDevice.AudioEndpointVolume.HardwareSupport.HasFlag(EEndpointHardwareSupport.Mute))
                                {
                                    // This sets mute to the flag value in both cases. When
                                    // muteIfNotFound is false, an endpoint that is already muted
                                    // gets unmuted. This only runs when the hardware reports mute
                                    // support.
                                    defaultDevice.AudioEndpointVolume.Mute = muteIfNotFound;
                                }
                            }
                        }

                        if (inVolumeMaster != null)
                        {
                            var captureCol = devEnum.EnumerateAudioEndPoints(EDataFlow.eCapture, EDeviceState.DEVICE_STATE_ACTIVE);
                            for (int i = 0; i < captureCol.Count; i++)
                            {
                                // All active capture endpoints get the same level, while reading
                                // the level back only looks at the first one.
                                captureCol[i].AudioEndpointVolume.MasterVolumeLevelScalar = inVolumeMaster.Value / 100f;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Trace.TraceError(e.Message);
            }
        }

        /// <summary>
        /// Get the current volume percentage and store them in the arguments.
        /// </summary>
        /// <param name="inVolume">current input volume percentage</param>
        /// <param name="outVolume">current output volume percentage</param>
        /// <returns>returns <b>false</b> if an error occurs; else <b>true</b></returns>
        public static bool GetAudioSettings(out int? inVolume, out int? outVolume)
        {
            bool returnValue;
            inVolume = null;
            outVolume = null;

            try
            {
                if (Environment.OSVersion.Version.Major < 6) //#define WINDOWS_VISTA 6
                {
                    Mixers mixers = new Mixers(true);

                    //get mic volume
                    foreach (MixerLine line in mixers.Recording.Lines)
                    {
                        // The inVolume == null check is redundant with the break, but it keeps the
                        // first match either way.
                        if (line.IsInput() && line.ContainsVolume && inVolume == null)
                        {
                            inVolume = line.VolumePercentage(); //take the first one that mach
                            break;
                        }
                    }

                    //get volume playback for speakers only if mic is found
                    foreach (MixerLine line in mixers.Playback.Lines)
                    {
                        // Output is read only when an input line was found, and the last matching
                        // output line wins.
                        if (line.IsOutput() && line.ContainsVolume && inVolume != null)
                        {
                            outVolume = line.VolumePercentage();
                        }
                    }
                }
                else
                {
                    MMDeviceEnumerator captureDev = new MMDeviceEnumerator();
                    var renderDevices = captureDev.EnumerateAudioEndPoints(EDataFlow.eRender, EDeviceState.DEVICE_STATE_ACTIVE);

                    // With no active render device, both outputs stay null and the method still
                    // returns true.
                    if (renderDevices.Count > 0)
                    {
                        try
                        {
                            MMDevice currentDevice =
                                captureDev.GetDefaultAudioEndpoint(EDataFlow.eRender, ERole.eMultimedia);

                            bool defaultDeviceFound = false;
                            for (int i = 0; i < currentDevice.AudioSessionManager.Sessions.Count; i++)
                            {
                                AudioSessionControl session = currentDevice.AudioSessionManager.Sessions[i];
                                if (session.SessionIdentifier.ToLower().Contains("smiacore.exe"))
                                {
                                    defaultDeviceFound = true;
                                    // Rounded with Convert.ToInt32 (banker's rounding), so 0.455 *
                                    // 100 can come back as 45 or 46 depending on float error. The
                                    // last matching session wins.
                                    outVolume = Convert.ToInt32(session.SimpleAudioVolume.MasterVolume * 100);
                                }
                            }

                            if (!defaultDeviceFound)
                            {
                                outVolume = Convert.ToInt32(currentDevice.AudioEndpointVolume.MasterVolumeLevelScalar * 100);
                            }

                            var microphoneDevices = captureDev.EnumerateAudioEndPoints(EDataFlow.eCapture, EDeviceState.DEVICE_STATE_ACTIVE);
                            if (microphoneDevices.Count > 0)
                            {
                                // Only the first active capture endpoint is reported. If none
                                // exists, inVolume stays null even though the method returns true.
                                inVolume = Convert.ToInt32(microphoneDevices[0].AudioEndpointVolume.MasterVolumeLevelScalar * 100);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures here are logged and the method returns false, with
                            // whatever values were set before the error.
                            Trace.TraceError(ex.ToString());
                            return false;
                        }
                    }
                }
                returnValue = true;
            }
            catch (Exception ex)
            {
                returnValue = false;
                Trace.TraceError(ex.Message);
            }
            return returnValue;
        }

        #endregion // Public Methods

        #region Private Methods

        /// <summary>
        /// Checks if the mixer line is input or not.
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private static bool IsInput(this MixerLine line)
        {
            // The microphone component type is compared as a raw number because it is kept in a
            // local constant rather than taken from the enum.
            return ((int)line.ComponentType == MIXERLINE_COMPONENTTYPE_SRC_MICROPHONE ||
                line.ComponentType == MIXERLINE_COMPONENTTYPE.SOURCE_LINE);
        }

        /// <summary>
        /// Checks if the mixer line is output or not.
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private static bool IsOutput(this MixerLine line)
        {
            return (line.ComponentType == MIXERLINE_COMPONENTTYPE.DESTINATION_HEADPHONES ||
                line.ComponentType == MIXERLINE_COMPONENTTYPE.DESTINATION_SPEAKERS);
        }

        /// <summary>
        /// Volume in percents
        /// </summary>
        /// <param name="line">Current mixer line</param>
        /// <returns>Current volume in percentage</returns>
        private static int VolumePercentage(this MixerLine line)
        {
            // Rounds to the nearest percent: SetAudioSettings already truncated the line value, so a
            // level set to 45 reads back as 45. A line whose VolumeMax is 0 gives NaN or infinity,
            // and the cast of that result is unspecified.
            return (int)Math.Round(((double)line.Volume / (double)line.VolumeMax) * 100);
        }

        #endregion // Private Methods
    }
}
