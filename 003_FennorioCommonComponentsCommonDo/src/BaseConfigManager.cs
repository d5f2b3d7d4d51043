/*
 * Base for configuration managers. Subclasses supply ServerAddress, while the remote and listening
 * ports come from the RemotePort and ListeningPort app settings, falling back to "8004" when a
 * setting is missing or empty.
 */
using Fennorio.CommonComponents.CommonDomain.Interfaces;
using System.Configuration;
using System.ServiceModel.Configuration;

namespace Fennorio.CommonComponents.CommonDomain
{
    public abstract class BaseConfigManager : BaseService<IConfigManager>, IConfigManager
    {
        public abstract string ServerAddress { get; }
        public string RemotePort
        {
            get
            {
                string port = ConfigurationManager.AppSettings["RemotePort"];
                if (string.IsNullOrEmpty(port))
                    port = "8004";
                return port;
            }
        }
        /// <summary>
        /// Unlike RemotePort, this property is virtual, so a subclass may take the listening port
        /// from elsewhere.
        /// </summary>
        public virtual string ListeningPort
        {
            get
            {
                string port = ConfigurationManager.AppSettings["ListeningPort"];
                if (string.IsNullOrEmpty(port))
                    port = "8004";
                return port;
            }
        }
    }
}
