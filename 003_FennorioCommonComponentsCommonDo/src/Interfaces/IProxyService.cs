namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    using System;

    /// <summary>
    /// Defines contracts for all Update Order services
    /// </summary>
    public interface IProxyService : IService
    {
        /// <summary>
        /// Occurs when [update finalized].
        /// </summary>
        event EventHandler<EventArgs> UpdateFinalized;
    }
}
