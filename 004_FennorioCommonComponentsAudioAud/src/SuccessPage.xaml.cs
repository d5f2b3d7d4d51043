using System.Windows;
using System.Windows.Controls;

namespace Fennorio.CommonComponents.Audio.AudioWizard
{
    /// <summary>
    /// Interaction logic for SuccessPage.xaml
    /// </summary>
    public partial class SuccessPage : BaseWizardPage
    {
        public SuccessPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns whether the finish button should be visible and enabled.
        /// </summary>
        public override bool FinishAvailable { get { return true; } }

        /// <summary>
        /// Returns whether the finish button should be visible.
        /// </summary>
        public override Visibility FinishVisible { get { return Visibility.Visible; } }

        /// <summary>
        /// Method to determine where to navigate to when the begin button is clicked.
        /// </summary>
        /// <returns>Page to navigate to, or null if window should close.</returns>
        public override BaseWizardPage GetNextPage()
        {
            // This page's buttons offer only Finish. Finish closes the window and keeps the
            // calibrated volume instead of restoring the original.
            return null;
        }
    }
}
