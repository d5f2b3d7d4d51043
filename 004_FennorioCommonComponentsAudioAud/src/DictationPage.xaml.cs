/*
 * Runs a microphone calibration while the page is shown. Navigated starts the calibrator and
 * Closing stops it, so the hosting window must call both. Level reports may arrive off the UI
 * thread and are moved onto it to drive a progress bar, plus debug labels when enabled. Each
 * change in the calibrator's result is re-raised as the page's ResultChanged, which the window
 * uses to leave the page.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Fennorio.CommonComponents.Audio.AudioWizard.Properties;

using Fennorio.CommonComponents.Audio.AudioWizard.Pages;
using Fennorio.CommonComponents.CommonDomain.Helpers;

namespace Fennorio.CommonComponents.Audio.AudioWizard
{
    /// <summary>
    /// Interaction logic for DictationPage.xaml
    /// </summary>
    public partial class DictationPage : BaseWizardPage
    {
        /// <summary>
        /// Lower bound of the level bar. WPF clamps Value to the range, so a level of 25 shows the
        /// same as 30: an empty bar.
        /// </summary>
        public const int MinimumSPLDisplayed = 30;

        /// <summary>
        /// Each page instance creates and owns its own calibrator.
        /// </summary>
        private MicrophoneCalibrator calibrator;

        public override bool BackAvailable { get { return true; } }
        public override Visibility BackVisible { get { return Visibility.Visible; } }

        public DictationPage()
        {
            InitializeComponent();

            this.calibrator = new MicrophoneCalibrator();
            this.calibrator.OnRecordLevelChange += new RecordLevelChangeEventHandler(calibrator_OnRecordLevelChange);
            this.calibrator.OnCalibrationResultChanged += new EventHandler(calibrator_OnCalibrationResultChanged);

            // The debug labels are made visible only in DebugMode; otherwise they keep the
            // visibility set in XAML.
            if (this.calibrator.DebugMode)
            {
                this.averageLabel.Visibility = System.Windows.Visibility.Visible;
                this.countLabel.Visibility = System.Windows.Visibility.Visible;
                this.silenceCountLabel.Visibility = System.Windows.Visibility.Visible;
            }

            // The levels shown are percentages of the calibrator's MaximumSPL.
            this.levelProgressBar.Maximum = 100;
            this.levelProgressBar.Minimum = MinimumSPLDisplayed;

            // The window copies this title into its header label after navigation.
            this.Title = string.Format(Properties.Resources.Calibrating, this.calibrator.Microphone.Name);
        }

        public override BaseWizardPage GetNextPage()
        {
            // No page follows dictation; the page is left only through ResultChanged or the back
            // button.
            return null;
        }

        public override void Navigated()
        {
            this.calibrator.Start();
        }

        public override void Closing()
        {
            this.calibrator.Stop();
        }

        /// <summary>
        /// Touches UI elements, so it must run on the page's dispatcher thread.
        /// </summary>
        private void DisplayLevel(RecordLevelEventArgs e)
        {
            this.levelProgressBar.Value = e.NewRecordLevel;
            if (this.calibrator.DebugMode)
            {
                this.averageLabel.Content = String.Format("Avg SPL: {0}", e.AverageSPL.ToString("#.##"));
                this.countLabel.Content = String.Format("# Valid: {0}", e.PacketsWithSoundCount);
                this.silenceCountLabel.Content = String.Format("# silence: {0}", e.SilencePacketsCount);
            }
        }

        private void calibrator_OnCalibrationResultChanged(object sender, EventArgs e)
        {
            // Tells bindings to read BackAvailable again. The value is always true here, but the
            // window's back button is bound to it.
            this.OnPropertyChanged(Member.Of(() => this.BackAvailable));

            var newEventArgs = new CalibrationResultChangedEventArgs();
            // The sender is this page's calibrator, whose Result has just been set.
            newEventArgs.Result = ((MicrophoneCalibrator)sender).Result;
            this.OnResultChanged(newEventArgs);
        }

        private void calibrator_OnRecordLevelChange(object sender, RecordLevelEventArgs e)
        {
            // When the event arrives on the UI thread, the display is updated directly. Otherwise,
            // Invoke blocks the raising thread until the update has run.
            if (this.Dispatcher.CheckAccess())
                this.DisplayLevel(e);
            else
                this.Dispatcher.Invoke(
                    System.Windows.Threading.DispatcherPriority.Normal, new Action(() => { this.DisplayLevel(e); })
                );
        }
    }
}
