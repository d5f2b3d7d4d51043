namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    /// <summary>
    /// Manager for all systems
    /// </summary>
    public interface ITableProviderManager
    {
        /// <summary>
        /// Tries the get system.
        /// </summary>
        /// <param name="systemName">Name of the system.</param>
        /// <param name="system">The system.</param>
        /// <returns>True if the system was found.</returns>
        bool TryGetSystem(string systemName, out ITableProvider system);
    }
}
