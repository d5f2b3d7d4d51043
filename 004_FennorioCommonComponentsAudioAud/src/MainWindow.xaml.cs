/*
 * Hosts the wizard's pages in a frame, starting with the presentation page. Whenever a page is
 * navigated to, the four buttons are rebound to that page's availability and visibility
 * properties, its ResultChanged is subscribed and its Navigated is called. Every way of leaving a
 * page calls Closing on it first, which is how the dictation page stops its calibrator. The
 * recording volume read at construction is written back on close unless Finish was clicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;

using Fennorio.CommonComponents.Audio.AudioWizard.Properties;

using Fennorio.CommonComponents.Audio.AudioWizard.Pages;
using Fennorio.CommonComponents.CommonAudio;
using Fennorio.CommonComponents.CommonDomain.Helpers;

namespace Fennorio.CommonComponents.Audio.AudioWizard
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Null when the frame's content is not a wizard page, for example before the first
        /// navigation completes.
        /// </summary>
        private BaseWizardPage CurrentPage { get { return this.mainFrame.NavigationService.Content as BaseWizardPage; } }

        /// <summary>
        /// The recording volume found when the window opened, passed back to SetAudioSettings if
        /// the wizard closes without success.
        /// </summary>
        private int? initialRecordingVolume;
        /// <summary>
        /// Set only by the Finish button. Closing by Escape or the title bar leaves it false.
        /// </summary>
        private bool wasSuccessful;

        public MainWindow()
        {
            InitializeComponent();

            int? recordingVolume;
            int? playbackVolume;
            VolumeHelper.GetAudioSettings(out recordingVolume, out playbackVolume);
            this.initialRecordingVolume = recordingVolume;

            // Frame navigation completes after this call returns, so the Navigated handler
            // attached on the next line still sees the first page.
            this.mainFrame.Navigate(new PresentationPage());
            this.mainFrame.Navigated += new System.Windows.Navigation.NavigatedEventHandler(mainFrame_Navigated);
            // The Preview event lets the window see Escape before the focused control does. Close
            // then goes through OnClosing like any other close.
            this.PreviewKeyDown += HandleEsc;
        }

        void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        /// <summary>
        /// Result None falls through the switch, so the page stays. Each other case closes the
        /// current page first, stopping the calibrator, and then shows the matching outcome page;
        /// for example, MicrophoneMuted leads to MicrophoneMutedPage.
        /// </summary>
        private void ResultChanged(object sender, CalibrationResultChangedEventArgs e)
        {
            switch (e.Result)
            {
                case CalibrationResult.Success:
                    this.CurrentPage.Closing();
                    this.mainFrame.Navigate(new SuccessPage());
                    break;
                case CalibrationResult.MicrophoneMuted:
                    this.CurrentPage.Closing();
                    this.mainFrame.Navigate(new MicrophoneMutedPage());
                    break;
                case CalibrationResult.Error:
                    this.CurrentPage.Closing();
                    this.mainFrame.Navigate(new NoMicrophonePage());
                    break;
            }
        }

        /// <summary>
        /// Also raised after GoBack, so a page that is returned to is rebound and its Navigated
        /// runs again, which restarts a dictation page's calibrator.
        /// </summary>
        private void mainFrame_Navigated(object sender, NavigationEventArgs e)
        {
            // update title bar icon
            this.iconImage.Source = (ImageSource)this.FindResource(this.CurrentPage.Icon.ToString());
            this.setupLabel.Content = this.CurrentPage.Title;

            // rebind button availabilities and visibilities
            this.beginButton.SetBinding(Button.IsEnabledProperty, new Binding(Member.Of(() => this.CurrentPage.BeginAvailable)) { Source = this.CurrentPage });
            this.beginButton.SetBinding(Button.VisibilityProperty, new Binding(Member.Of(() => this.CurrentPage.BeginVisible)) { Source = this.CurrentPage });

            this.finishButton.SetBinding(Button.IsEnabledProperty, new Binding(Member.Of(() => this.CurrentPage.FinishAvailable)) { Source = this.CurrentPage });
            this.finishButton.SetBinding(Button.VisibilityProperty, new Binding(Member.Of(() => this.CurrentPage.FinishVisible)) { Source = this.CurrentPage });

            this.backButton.SetBinding(Button.IsEnabledProperty, new Binding(Member.Of(() => this.CurrentPage.BackAvailable)) { Source = this.CurrentPage });
            this.backButton.SetBinding(Button.VisibilityProperty, new Binding(Member.Of(() => this.CurrentPage.BackVisible)) { Source = this.CurrentPage });

            this.retryButton.SetBinding(Button.IsEnabledProperty, new Binding(Member.Of(() => this.CurrentPage.RetryAvailable)) { Source = this.CurrentPage });
            this.retryButton.SetBinding(Button.VisibilityProperty, new Binding(Member.Of(() => this.CurrentPage.RetryVisible)) { Source = this.CurrentPage });

            // hook new page before it starts, so a result raised by Navigated (an Error from the
            // calibrator's Start) reaches the handler.
            this.CurrentPage.ResultChanged += new EventHandler<CalibrationResultChangedEventArgs>(ResultChanged);
            this.CurrentPage.Navigated();
        }

        /// <summary>
        /// The page is closed before its successor is requested and shown.
        /// </summary>
        private void beginClicked(object sender, RoutedEventArgs e)
        {
            this.CurrentPage.Closing();
            this.mainFrame.Navigate(this.CurrentPage.GetNextPage());
        }

        private void finishClicked(object sender, RoutedEventArgs e)
        {
            // Must be set before Close, because OnClosing reads it to decide whether to restore
            // the volume.
            this.wasSuccessful = true;
            this.Close();
        }

        private void backClicked(object sender, RoutedEventArgs e)
        {
            this.CurrentPage.Closing();
            // On the no-microphone page, Closing has already removed the newest back entry, so
            // this returns to the entry before the page that reported the error.
            this.mainFrame.GoBack();
        }

        private void retryClicked(object sender, RoutedEventArgs e)
        {
            // Same steps as back. Retry is offered by the no-microphone page, whose Closing
            // removes a back entry first.
            this.CurrentPage.Closing();
            this.mainFrame.GoBack();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // With no wizard page showing, neither Closing nor the volume restore runs.
            if (this.CurrentPage != null)
            {
                this.CurrentPage.Closing();

                if (!this.wasSuccessful)
                {
                    VolumeHelper.SetAudioSettings(initialRecordingVolume);
                }
            }
            base.OnClosing(e);
        }
    }
}
