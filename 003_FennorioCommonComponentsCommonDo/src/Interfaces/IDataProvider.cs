/*
 * Declares the delegates used to run a data request, start background work and call back with the
 * request, its arguments and a cancellation flag, plus the Category flags enum.
 */
using System;

namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    [CLSCompliant(true)]
    public delegate void DataRequestMethodInvoker(DataRequestEventArgs parameters);

    [CLSCompliant(true)]
    public delegate void BackgroundDataRequestDelegate();

    [CLSCompliant(true)]
    public delegate void BackgroundDataRequestCallbackDelegate(DataRequestMethodInvoker method, DataRequestEventArgs parameters, bool isCancellationPending);

    [CLSCompliant(true)]
    [Flags]
    public enum Category
    {
        /// <summary>
        /// Recent is zero, so it adds nothing to a combination and HasFlag(Category.Recent) returns
        /// true for every value; Everything therefore equals 0x3FF.
        /// </summary>
        Recent = 0x00,
        Draft = 0x01,
        ToDo = 0x02,
        Completed = 0x04,
        ToDoDictations = 0x08,
        AwaitingUpload = 0x10,
        Pending = 0x20,
        MyPending = 0x40,
        PendingOthers = 0x80,
        Inbox = 0x100,
        InProcess = 0x200,

        Everything = ((Draft) | (ToDo) | (Completed) | (Recent) | (ToDoDictations) | (AwaitingUpload) | (Pending) | (MyPending) | (PendingOthers) | (InProcess) | (Inbox))
    }
}
