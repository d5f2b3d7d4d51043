using System.Windows;

namespace Fennorio.CommonComponents.Audio.AudioWizard.Pages
{
    /// <summary>
    /// Result page shown when no sound came from the microphone in the allotted time.
    /// </summary>
    public partial class MicrophoneMutedPage : BaseWizardPage
    {
        public MicrophoneMutedPage()
        {
            InitializeComponent();
        }

        public override IconImages Icon { get { return IconImages.Warning; } }

        public override bool RetryAvailable { get { return true; } }
        public override Visibility RetryVisible { get { return Visibility.Visible; } }

        public override BaseWizardPage GetNextPage()
        {
            return null;
        }

        public override void Closing()
        {
            base.Closing();

            // As on NoMicrophonePage, Retry goes back past the dictation page that led here.
            NavigationService.RemoveBackEntry();
        }
    }
}
