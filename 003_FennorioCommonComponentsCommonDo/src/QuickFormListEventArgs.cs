/*
 * Event data saying whether a quick form was deleted.
 */
using System;

namespace Fennorio.CommonComponents.CommonDomain
{
    public class QuickFormListEventArgs : EventArgs
    {
        public bool QuickFormDeleted { get; set; }
    }
}
