using System.Windows;

namespace Fennorio.CommonComponents.Audio.AudioWizard.Pages
{
    /// <summary>
    /// First page: tells what the wizard will do; Begin starts the calibration.
    /// </summary>
    public partial class PresentationPage : BaseWizardPage
    {
        public PresentationPage()
        {
            InitializeComponent();
        }

        public override bool BeginAvailable { get { return true; } }
        public override Visibility BeginVisible { get { return Visibility.Visible; } }

        public override BaseWizardPage GetNextPage()
        {
            return new DictationPage();
        }
    }
}
