/*
 * Gives derived classes a client channel to the remote service of interface I, created on first
 * use of Proxy and rebuilt by ResetProxy. The address comes from the config manager's
 * ServerAddress and the port from RemotePort. The channel uses NetworkHelper's net.tcp binding
 * with transport security. Failures are traced; Proxy then returns null, and the next access tries
 * again.
 */
using Fennorio.CommonComponents.CommonDomain.Helpers;
using Fennorio.CommonComponents.CommonDomain.Interfaces;
using System;
using System.Diagnostics;
using System.ServiceModel;

namespace Fennorio.CommonComponents.CommonDomain
{
    public abstract class BaseServiceProxy<I> : BaseService<I> where I : IService
    {
        private I proxy;
        protected I Proxy
        {
            get
            {
                // The default of an interface type is null, so this also retries after a reset
                // that could not build a channel.
                if (this.proxy == null)
                    this.ResetProxy();
                return this.proxy;
            }
        }

        /// <summary>
        /// Virtual so that a subclass can aim at a port other than the configured one.
        /// </summary>
        protected virtual string RemotePort
        {
            get
            {
                return ServiceLocator.Get<IConfigManager>().RemotePort;
            }
        }

        protected void ResetProxy()
        {
            // The old channel is disposed first; a failing dispose is only logged and does not
            // stop the rebuild.
            if (this.proxy != null)
            {
                try
                {
                    ((IDisposable)this.proxy).Dispose();
                }
                catch (Exception ex)
                {
                    Trace.TraceError("Had trouble disposing the proxy: " + ex.ToString());
                }
                // Cleared so that a reset that cannot build a new channel is retried on next use.
                this.proxy = default(I);
            }
            try
            {
                var address = ServiceLocator.Get<IConfigManager>().ServerAddress;
                if (string.IsNullOrEmpty(address))
                {
                    Trace.TraceError("The remote IP address could not be found.");
                    return;
                }

                var port = this.RemotePort;
                if (string.IsNullOrEmpty(port))
                {
                    Trace.TraceError("The RemotePort was not configured.");
                    return;
                }
                NetTcpBinding serviceListeningBinding = NetworkHelper.CreateTcpBinding(SecurityMode.Transport);
                var endpoint = new EndpointAddress(new Uri(
                    string.Format("net.tcp://{0}:{1}/{2}", address, port, this.ServiceName)),
                    new SpnEndpointIdentity(string.Format("{0}/{1}", this.ServiceName, address)));
                // A new factory is made on each reset, so configuration read at that moment takes
                // effect only on the next reset.
                var factory = new ChannelFactory<I>(serviceListeningBinding, endpoint);
                this.proxy = factory.CreateChannel();
            }
            catch (Exception ex)
            {
                Trace.TraceError("An error occurred while trying to create a proxy for " + typeof(I).ToString() + ": " + ex.ToString());
            }
        }
    }
}
