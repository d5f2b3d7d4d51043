namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;

    /// <summary>
    /// Service contract exposing the endpoints of the Morpheus reporting service.
    /// </summary>
    [ServiceContract]
    public interface IMorpheus
    {
        /// <summary>
        /// Gets the endpoints of Morpheus.
        /// </summary>
        Dictionary<string, Uri> Endpoints
        {
            // WCF exposes only methods as operations, so the attribute sits on the getter, which
            // the service publishes as a get_Endpoints operation.
            [OperationContract]
            get;
        }
    }
}
