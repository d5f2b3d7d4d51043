using Fennorio.CommonComponents.CommonDomain.Interfaces;
using System;
using System.Collections.Concurrent;

namespace Fennorio.CommonComponents.CommonDomain.Helpers
{
    /// <summary>
    /// The services that the library's caller hands in, each found by the interface it serves.
    /// </summary>
    public static class ServiceLocator
    {
        private static readonly ConcurrentDictionary<Type, IService> services = new ConcurrentDictionary<Type, IService>();

        /// <summary>
        /// Registers a service under its ServiceInterface, replacing the one registered before.
        /// </summary>
        public static void Register(IService service)
        {
            services[service.ServiceInterface] = service;
        }

        public static bool Contains<T>()
        {
            return services.ContainsKey(typeof(T));
        }

        /// <summary>
        /// Throws KeyNotFoundException when no service serves T.
        /// </summary>
        public static T Get<T>()
        {
            return (T)services[typeof(T)];
        }
    }
}
