using System;
using System.Collections.Generic;

namespace Fennorio.CommonComponents.CommonDomain
{
    /// <summary>
    /// Args for the command event (used by Windows outside of CSWPFCommon)
    /// </summary>
    public class VoiceCommandEventArgs : EventArgs
    {
        public string CommandText { get; set; }
        public double Confidence { get; set; }
        public Dictionary<string, object> Metadata { get; set; }
        /// <summary>
        /// Metadata is never created by this class, so it can be null unless the raiser sets it.
        /// </summary>
        public bool Handled { get; set; }
    }
}
