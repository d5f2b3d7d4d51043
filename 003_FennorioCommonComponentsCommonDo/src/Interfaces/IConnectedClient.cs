namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    using System;
    using System.ServiceModel;
    /// <summary>
    /// Defines notification methods for connected clients.
    /// </summary>
    [ServiceContract]
    public interface IConnectedClient : IService, IDisposable
    {
        #region IWindowsClient
        /// <summary>
        /// Notifies the client that another client has connected.
        /// </summary>
        /// <param name="userKey">User key of the connected client.</param>
        /// <param name="machineName">Machine name of the connected client.</param>
        [OperationContract]
        void NotifyOfClientConnection(string userKey, string machineName);
        #endregion
    }
}
