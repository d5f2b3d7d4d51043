using System.Diagnostics;
using System.Linq;

namespace Fennorio.CommonComponents.CommonDomain.Helpers
{
    public static class LoggingHelper
    {
        /// <summary>
        /// Adds a listener that writes to the Application section of the Windows Event Logs with the name of this executable and only MessageType.Error.
        /// </summary>
        public static void AddEventLogListener()
        {
            // First() throws if no Application log exists, so the null check that follows never
            // takes effect.
            EventLog appLog = EventLog.GetEventLogs().Where(log => log.Log == "Application").First();
            if (appLog != null)
            {
                // The executable's file name becomes the event source; registering a new source
                // may need administrator rights.
                appLog.Source = Process.GetCurrentProcess().MainModule.ModuleName;
                EventLogTraceListener listener = new EventLogTraceListener(appLog);
                // Only error-level trace events reach the event log.
                listener.Filter = new EventTypeFilter(SourceLevels.Error);
                Trace.Listeners.Add(listener);
            }
        }
    }
}
