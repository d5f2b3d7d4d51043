namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    using System.Collections.Generic;
    using System.ServiceModel;
    using Fennorio.CommonComponents.CommonDomain.BusinessObjects;

    /// <summary>
    /// Defines events and methods used to communicate between client applications
    /// </summary>
    [ServiceContractAttribute( CallbackContract = typeof( ICentroProxyCallbackContract ) )]
    public interface ICentroProxy
    {
        /// <summary>
        /// Occurs when the application is about to shut down
        /// </summary>
        [OperationContract]
        void Shutdown();

        /// <summary>
        /// Open the job with the given key (if the job is not already open)
        /// </summary>
        [OperationContract]
        void OpenJob( JobBag job, SubjectBag subject, bool readOnly );

        /// <summary>
        /// Gets or sets the state of the window.  This is so that the state of the window is the same across applications.
        /// For example, if the window is minimized in one application, it will minimized in the other applications.
        /// </summary>
        WindowState WindowState { [OperationContract] get; [OperationContract] set; }

        /// <summary>
        /// Gets the serialized stream byte array of the column mappings.
        /// </summary>
        [OperationContract]
        byte[] GetColumnPropertyMappings();

        /// <summary>
        /// Gets the current user
        /// </summary>
        UserBag CurrentUser { [OperationContractAttribute( IsOneWay = false )] get; }

        /// <summary>
        /// Gets the currently open subject
        /// </summary>
        SubjectBag CurrentSubject { [OperationContract] get; }

        /// <summary>
		/// Gets the currently open report
		/// </summary>
        ReportBag CurrentReportType { [OperationContract] get; }

        /// <summary>
        /// Gets the currently open job
        /// </summary>
        JobBag CurrentJob { [OperationContract] get; }

        /// <summary>
		/// Gets the state of the job
		/// </summary>
        bool IsJobOpen { [OperationContract] get; }

        /// <summary>
        /// Completes the currently open job
        /// </summary>
        [OperationContract]
        bool CompleteJob();

        /// <summary>
		/// Deletes the currently open job
		/// </summary>
        [OperationContract]
        bool DiscardJob();

        /// <summary>
		/// Puts the currently open job back in a suspended state
		/// </summary>
        [OperationContract]
        bool SuspendJob();

        /// <summary>
		/// Closes the currently open report
		/// </summary>
        [OperationContract]
        void CloseReport();

        /// <summary>
		/// Finds the jobs associated with the selected subject for the currently logged in user
		/// </summary>
        [OperationContract]
        List<JobBag> FindJobs(SubjectBag subject, Category category, bool allUsers);

        /// <summary>
		/// Finds information about the selected report
		/// </summary>
        [OperationContract]
        ReportBag FindReport(ReportBag report);

        /// <summary>
        /// Search for a subject based on the provided parameters.
        /// </summary>
        [OperationContract]
        SubjectBag FindSubject( Dictionary<string, string> searchParameters );

        /// <summary>
		/// Create a job based on a given report type and subject
		/// </summary>
        [OperationContract]
        void CreateJob(SubjectBag subject, ReportBag report, List<JobAccessionsBag> accessions = null);

        /// <summary>
		/// Subscribe to publishing
		/// </summary>
        [OperationContract]
        void Subscribe();

        /// <summary>
        /// Opens the specified subject's Case History
        /// </summary>
        /// <param name="subject">The subject to open the history for.</param>
        [OperationContract]
        void OpenHistory(SubjectBag subject);

        /// <summary>
        /// Unsubscribe from publishing
        /// </summary>
        [OperationContract]
        void Unsubscribe();

        /// <summary>
        /// Moves the clients to their pending jobs. It takes no arguments and returns nothing, but
        /// it is not marked one-way, so the caller waits until the service has finished and can
        /// receive any fault it raises.
        /// </summary>
        [OperationContract]
        void GoToPendingJobs();

        /// <summary>
        /// Given information about a subject, search for that subject and bring
        /// the window to it's location.
        /// </summary>
        /// <param name="searchParameters">The subject being searched for.</param>
        [OperationContract]
        SubjectBag GoToSubjectLocation(Dictionary<string, string> searchParameters);

        /// <summary>
        /// Returns true if all the client proxies are ready for a document request
        /// </summary>
        bool IsReadyForRequest { [OperationContract] get; }

        /// <summary>
        /// Saves the job and sends out a notification
        /// </summary>
        [OperationContract]
        bool SaveJob();

        /// <summary>
        /// Submits the job for transcription.
        /// </summary>
        [OperationContract]
        bool SubmitJob();

        /// <summary>
        /// Cancels the job
        /// </summary>
        [OperationContract]
        bool CancelJob();
    }
}
