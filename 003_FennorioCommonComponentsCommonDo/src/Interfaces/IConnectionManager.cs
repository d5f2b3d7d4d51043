namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    using System;
    using System.ServiceModel;

    /// <summary>
    /// Defines methods to register connected clients.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IConnectedClient))]
    public interface IConnectionManager : IService, IDisposable
    {
        #region IConnectionManager
        /// <summary>
        /// Registers a Woodpecker client, so other connected (client)-servers can be notified
        /// event connection of new clients.
        /// </summary>
        /// <param name="userKey">User key on the account of user for which client is registering.</param>
        /// <param name="machineName">Machine name on which user is connected.</param>
        [OperationContract]
        void RegisterClient(string userKey, string machineName);
        #endregion
    }
}
