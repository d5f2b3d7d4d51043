using System.ComponentModel;

namespace Fennorio.CommonComponents.CommonDomain
{
    /// <summary>
    /// Base of the view models: tells bound views when properties change.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Tells bound views that every property may have changed (an empty property name).
        /// </summary>
        protected void RaiseAllPropertiesChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
    }
}
