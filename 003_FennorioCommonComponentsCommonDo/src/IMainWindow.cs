using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Forms;
using Fennorio.CommonComponents.CommonDomain.BusinessObjects;
using Fennorio.CommonComponents.CommonDomain.Interfaces;

namespace Fennorio.CommonComponents.CommonDomain
{
    /// <summary>
    /// Contract for the main window. The data-request event and Invoke let non-UI code reach the
    /// window and marshal calls onto its thread.
    /// </summary>
    public interface IMainWindow : IService, IDisposable
    {
        /// <summary>
        /// Fired when the user requests an external (Proxy Server) data request.
        /// </summary>
        event EventHandler<DataRequestEventArgs> DataRequest;

        /// <summary>
        /// Raised when a new job is created. Should happen when a job has been opened in read only and has been closed, and when a new job has been opened.
        /// </summary>
        event EventHandler<NewJobCreatedEventArgs> NewJobCreated;

        /// <summary>
        /// Raised when a currently-open job has been closed.
        /// </summary>
        event EventHandler<JobClosedEventArgs> JobClosed;

        /// <summary>
        /// Raised when a currently-open job has been opened for editing.
        /// </summary>
        event EventHandler<JobOpenedEventArgs> JobOpened;


        //Event raised when the transcriptionist needs to open a case blocked because of the Lock Module functionality
        event EventHandler<OpenCaseEventArgs> OpenCaseRequested;

        /// <summary>
        /// Raised before the application restarts, which gives subscribers a chance to save state.
        /// </summary>
        event EventHandler BeforeApplicationRestart;

        /// <summary>
        /// Gets and sets the user.
        /// </summary>
        /// <value>The user.</value>
        UserBag User { get; set; }

        /// <summary>
        /// Gets and sets the <see cref="FormWindowState">WindowState</see>
        /// </summary>
        FormWindowState WindowState { get; set; }

        /// <summary>
        /// The default search terms. This gets updated when sub forms add or remove terms.
        /// </summary>
        List<WebSearchBag> DefaultWebSearches { get; set; }

        /// <summary>
        /// The SR learning configuration metadata. This should be set while the splash
        /// screen is being shown.
        /// </summary>
        DataTable SrLearningConfig { get; set; }

        /// <summary>
        /// Read-only view. Replace its contents through SetAvailableReports.
        /// </summary>
        ReadOnlyCollection<ReportBag> AvailableReports { get; }

        void Close();

        void CloseReport();

        void OpenJob(JobBag job, SubjectBag subject, bool readOnly);

        void SetAutotexts(List<AutotextBag> theAutotexts, List<DepartmentAutotextBag> departmentAutotexts, bool updateSpeechEngine);

        void SetDashboardTables(List<DashboardBag> dashboardBags, List<SectionTableBag> tableBags);

        void SetInboxData();

        void SetDashboardHeadings(List<DashboardHeadingBag> theDashboardHeadings);

        void SetProblemQuickList(List<ProblemQuickListBag> quickList);

        void SetProblemListFormatting(string formattingXML);

        void SetAvailableReports(List<ReportBag> reportList, Dictionary<string, List<string>> locationAssignments, Dictionary<string, List<string>> calendarAssignments);

        void SetLocations(List<LocationBag> locations);

        void EmergencyQuickSave();

        SubjectBag CurrentSubject { get; }

        ReportBag CurrentReportType { get; }

        DistributionViewModel CurrentDistributionViewModel { get; }
        
        JobBag CurrentJob { get; }

        /// <summary>
        /// Completes the currently opened job.
        /// </summary>
        bool CompleteCurrentJob();

        /// <summary>
        /// Discards the currently opened job.
        /// </summary>
        bool DiscardCurrentJob();

        /// <summary>
        /// call this when the user clicks the suspend button. prompts the user if they are certain
        /// </summary>
        bool SuspendCurrentJob();

        void CreateNewJob(ReportBag report, SubjectBag subject, List<JobAccessionsBag> accessions);

        bool IsProxyConnected { get; set; }

        string ApplicationID { get; }

        /// <summary>
        /// jobToSelect defaults to null, so callers may leave it out.
        /// </summary>
        void RequestSubjectJobs(SubjectBag subject, bool allUsers, Category selectedCategory, bool history, bool openJobIfOnlyOne, JobBag jobToSelect = null);

        void GoToPendingJobs();

        SubjectBag GoToSubjectLocation(Dictionary<string, string> searchParameters);

        /// <summary>
        /// Check this before raising DataRequest.
        /// </summary>
        bool IsReadyForProxyRequest { get; }

        /// <summary>
        /// Saves the report data on the open job. Returns true if saved, false if not.
        /// </summary>
        bool SaveCurrentJob();

        /// <summary>
        /// Marshals a call onto the window's UI thread. Check IsDisposed and IsHandleCreated first,
        /// because a window that has no handle or has been disposed cannot take the call.
        /// </summary>
        object Invoke(Delegate method);

        bool IsDisposed { get; }

        bool IsHandleCreated { get; }

        /// <summary>
        /// Updates the main ribbon when a sub form takes focus.
        /// </summary>
        void UpdateRibbonForSubForms(bool inContext);

        void ShowNotificationForm();

        /// <summary>
        /// Submits the current job, sending the contents to the server.
        /// </summary>
        bool SubmitCurrentJob();

        /// <summary>
        /// Cancels an existing change in dictations
        /// </summary>
        bool CancelCurrentJob();

        /// <summary>
        /// When a time out occurs update the StreamingStatus with expire and reset timer.
        /// </summary>
        void StreamServerConnectionTimeOut();

        /// <summary>
        /// Displays the job history of a subject.
        /// A subject must be currently in context.
        /// </summary>
        void ShowSubjectHistory();
    }
}
