namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    /// <summary>
    /// Defines the WindowState enumerations
    /// </summary>
    public enum WindowState
    {
        /// <summary>
        /// Represents a Form that is in Normal WindowState
        /// </summary>
        Normal,

        /// <summary>
        /// Represents a Form that is in Minimized WindowState
        /// </summary>
        Minimized,

        /// <summary>
        /// Represents a Form that is in Maximized WindowState
        /// </summary>
        Maximized
    }
}
