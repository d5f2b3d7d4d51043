/*
 * Declares a callback that takes a flag saying whether the connection is offline.
 */
using System;
using System.ServiceModel.Channels;

namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    [CLSCompliant(true)]
    public delegate void ConnectionStateChangedDelegate(bool isOffline);
}
