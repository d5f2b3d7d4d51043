using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Fennorio.CommonComponents.Audio.AudioWizard.Pages;

namespace Fennorio.CommonComponents.Audio.AudioWizard
{
    /// <summary>
    /// Base class for any wizard page.
    /// </summary>
    public abstract class BaseWizardPage : Page, INotifyPropertyChanged
    {
        /// <summary>
        /// The name of this value is looked up as a window resource key, so every icon needs a
        /// matching resource.
        /// </summary>
        public virtual IconImages Icon { get { return IconImages.Microphone; } }

        /// <summary>
        /// Returns whether the begin button should be visible and enabled.
        /// </summary>
        public virtual bool BeginAvailable { get { return false; } }
        /// <summary>
        /// Returns whether the finish button should be visible and enabled.
        /// </summary>
        public virtual bool FinishAvailable { get { return false; } }
        /// <summary>
        /// Returns whether the back button should be visible and enabled.
        /// </summary>
        public virtual bool BackAvailable { get { return false; } }
        /// <summary>
        /// Returns whether the retry button should be visible and enabled.
        /// </summary>
        public virtual bool RetryAvailable { get { return false; } }

        /// <summary>
        /// Returns whether the begin button should be visible.
        /// </summary>
        public virtual Visibility BeginVisible { get { return Visibility.Collapsed; } }
        /// <summary>
        /// Returns whether the finish button should be visible.
        /// </summary>
        public virtual Visibility FinishVisible { get { return Visibility.Collapsed; } }
        /// <summary>
        /// Returns whether the back button should be visible.
        /// </summary>
        public virtual Visibility BackVisible { get { return Visibility.Collapsed; } }
        /// <summary>
        /// Returns whether the retry button should be visible.
        /// </summary>
        public virtual Visibility RetryVisible { get { return Visibility.Collapsed; } }

        /// <summary>
        /// Raised so the main window's button bindings re-read a property such as BackAvailable
        /// after the page changes it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Method to be called after the control is navigated to.
        /// </summary>
        public virtual void Navigated() { }

        /// <summary>
        /// Method to be called before closing the control.
        /// </summary>
        public virtual void Closing() { }

        /// <summary>
        /// Method to determine where to navigate to when the begin button is clicked.
        /// </summary>
        /// <returns>Page to navigate to, or null if window should close.</returns>
        public abstract BaseWizardPage GetNextPage();

        /// <summary>
        /// The main window subscribes after each navigation and moves to a result page when this
        /// fires.
        /// </summary>
        public event EventHandler<CalibrationResultChangedEventArgs> ResultChanged;
        protected virtual void OnResultChanged(CalibrationResultChangedEventArgs e)
        {
            if (ResultChanged != null)
            {
                ResultChanged(this, e);
            }
        }
        protected void OnPropertyChanged(string name)
        {
            // Copying to a local means a handler removed between the check and the call cannot
            // cause a null dereference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
