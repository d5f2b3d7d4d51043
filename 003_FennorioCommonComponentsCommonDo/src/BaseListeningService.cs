/*
 * Hosts the derived service itself as a net.tcp service on localhost at the configured listening
 * port, and opens the host during construction. The endpoint uses the service's interface and
 * name, with a binding from NetworkHelper in the given security mode. Failures are traced rather
 * than thrown, which leaves the object built but not listening. Dispose closes the host.
 */
using Fennorio.CommonComponents.CommonDomain.Helpers;
using Fennorio.CommonComponents.CommonDomain.Interfaces;
using System;
using System.Diagnostics;
using System.ServiceModel;

namespace Fennorio.CommonComponents.CommonDomain
{
    /// <summary>
    /// Single instance mode goes with handing the ServiceHost this object rather than a type.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public abstract class BaseListeningService<I> : BaseService<I> where I : IService
    {
        private ServiceHost serviceHost;
        public BaseListeningService(SecurityMode securityMode = SecurityMode.Transport) : base()
        {
            try
            {
                var port = ServiceLocator.Get<IConfigManager>().ListeningPort;
                if (string.IsNullOrEmpty(port))
                {
                    Trace.TraceError("The ListeningPort was not configured.");
                    return;
                }

                NetTcpBinding serviceListeningBinding = NetworkHelper.CreateTcpBinding(securityMode);

                this.serviceHost = new ServiceHost(this, new Uri("net.tcp://localhost:" + port));
                this.serviceHost.AddServiceEndpoint(this.ServiceInterface, serviceListeningBinding, this.ServiceName);

                this.serviceHost.Open();
            }
            catch (Exception ex)
            {
                Trace.TraceError("An error occurred while trying to create a listener for " + typeof(I).ToString() + ": " + ex.ToString());
            }
        }

        public override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Wrapped so that a host that was never created, or that fails to close, does
                    // not stop base disposal.
                    this.serviceHost.Close();
                }
                catch { }
            }

            base.Dispose(disposing);
        }
    }
}
