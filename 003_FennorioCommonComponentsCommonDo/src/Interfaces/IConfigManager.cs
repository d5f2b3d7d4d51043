/*
 * Declares a disposable service exposing a server address and two port settings as strings.
 */
namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    using System;

    public interface IConfigManager : IService, IDisposable
    {
        string ServerAddress{get;}
        string RemotePort{get;}
        string ListeningPort{get;}
    }
}
