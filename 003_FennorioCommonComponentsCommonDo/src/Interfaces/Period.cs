namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    using System;

    /// <summary>
    /// Enumarates the work item status for query purposes
    /// </summary>
    [CLSCompliant(true)]
    public enum Period 
    {
        /// <summary>
        /// Work Item created today
        /// </summary>
        Today = 0,

        /// <summary>
        /// During the last 7 days
        /// </summary>
        Last7Days,

         /// <summary>
        /// During the last 30 days
        /// </summary>
        Last30Days,

        /// <summary>
        /// During the last 60 days
        /// </summary>
        Last60Days,

        /// <summary>
        /// During the last 90 days
        /// </summary>
        Last90Days,

        /// <summary>
        /// A long time ago
        /// </summary>
        Older
    }
}
