namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    using BusinessObjects;

    /// <summary>
    /// Defines a contract for a PANDA WebRx controller
    /// </summary>
    public interface IPANDAWebRxController : IService
    {
        /// <summary>
        /// Launches PANDA WebRx with the subject opened
        /// </summary>
        /// <param name="subject">The subject to be opened. Can be null or empty.</param>
        /// <param name="parameter">Additional string parameter to be passed to the PANDA WebRx for future use. Not used if null or empty</param>
        void Launch(SubjectBag subject, string parameter = null);

        /// <summary>
        /// Closes the PANDA WebRX page if it is open
        /// </summary>
        void CloseIfOpen();

        /// <summary>
        /// Resets the service state.
        /// </summary>
        void Reset();
    }
}
