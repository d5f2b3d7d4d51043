namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    using System.ServiceModel;

    /// <summary>
    /// Defines the CAspa Methods
    /// </summary>
    [ServiceContract]
    public interface ICaspa
    {
        /// <summary>
        /// Refreshes the queue in case there is a client connected.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void RefreshQueue();
    }
}
