using System;
using System.Collections.Generic;


namespace Fennorio.CommonComponents.CommonDomain
{
    /// <summary>
    /// This event type is now deprecaded.  Any future events may be defined in individual interface definitions.
    /// </summary>
    [CLSCompliant(true)]
    public class DataRequestEventArgs : EventArgs
    {
        public DataRequestEventArgs()
        {
            // Parameters is created here and has no public setter, so callers add entries rather
            // than replace the dictionary.
            Parameters = new Dictionary<String, object>();
        }

        public String Command { get; set; }

        public Dictionary<String, object> Parameters { get; private set; }
    }
}
