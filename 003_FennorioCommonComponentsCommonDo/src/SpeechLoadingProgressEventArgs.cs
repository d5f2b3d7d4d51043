/*
 * Event data for speech loading, carrying a progress value and a nullable success flag.
 */
using System;

namespace Fennorio.CommonComponents.CommonDomain
{
    public class SpeechLoadingProgressEventArgs : EventArgs
    {
        public int Progress { get; set; }
        public bool? CompletedSuccessfully { get; set; }
    }
}
