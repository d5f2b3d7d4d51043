namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    using System;
    using System.Security.Permissions;

    /// <summary>
    /// Base interface for all serviecs
    /// </summary>
    public interface IService : IDisposable
    {
        /// <summary>
        /// Gets the service interface
        /// </summary>
        Type ServiceInterface { get; }
    }
}
