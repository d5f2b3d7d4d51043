using System.ServiceModel;

namespace Fennorio.CommonComponents.CommonDomain.Helpers
{
    public static class NetworkHelper
    {
        /// <summary>
        /// The net.tcp binding of the library's listeners and proxies; it carries messages of up to
        /// 10 MB, as the learning data forwarder does.
        /// </summary>
        public static NetTcpBinding CreateTcpBinding(SecurityMode securityMode)
        {
            return new NetTcpBinding(securityMode) { MaxReceivedMessageSize = 10 * 1024 * 1024 };
        }
    }
}
