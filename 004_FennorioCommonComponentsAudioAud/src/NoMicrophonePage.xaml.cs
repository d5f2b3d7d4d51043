using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Fennorio.CommonComponents.Audio.AudioWizard
{
    /// <summary>
    /// Interaction logic for NoMicrophonePage.xaml
    /// </summary>
    public partial class NoMicrophonePage : BaseWizardPage
    {
        public NoMicrophonePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shown in the title bar through the window's resource lookup.
        /// </summary>
        public override IconImages Icon { get { return IconImages.Warning; } }

        /// <summary>
        /// Returns whether the retry button should be visible and enabled.
        /// </summary>
        public override bool RetryAvailable { get { return true; } }

        /// <summary>
        /// Returns whether the retry button should be visible.
        /// </summary>
        public override Visibility RetryVisible { get { return Visibility.Visible; } }

        /// <summary>
        /// Method to determine where to navigate to when the begin button is clicked.
        /// </summary>
        /// <returns>Page to navigate to, or null if window should close.</returns>
        public override BaseWizardPage GetNextPage()
        {
            return null;
        }

        public override void Closing()
        {
            base.Closing();

            // Drops the most recent back entry before Retry's GoBack, so Retry returns to the page
            // before the one that led here.
            NavigationService.RemoveBackEntry();
        }
    }
}
