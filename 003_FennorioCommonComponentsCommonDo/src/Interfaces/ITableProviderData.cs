namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    /// <summary>
    /// Data for a table provider
    /// </summary>
    public interface ITableProviderData
    {
        /// <summary>
        /// Gets the system.
        /// </summary>
        string System { get; }
    }
}
