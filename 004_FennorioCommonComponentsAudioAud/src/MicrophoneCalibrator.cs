using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

using Fennorio.CommonComponents.CommonAudio;

namespace Fennorio.CommonComponents.Audio.AudioWizard
{
    /// <summary>
    /// Event which fires when the record level is updated and we need to change the UI.
    /// </summary>
    public delegate void RecordLevelChangeEventHandler(object sender, RecordLevelEventArgs e);

    /// <summary>
    /// Helper class to calibrate the audio record level, in order to provide a consitent input at any given time.
    /// </summary>
    public class MicrophoneCalibrator : IDisposable
    {
        /// <summary>
        /// Amount of sound data, in milliseconds, to buffer between each input read.
        /// </summary>
        public const int BufferDuration = 100;

        /// <summary>
        /// Amount of seconds to wait before determining if microphone is muted.
        /// </summary>
        public const int SecondsBeforeFailure = 15;

        /// <summary>
        /// Target SPL to calibrate the record level towards.
        /// </summary>
        public static int GoalSPL = Properties.Settings.Default.GoalSPL;

        /// <summary>
        /// The new SPL must differ from the current SPL by this amount before we make adjustments.
        /// </summary>
        public const int DeltaSPLThreshold = 9;
        
        /// <summary>
        /// The amount of variation in SPL we are willing to tolerate before re-adjusting the microphone level.
        /// </summary>
        public const int AcceptableSPLVariation = 5;

        /// <summary>
        /// Time in miliseconds between each microphone data check.
        /// </summary>
        private const int DispatcherLoopFrequency = 10;

        /// <summary>
        /// Maximum size of the microphone data buffer.
        /// </summary>
        private const int MaxBufferSize = 44100;

        private AudioProcessing.AudioSignalProcessor audioProcessor;
        private List<SoundInformation> packetsWithSound;
        private int silencePacketsCount;
        private CalibrationResult result;
        private bool isDisposed;
        private DispatcherTimer microphoneMutedTimer;
        /// <summary>
        /// Sound gathered from the microphone until it holds a whole BufferDuration.
        /// </summary>
        private byte[] data = new byte[MaxBufferSize];
        private int count;

        /// <summary>
        /// Event thrown when the amount of sound detected should change.
        /// </summary>
        public event RecordLevelChangeEventHandler OnRecordLevelChange;

        /// <summary>
        /// Event thrown when the result of the calibration changes.
        /// </summary>
        public event EventHandler OnCalibrationResultChanged;

        /// <summary>
        /// Microphone instance associated with this calibrator.
        /// </summary>
        public Microphone Microphone { get; private set; }

        /// <summary>
        /// Maximum SPL possible from a microphone.
        /// </summary>
        public double MaximumSPL { get { return this.audioProcessor.MaximumSPL; } }

        /// <summary>
        /// Determines if debug statistics should be reported.
        /// </summary>
        public bool DebugMode { get; private set; }

        /// <summary>
        /// Result of the currently running microphone test.
        /// </summary>
        public CalibrationResult Result
        {
            get { return result; }
            private set
            {
                result = value;
                if (OnCalibrationResultChanged != null)
                {
                    OnCalibrationResultChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// A packet whose SignalSPL, as a percentage of MaximumSPL, is below this level counts as
        /// silence.
        /// </summary>
        public int minimumVolumeLevel = Properties.Settings.Default.MinimumVolumeLevel;
        /// <summary>
        /// This is the starting record level applied by Start, which resets it. It is only ever
        /// lowered, with a floor of zero.
        /// </summary>
        private uint currentMicLevel = 100;
        /// <summary>
        /// A value of -1 means no lowering has happened yet. Counting starts after the first
        /// lowering. Success follows once maxNoCalibrations sound packets pass without another
        /// lowering. If the signal never exceeds GoalSPL, success never comes and the muted timer
        /// decides.
        /// </summary>
        private int noCalibrationCounter = -1;
        private int maxNoCalibrations = Properties.Settings.Default.MaxNoCalibrations;

        /// <summary>
        /// Create a new instance.
        /// </summary>
        public MicrophoneCalibrator()
        {
            try
            {
                Application.Current.Exit += new ExitEventHandler(Current_Exit);
                // FNA raises BufferReady only while FrameworkDispatcher.Update is pumped. This
                // thread posts it to the captured context every 10 ms, so the constructor must run
                // on the UI thread.
                Thread dispatcherThread = new Thread(FrameworkDispatcherLoop)
                {
                    Priority = ThreadPriority.BelowNormal
                };
                dispatcherThread.Start(SynchronizationContext.Current);

                this.DebugMode = Properties.Settings.Default.DebugMode;
                this.Microphone = Microphone.Default;
                this.Microphone.BufferDuration = TimeSpan.FromMilliseconds(BufferDuration);

                uint sampleRate = (uint)Microphone.SampleRate;
                // This gives bytes per sample. For example, 16-bit mono at 16000 Hz fills 3200
                // bytes in 100 ms, which is 32000 bytes/s, divided by 16000 gives 2.
                uint size = (uint)(Microphone.GetSampleSizeInBytes(Microphone.BufferDuration) / (BufferDuration / 1000d) / sampleRate);
                audioProcessor = new AudioProcessing.AudioSignalProcessor(sampleRate, size);
            }
            catch (Exception)
            {
                // No subscriber is attached yet during construction, so this Error is raised to no
                // one.
                Result = CalibrationResult.Error;
            }
        }

        /// <summary>
        /// Initialize all variables.
        /// </summary>
        private void Initialize()
        {
            silencePacketsCount = 0;
            count = 0;
            // A new run calibrates from the full level again, as on the first Start.
            currentMicLevel = 100;
            noCalibrationCounter = -1;
            packetsWithSound = new List<SoundInformation>();
            // Raises a change to None, which the main window's switch ignores.
            Result = CalibrationResult.None;
        }

        /// <summary>
        /// Start the calibrator.
        /// </summary>
        public void Start()
        {
            try
            {
                this.Initialize();
                this.Microphone.BufferReady += new EventHandler<EventArgs>(microphone_BufferReady);
                // The starting level is applied before capture, so the first packets are measured
                // at it.
                VolumeHelper.SetAudioSettings((int)this.currentMicLevel);
                this.Microphone.Start();

                this.microphoneMutedTimer = new DispatcherTimer();
                // The timer fires once after 15 s and only turns a still-None result into
                // MicrophoneMuted.
                this.microphoneMutedTimer.Interval = new TimeSpan(0, 0, SecondsBeforeFailure);
                this.microphoneMutedTimer.Tick += new EventHandler(microphoneMutedTimer_Elapsed);
                this.microphoneMutedTimer.Start();
            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
                Result = CalibrationResult.Error;
            }
        }

        /// <summary>
        /// Stop the calibrator.
        /// </summary>
        /// <exception cref="Exception">If an error occurs.</exception>
        public void Stop()
        {
            try
            {
                // Only NoMicrophoneConnectedException is caught here; other exceptions reach the
                // caller.
                if (this.Microphone.State == MicrophoneState.Started)
                {
                    this.Microphone.Stop();
                    this.Microphone.BufferReady -= new EventHandler<EventArgs>(microphone_BufferReady);
                    this.microphoneMutedTimer.Stop();
                }
            }
            catch (NoMicrophoneConnectedException e)
            {
                Debug.WriteLine(e);
                Result = CalibrationResult.Error;
            }
        }

        private SoundInformation ProcessBuffer(byte[] buffer, int count)
        {
            // Only the first count bytes hold new data; the rest of the buffer is ignored.
            MemoryStream stream = new MemoryStream(buffer, 0, count);
            SoundInformation info = this.CreateFromBuffer(stream);

            // Raw metrics are rescaled to a rounded percentage of MaximumSPL. For example, with
            // MaximumSPL 1000 a raw 456 becomes 46.
            info.SilenceLevel = info.SilenceLevel > 0 ? (uint)Math.Round(info.SilenceLevel * 100d / this.audioProcessor.MaximumSPL) : 0;
            info.LowestSPL = info.LowestSPL > 0 ? (uint)Math.Round(info.LowestSPL * 100d / this.audioProcessor.MaximumSPL) : 0;
            info.SignalSPL = info.SignalSPL > 0 ? (uint)Math.Round(info.SignalSPL * 100d / this.audioProcessor.MaximumSPL) : 0;
            info.HighestSPL = info.HighestSPL > 0 ? (uint)Math.Round(info.HighestSPL * 100d / this.audioProcessor.MaximumSPL) : 0;

            // Note that what we actually use for SPL calibration is SignalSPL, which filters out silence.
            // This prevents null/silent information from being factored into the average SPL. 
            if (info.SignalSPL < this.minimumVolumeLevel)
            {
                this.silencePacketsCount++;
            }
            else
            {
                // Once the counter reaches the limit, sound packets are neither calibrated nor
                // stored.
                if (this.noCalibrationCounter < this.maxNoCalibrations)
                {
                    this.CalibrateRecordLevel(info);
                    this.packetsWithSound.Add(info);

                    if (this.Result == CalibrationResult.None || this.Result == CalibrationResult.MicrophoneMuted)
                    {
                        // This is checked after CalibrateRecordLevel has incremented the counter,
                        // so the packet that reaches the limit reports Success. A muted result can
                        // still turn into Success; Error cannot.
                        if (this.noCalibrationCounter >= this.maxNoCalibrations)
                        {
                            this.Result = CalibrationResult.Success;
                        }
                    }
                }
            }

            return info;
        }

        public SoundInformation CreateFromBuffer(Stream stream)
        {
            MemoryStream memoryStream = new MemoryStream();
            this.audioProcessor.Normalizer.NormalizeSignal(stream, memoryStream);

            // The normalizer leaves the position at the end, so the stream must be rewound or
            // GetMetrics reads nothing.
            memoryStream.Seek(0, SeekOrigin.Begin);

            uint silenceLevel;
            uint signalSPL;
            uint lowestSPL;
            uint highestSPL;
            bool peaksOutOfRange;
            this.audioProcessor.MetricsAnalyzer.GetMetrics(memoryStream, out silenceLevel, out signalSPL, out lowestSPL, out highestSPL, out peaksOutOfRange);

            return new SoundInformation
            {
                SilenceLevel = silenceLevel,
                SignalSPL = signalSPL,
                LowestSPL = lowestSPL,
                HighestSPL = highestSPL
            };
        }

        private void microphone_BufferReady(object sender, EventArgs e)
        {
            try
            {
                // The microphone hands over only what it has queued, often 10 to 20 ms, which part
                // 001 measures as silence, so a whole BufferDuration is gathered first.
                int size = this.Microphone.GetSampleSizeInBytes(this.Microphone.BufferDuration);
                this.count += this.Microphone.GetData(this.data, this.count, size - this.count);
                if (this.count < size)
                {
                    return;
                }
                this.count = 0;
                SoundInformation info = this.ProcessBuffer(this.data, size);

                if (OnRecordLevelChange != null)
                {
                    // With no signal, the meter falls back to SilenceLevel, so it still follows
                    // background noise.
                    uint recordLevel = info.SignalSPL > 0 ? info.SignalSPL : info.SilenceLevel;
                    RecordLevelEventArgs args = new RecordLevelEventArgs
                    {
                        NewRecordLevel = (int)recordLevel
                    };

                    if (this.DebugMode)
                    {
                        if (this.packetsWithSound.Count > 0)
                        {
                            // This is the average of the stored SignalSPL percentages, counting
                            // sound packets only.
                            args.AverageSPL = this.packetsWithSound.Select<SoundInformation, int>(i => (int)i.SignalSPL).Average();
                        }
                        else
                        {
                            args.AverageSPL = 0;
                        }
                        args.PacketsWithSoundCount = this.packetsWithSound.Count;
                        args.SilencePacketsCount = this.silencePacketsCount;
                    }

                    OnRecordLevelChange(this, args);
                }
            }
            catch (NoMicrophoneConnectedException ex)
            {
                Debug.WriteLine(ex);
                this.Result = CalibrationResult.Error;
            }
        }

        private void CalibrateRecordLevel(SoundInformation info)
        {
            try
            {
                if (info.SignalSPL > GoalSPL)
                {
                    // The level moves half the excess, and halves round to even. For example, with
                    // GoalSPL 20 and SignalSPL 37, 17 / 2 = 8.5 gives 8, and the level goes from
                    // 100 to 92.
                    uint delta = (uint)Math.Round((info.SignalSPL - GoalSPL) / 2.0);
                    this.noCalibrationCounter = 0;
                    // Clamped at zero so the uint level cannot wrap around.
                    this.currentMicLevel = this.currentMicLevel > delta ? this.currentMicLevel - delta : 0;
                    VolumeHelper.SetAudioSettings((int?)this.currentMicLevel);
                }
                else if (this.noCalibrationCounter != -1)
                {
                    this.noCalibrationCounter++;
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
                Result = CalibrationResult.Error;
            }
        }

        private void FrameworkDispatcherLoop(object mainContext)
        {
            SynchronizationContext synchronizationContext = (SynchronizationContext)mainContext;

            while (!this.isDisposed)
            {
                Thread.Sleep(MicrophoneCalibrator.DispatcherLoopFrequency);
                try
                {
                    // A failed Post is ignored and tried again on the next tick.
                    synchronizationContext.Post(o => FrameworkDispatcher.Update(), null);
                }
                catch
                {
                }
            }
        }

        private void microphoneMutedTimer_Elapsed(object sender, EventArgs e)
        {
            // Success or Error already reached is left alone; the timer is stopped so it fires
            // only once.
            if (this.Result == CalibrationResult.None)
            {
                this.Result = CalibrationResult.MicrophoneMuted;
            }
            this.microphoneMutedTimer.Stop();
        }

        private void Current_Exit(object sender, ExitEventArgs e)
        {
            // Ends the pump loop so the thread stops posting once the application exits.
            this.isDisposed = true;
        }

        public void Dispose()
        {
            this.isDisposed = true;
            // A calibrator whose construction failed has no microphone and nothing hooked.
            if (this.Microphone != null)
            {
                this.Stop();
                Application.Current.Exit -= new ExitEventHandler(Current_Exit);
            }
        }
    }
}
