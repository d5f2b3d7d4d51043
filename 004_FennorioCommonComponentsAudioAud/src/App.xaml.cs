/*
 * Starts the wizard, optionally switching the UI thread's culture to the one named by the first
 * command-line argument, and turns any unhandled exception into an error message box followed by
 * application shutdown. The domain-wide handler covers exceptions from any thread, while the
 * dispatcher handler covers those raised on the UI thread.
 */
using System;
using System.Linq;
using System.Windows.Threading;
using System.Windows;

using Fennorio.CommonComponents.Audio.AudioWizard.Properties;

namespace Fennorio.CommonComponents.Audio.AudioWizard
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // Hooked before base.OnStartup so that anything thrown while the Startup event is
            // raised is already reported.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            base.OnStartup(e);
            // Only the first argument is read, as a culture name such as "fr-FR". GetCultureInfo
            // throws for a name it does not know, and only the current thread's cultures change.
            if (e.Args.Length > 0)
            {
                string newLanguage = e.Args[0];
                System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo(newLanguage);
                System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(newLanguage);
            }
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ToString gives the full exception text with its stack trace, where the dispatcher
            // handler below shows only Message.
            MessageBox.Show(string.Format(Fennorio.CommonComponents.Audio.AudioWizard.Properties.Resources.ErrorCalibrating, e.ExceptionObject.ToString()), Fennorio.CommonComponents.Audio.AudioWizard.Properties.Resources.ApplicationTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            // The exception may come from a worker thread, and Shutdown must run on the UI thread.
            App.Current.Dispatcher.Invoke(new Action(() => App.Current.Shutdown()));
        }

        /// <summary>
        /// Catch a thread exception from the application.
        /// </summary>
        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            MessageBox.Show(string.Format(Fennorio.CommonComponents.Audio.AudioWizard.Properties.Resources.ErrorCalibrating, e.Exception.Message), Fennorio.CommonComponents.Audio.AudioWizard.Properties.Resources.ApplicationTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            // The dispatcher handler already runs on the UI thread, so Shutdown is called directly
            // rather than through Invoke.
            App.Current.Shutdown();
        }
    }
}
