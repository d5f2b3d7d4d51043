namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    using Fennorio.CommonComponents.CommonDomain.BusinessObjects;
    using System.ServiceModel;

    /// <summary>
    /// Defines events and methods used to communicate between client applications
    /// </summary>
    public interface ICentroProxyCallbackContract
    {
        /// <summary>
        /// Sync with open jobs, and forces the client to open the given job
        /// </summary>
        [OperationContractAttribute( IsOneWay = true )]
        void OnNewJob( JobBag job, SubjectBag subject );

        /// <summary>
        /// Tells clients to close the report
        /// </summary>
        [OperationContractAttribute( IsOneWay = true )]
        void OnJobClosed( JobBag job, SubjectBag subject );
        /// <summary>
        /// Occurs when the application is about to shut down
        /// </summary>
        [OperationContractAttribute( IsOneWay = true )]
        void OnApplicationClosed();
        /// <summary>
        /// Occurs to request that the receiving client opens a case history window for the provided subject.
        /// </summary>
        [OperationContractAttribute( IsOneWay = true )]
        void OnOpenCaseRequested( SubjectBag subject );
        /// <summary>
        /// Tells client(s) that a specific job has been opened.
        /// </summary>
        /// <param name="job">Job being opened.</param>
        /// <param name="subject">Subject to which the job belongs to.</param>
        [OperationContractAttribute( IsOneWay = true )]
        void OnJobOpened( JobBag job, SubjectBag subject );
    }
}
