namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    using Fennorio.CommonComponents.CommonDomain.BusinessObjects;
    using System;
    using System.ServiceModel;

    /// <summary>
    /// Defines a service contract for communication with the LogibecGDE service.
    /// </summary>
    public interface ILogibecGDEController : IService, IDisposable
    {
        /// <summary>
        /// Sends a launch request for LogibecGDE to the proxy service.
        /// </summary>
        /// <param name="subject">Subject to launch LogibecGDE for.</param>
        void Launch(SubjectBag subject);

        /// <summary>
        /// Asks the service to close LogibecGDE if it is open.
        /// </summary>
        void CloseIfOpen();

        /// <summary>
        /// Resets the service's state.
        /// </summary>
        void Reset();
    }
}
