namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Fennorio.CommonComponents.CommonDomain.BusinessObjects;
    using Fennorio.CommonComponents.CommonDomain.SREntities;

    /// <summary>
    /// Defines methods of object which request data from the server.
    /// </summary>
    public interface IDataProvider : IService, IDisposable
    {
        /// <summary>
        /// Raised after the state of the connection has changed.
        /// </summary>
        event ConnectionStateChangedDelegate ConnectionStateChanged;

        /// <summary>
        /// Raised before run a new background data request.
        /// </summary>
        event BackgroundDataRequestDelegate BackgroundDataRequestStarting;

        /// <summary>
        /// Raised after a no-callback background data request finished.
        /// </summary>
        event BackgroundDataRequestDelegate BackgroundDataRequestFinished;

        /// <summary>
        /// Raised after a callback background data request finishes, but before the callback starts asynchronously.
        /// </summary>
        event BackgroundDataRequestDelegate BackgroundDataRequestWorking;

        /// <summary>
        /// Raised when the callback of a background data request starts running, to give that callback a chance to run
        /// on the right thread before resuming the background thread.
        /// </summary>
        event BackgroundDataRequestCallbackDelegate BackgroundDataRequestWorked;

        /// <summary>
        /// Acquires a server job given a key.
        /// </summary>
        /// <param name="key">The primary key of the job on the server (PkJobs).</param>
        JobBag GetJob(string key);
        /// <summary>
        /// Acquires a server job given a key and inherits extra information.
        /// </summary>
        /// <param name="key">The primary key of the job on the server (PkJobs).</param>
        JobBag GetJobInherited(string key);

        /// <summary>
        /// Obtain report information.
        /// </summary>
        ReportBag GetReport(string pkReport);

        /// <summary>
        /// Release a report from editing on the server.
        /// </summary>
        /// <param name="pkJobs">The job key of the report to release.</param>
        void ReleaseReport(int pkJobs);

        /// <summary>
		/// Request the speech mike configuration mapping for the authors associated with the logged in user
		/// </summary>
		/// <param name="userKey">The PK of the user</param>
        UserSpeechMapping RequestSpeechMikeMapping(string userKey);

        /// <summary>
        /// Checks to see if a job with the given report and subject exists.
        /// </summary>
        /// <param name="reportKey">The primary key of the report to be tested</param>
        /// <param name="subjectKey">The primary key of the subject to be tested</param>
        /// <returns>True if a job exists.</returns>
        bool VerifyJobExists(string reportKey, string subjectKey);
        /// <summary>
        /// Checks to see if a job with the given report and subject exists, and is a draft for someone other than the current user
        /// </summary>
        /// <param name="reportKey">The primary key of the report to be tested</param>
        /// <param name="subjectKey">The primary key of the subject to be tested</param>
        /// <returns>The job bag or null if no job exists.</returns>
        JobBag VerifyDraftJobExists(string reportKey, string subjectKey);
        /// <summary>
        /// Checks to see if a job with the given report and subject exists, and is not yet in a completed state
        /// </summary>
        /// <param name="reportKey">The primary key of the report to be tested</param>
        /// <param name="subjectKey">The primary key of the subject to be tested</param>
        /// <returns>The job key or -1 if no job exists.</returns>
        int VerifyInProgressJobExists(string reportKey, string subjectKey);
        /// <summary>
        /// Checks to see if a job that is more recent or addendum exists in Advantage.
        /// </summary>
        /// <param name="jobKey">The report key</param>
        /// <returns>True if a job is completed after the report, false otherwise</returns>
        bool VerifyMoreRecentJobExists(string jobKey);
        /// <summary>
        /// Attempts to reconnect to the currently logged in dataserver
        /// </summary>
        /// <returns>True if the reconnect attempt was successful</returns>
        bool Reconnect(out bool userCancelled);

        /// <summary>
        /// Attempts to retrieve a pdf file from a word document
        /// </summary>
        /// <param name="job">The job from which we want the pdf</param>
        /// <returns>a byte array containing the pdf file contents</returns>
        byte[] GetReportDocAsPdf(JobBag job);
        /// <summary>
        /// Fills an EmailConfigurationBag beginning with methodology, than config.xml
        /// </summary>
        /// <param name="job">Job to get the methodology from, if any, otherwise the facility will be used</param>
        /// <returns>EmailConfigurationBag containing all necessary network credential information</returns>
        EmailConfigurationBag GetEmailConfiguration( JobBag job );
        /// <summary>
        /// Attempts to send an email using the provided email and config information
        /// </summary>
        /// <param name="email">The email to send, containing all the non-server side information</param>
        /// <param name="emailConfig">The configuration from the database that will be used</param>
        void SendMail( EmailBag email, EmailConfigurationBag emailConfig );
        /// <summary>
        /// Gets the most recent addendum of a given PkJobs
        /// </summary>
        /// <param name="jobKey">The jobs key of the report</param>
        /// <returns>The Addendum number as an int</returns>
        int GetMostRecentAddendum( int jobKey );
        /// <summary>
        /// Asynchronously find subject information using the given parameters
        /// </summary>
        SubjectBag FindSubject( Dictionary<string, string> searchParameters );
        /// <summary>
        /// Export a completed job to the DigiOffline server side application
        /// </summary>
        /// <param name="jobKey">The jobs key of the report</param>
        void ExportJobToDigiOffline( string jobKey );

        /// <summary>
        /// Exports a set of recorded audio waves to a server shared network directory for further processing
        /// </summary>
        /// <param name="identifiers">Unique wave identifiers to be merged in sequence</param>
        /// <param name="dictationPath">The path in which all files will be exported to</param>
        /// <param name="job">The job to which the dictation belongs too</param>
        /// <param name="authorID">Id of the author that created the wave</param>
        /// <param name="authorName">Name of the author that created the wave</param>
        /// <returns>The duration of the exported wave file in seconds</returns>
        double MergeAndExport( List<string> identifiers, string dictationPath, JobBag job, string authorID, string authorName );

        /// <summary>
        /// Compares a PIN against a sign-off password and returns whether they match. Both values
        /// are plain strings here; any encryption is up to the implementation.
        /// </summary>
        bool ValidatePIN( string signOffPassword, string PIN );
        /// <summary>
        /// Gets the users current signOffPassword.
        /// </summary>
        /// <param name="key">The users tblAuthors key.</param>
        /// <returns>A string representing the user's sign off password.</returns>
        string GetUserSignOffPassword( string key );
        /// <summary>
        /// Asynchronously update the postit flag of a job,
        /// which allows a tech note to be be displayed on user dictstatusDetail screen.
        /// </summary>
        void UpdatePostItFlag( JobBag job );
        /// <summary>
        /// Fetch all necessary data for the subject bag.
        /// </summary>
        SubjectBag GetFullSubjectBag( string key, LocationBag location = null, bool isBackground = false, DataRequestMethodInvoker callback = null );
        /// <summary>
        /// Fetch all necessary data for the subject bag everything except Patient Visits.
        /// </summary>
        SubjectBag GetFullJobSubjectBag( string pkJob, string subjectID = null, LocationBag location = null, bool isBackground = false, DataRequestMethodInvoker callback = null );
        /// <summary>
        /// Delete all cosigners from a specified job except the specified author
        /// </summary>
        /// <param name="pkJobs">Key of job to delete cosigners of</param>
        /// <param name="pkAuthor">Primary Key of author to NOT delete</param>
        void DeleteJobCosigners( object pkJobs, int pkAuthor = 0 );
        /// <summary>
        /// Deletes the images associated with a section.
        /// </summary>
        /// <param name="job">The job of the report</param>
        /// <param name="section">The section</param>
        void DeleteJobSectionImages( JobBag job, SectionBag section );
        /// <summary>
        /// Retrieves all completed sections (most recent version).
        /// </summary>
        /// <param name="activeSubject">The subject.</param>
        /// <param name="getPrevious">if set to <c>true</c> [get previous].</param>
        /// <returns>A dictionary of job bag keyed by list of sections.</returns>
        Dictionary<JobBag, List<SectionBag>> GetCompletedReportSections( SubjectBag activeSubject, bool getPrevious );
        /// <summary>
        /// Gets a single job section.
        /// </summary>
        /// <param name="jobKey">The jobs key of the report.</param>
        /// <param name="sectionKey">The sections key of the section.</param>
        /// <returns>A populated SectionBag</returns>
        SectionBag GetSection( int jobKey, int sectionKey );
        /// <summary>
        /// Retrieves all the sections for a specified job, maybe acquire extra info if initializing a new job-bag.
        /// </summary>
        /// <param name="job">Job to get sections of.</param>
        /// <param name="initialized">Enumeration denoting how to initialize this job, default is existing</param>
        /// <param name="completeOverTheShoulder">Whether or not this is an Over The Shoulder completion.</param>
        /// <returns>The list of sections for the selected job.</returns>
        List<SectionBag> GetJobSections( JobBag job, JobInitializationStatus initialized = JobInitializationStatus.Existing, bool? completeOverTheShoulder = null, bool isBackground = false, DataRequestMethodInvoker callback = null);
        /// <summary>
		/// Retrieves all the sections for a specified job, maybe acquire extra info if initializing a new job-bag.
        /// </summary>
		/// <param name="job">Job to get sections of.</param>
		/// <param name="selectedCosigner">The cosigner (can be null) to select sections for.</param>
        /// <param name="initialized">Enumeration denoting how to initialize this job, default is existing</param>
        /// <param name="completeOverTheShoulder">Whether or not this is an Over The Shoulder completion.</param>
		/// <returns>The list of sections for the selected job.</returns>
        List<SectionBag> GetJobSections( JobBag job, UserBag selectedCosigner, JobInitializationStatus initialized = JobInitializationStatus.Existing, bool? completeOverTheShoulder = null, bool isBackground = false, DataRequestMethodInvoker callback = null );
        /// <summary>
        /// Creates the default document sections and Uploads them to the DocumentFactory for a job.
        /// </summary>
        /// <param name="jobKey">Job on which sections are created.</param>
        void CreateDocumentSections( string jobKey );
        /// <summary>
        /// Updates the document sections for a job.
        /// </summary>
        /// <param name="jobKey">The jobs key of the report document to update.</param>
        void UpdateDocumentSections(string jobKey);
        /// <summary>
		/// Get data for the subject dashboard (ie Intake, Visit, etc)
        /// </summary>
        /// <param name="sectionTable">The table to pull information from and the columns to acquire.</param>
        /// <param name="subject">The subject from which to acquire the most recent information, if available.</param>
        /// <returns>The dataset returned from the Datsource.</returns>
		DataSet GetSubjectDashboardTableData( SectionTableBag sectionTable, SubjectBag subject );
        /// <summary>
        /// Creates a new job bag that is an addendum of an existing job bag.
        /// </summary>
        /// <param name="pkJobs">The job from which this addendum is created.</param>
        /// <param name="isProtected">Whether or not this is a "Protected Addendum".</param>
        /// <returns>The newly created Addendum job-bag.</returns>
        JobBag CreateJobsAddendum( int pkJobs, int pkAuthor, bool isProtected );
        /// <summary>
        /// Updates the subject's intake and visit data, given a section table and a job, to persist changes across jobs.
        /// </summary>
        /// <param name="sectionTable">The section table from which we are going to gather intake/visit data.</param>
        /// <param name="subject">The subject that we need to update.</param>
        /// <param name="job">The job from which we will gather the intake/visit data.</param>
        void UpdateSubjectDashboardTableData( SectionTableBag sectionTable, SubjectBag subject, JobBag job );
        /// <summary>
        /// Gets the word doc version of a job using byte array stream
        /// </summary>
        /// <param name="job">The job to get the rtf converted word doc version from</param>
        /// <param name="folderView">The file explorer view used to acquire the directory structure</param>
        /// <returns>the converted word document byte stream</returns>
        byte[] GetWordDocument( JobBag job, object folderView = null, bool isBackground = false, DataRequestMethodInvoker callback = null );

        /// <summary>
        /// Replaces the distribution recipients of the job with the given key. The list it returns
        /// is the stored result, so callers should use it rather than the list they passed in.
        /// </summary>
        List<JobDistributionBag> UpdateJobDistribution( string key, List<JobDistributionBag> recipients );

        /// <summary>
        /// When isBackground is true, the result is delivered through the callback. Callers should
        /// not rely on the return value in that case.
        /// </summary>
        List<JobDistributionBag> GetJobDistribution( string key, bool isBackground = false, DataRequestMethodInvoker callback = null );

        /// <summary>
        /// completeOverTheShoulder is a nullable bool, so null means "not specified" and is
        /// distinct from false. The same isBackground and callback pattern applies as on the other
        /// asynchronous requests.
        /// </summary>
        void SetJobStatus(JobBag job, JobBag.Statuses status, bool? completeOverTheShoulder = null, bool isBackground = false, DataRequestMethodInvoker callback = null);

        /// <summary>
        /// completingDataEntryReport is a nullable bool, so null leaves the choice to the
        /// implementation. Passing false is an explicit choice.
        /// </summary>
        void DiscardJob( JobBag job, bool? completingDataEntryReport = null, bool isBackground = false, DataRequestMethodInvoker callback = null );

        /// <summary>
        /// Persists the counters already held on the subject. Use PopulateSubjectCounters to load
        /// them first.
        /// </summary>
        void SaveSubjectCounters( SubjectBag subject );

        /// <summary>
        /// Returns whether the job's status is still valid for the caller to act on.
        /// </summary>
        bool ValidateJobStatus( JobBag job );

        /// <summary>
        /// Subject keys are int here, while most job keys in this interface are strings. Callers
        /// convert between the two.
        /// </summary>
        List<AuthorSubjectCounterBag> GetSubjectCounters( int subjectKey );

        /// <summary>
        /// Updates a single author counter for the subject. Unlike ModifyAuthorCounter, this is not
        /// documented to insert when the counter is missing.
        /// </summary>
        void UpdateSubjectCounter( int subjectKey, AuthorSubjectCounterBag counter );

        /// <summary>
        /// This method will either update or insert a counter based on whether or not 
        /// the given bag has a primary key
        /// </summary>
        /// <param name="authorCounter">The author counter to update or insert</param>
        void ModifyAuthorCounter( AuthorCounterBag authorCounter );

        /// <summary>
        /// Returns the key of the new author as an int. It takes a distribution bag rather than a
        /// user bag.
        /// </summary>
        int AddAuthor( JobDistributionBag author );

        /// <summary>
        /// Updates only the address of the author, leaving the other author details to
        /// UpdateAuthor.
        /// </summary>
        void UpdateUserAddress( JobDistributionBag author );

        /// <summary>
        /// Updates the author from a distribution bag. For a new author, use AddAuthor instead.
        /// </summary>
        void UpdateAuthor( JobDistributionBag author );

        /// <summary>
        /// Subject Lookup method in Transcription Workstation
        /// </summary>
        /// <param name="searchParameters">Collection of parameters for the subject search</param>
        /// <param name="pkAuthor">The author's primary key</param>
        /// <param name="pkFacility">The facility's primary key</param>
        /// <returns>Table containing matching subject information</returns>
        DataTable SubjectLookup( Dictionary<string, string> searchParameters, string pkAuthor, bool hidePatientVisits, int? pkFacility = null );

        /// <summary>
        /// Results arrive only through the callback; the method itself returns nothing.
        /// </summary>
        void RequestJobsForDrafts( DataRequestMethodInvoker callback = null );

        /// <summary>
        /// Unlike the drafts and in-process requests, this one defaults to running in the
        /// background.
        /// </summary>
        void RequestJobsForPending( Category selectedCategory, DataRequestMethodInvoker callback = null, bool isBackground = true );

        /// <summary>
        /// Results arrive only through the callback.
        /// </summary>
        void RequestJobsForInProcess( DataRequestMethodInvoker callback = null );

        /// <summary>
        /// applicationID and culture select which stored settings set is updated.
        /// </summary>
        void UpdateApplicationSettings( List<ApplicationSettingsBag> settings, string applicationID, string culture, bool isBackground = false );

        /// <summary>
        /// Takes a string job key, unlike SuspendJob on ICentroProxy, which acts on the open job.
        /// </summary>
        void SuspendJob( string jobKey, bool isBackground = false, DataRequestMethodInvoker callback = null );

        /// <summary>
        /// Every filter is required and the results come only through the callback. dateAfter and
        /// dateBefore bound the search range.
        /// </summary>
        void FindCompletedSubjects( string subjectName, string subjectID, string accountNumber, string orderNumber, string reportType, DateTime dateAfter, DateTime dateBefore, string authorName, LocationBag location, DataRequestMethodInvoker callback );

        /// <summary>
        /// All arguments are required, including isBackground and callback. page selects paged
        /// retrieval.
        /// </summary>
        void GetSubjects(Category category, bool page, LocationBag location, Period period, string sort, bool dictations, bool isBackground, DataRequestMethodInvoker callback);

        /// <summary>
        /// Looks up the section table by name. Callers should expect that a name may not resolve to
        /// a table.
        /// </summary>
        SectionTableBag GetSectionTableFromName( string sectionTableName );

		/// <summary>
		/// Returns the quick lists for the problem list feature.
		/// </summary>
		List<ProblemQuickListBag> GetProblemQuickLists();

		/// <summary>
		/// Returns the formatting for the problem list as a single string.
		/// </summary>
		string GetProblemListFormatting();

        /// <summary>
        /// Fills the counters on the given subject bag in place. Nothing is returned.
        /// </summary>
        void PopulateSubjectCounters( SubjectBag subject );

        /// <summary>
        /// Returns the last cosigner of the job as a user bag, or possibly null if there is none.
        /// </summary>
        UserBag GetLastJobCosigner( string jobKey );

        /// <summary>
        /// Returns the images for the whole subject, not for a single job.
        /// </summary>
        List<SectionImageBag> GetSectionImages( SubjectBag subject );

        /// <summary>
        /// Both lists are returned as out parameters, so they are assigned even though nothing else
        /// is returned.
        /// </summary>
        void GetDefaultDistributionData( out List<Recipient> authors, out List<Facility> facilities );

        /// <summary>
        /// Uses an int facility key and returns a format string for facility addresses.
        /// </summary>
        string GetFacilityAddressFormat( int facilityKey );

        /// <summary>
        /// Persists changes to the notification.
        /// </summary>
        void UpdateNotifications( NotificationBag notification );

        /// <summary>
        /// Records a status transition from oldStatus to newStatus in the job history, tagged with
        /// the transaction ID.
        /// </summary>
        void AddToMXLHistory( string key, JobBag.TransactionID transactionID, JobBag.Statuses oldStatus, JobBag.Statuses newStatus );

        /// <summary>
        /// Returns the history entries recorded for the job, including those written by
        /// AddToMXLHistory.
        /// </summary>
        List<JobHistoryBag> GetJobHistory( JobBag job );

        /// <summary>
        /// The keys are strings here and are passed to IDocumentFactory.ResetCosignatureBlocks as
        /// ints.
        /// </summary>
        void ResetCosignatureBlocks( string key, string authorKey );

        /// <summary>
        /// Both isBackground and callback are required, so the caller always chooses the threading.
        /// </summary>
        void ReturnJobToAuthor( UserBag author, JobBag currentJob, bool isBackground, DataRequestMethodInvoker callback );

        /// <summary>
        /// When clearUnsignedCosigners is true, cosigners who have not signed are cleared. The
        /// result reports success.
        /// </summary>
        bool UpdateJobCosigners( JobBag job, UserBag cosigner, bool clearUnsignedCosigners = false );

        /// <summary>
        /// Switches the job between its normal and alternate distribution.
        /// </summary>
        void UpdateJobDistributionMethod( string jobKey, bool useAlternateDistribution );
        /// <summary>
        /// Creates an entry appropraitely for a CSC job with CSCDICT object using
        /// the data store procedure sp_CreateCSCDICTJob
        /// </summary>
        /// <param name="jobKey">The jobs key of the report</param>
        void CreateCSCDICTVRJob( string jobKey );

        /// <summary>
        /// Returns the new dictation number through an out parameter. UpdateCSCDICTJob needs that
        /// number later.
        /// </summary>
        void CreateNewCSCDICTJob( string jobKey, double jobLength, string jobPath, out string dictationNumber, JobBag.Statuses CSCDICTJobStatus, DataRequestMethodInvoker callback = null );

        /// <summary>
        /// dictationNumber must be the one produced by CreateNewCSCDICTJob for this job.
        /// </summary>
        void UpdateCSCDICTJob( string jobKey, double jobLength, string jobPath, string dictationNumber, JobBag.Statuses CSCDICTJobStatus, DataRequestMethodInvoker callback = null );

        /// <summary>
        /// Copies the file into the job's dictation path.
        /// </summary>
        void CopySRDFileToDictationPath( string SRDFile, string jobPath, DataRequestMethodInvoker callback = null );

    /// <summary>
    /// Writes one column of the job by name. Both the field and the value are passed as strings.
    /// </summary>
    void UpdateJobField( string key, string field, string value );

        /// <summary>
        /// Persists the changes to the location.
        /// </summary>
        void UpdateLocation( LocationBag location );

        /// <summary>
        /// Returns a path and also outputs jobPath. Pass jobPath to GetFullDictationPath to resolve
        /// the full location.
        /// </summary>
        string CreateDictationPath( string authorID, string subjectID, out string jobPath );

        /// <summary>
        /// Expands a jobPath from CreateDictationPath into the full dictation path.
        /// </summary>
        string GetFullDictationPath( string jobPath );
         
        /// <summary>
        /// Returns the cosigners of the job, as opposed to GetLastJobCosigner, which returns a
        /// single user.
        /// </summary>
        List<CosignerBag> GetJobCosigners( JobBag job );

        /// <summary>
        /// Returns the last author who signed the job.
        /// </summary>
        UserBag GetLastAuthorToSign( JobBag job );

        /// <summary>
        /// Returns whether the signature succeeded. pkUser identifies the signer.
        /// </summary>
        bool SignJob( JobBag job, bool inBackground, string pkUser );

        /// <summary>
        /// Looks up the user by primary key.
        /// </summary>
        UserBag FindUser( string pkUser );

        /// <summary>
        /// Returns a raw DataRow rather than a bag, so callers read the columns by name.
        /// </summary>
        DataRow GetAuthorFromID( string AuthorID );

        /// <summary>
        /// Returns a raw DataRow matching the search parameters.
        /// </summary>
        DataRow GetAuthor(Dictionary<string, string> searchParameters);

        /// <summary>
        /// Returns a raw DataRow for the transcriptionist ID.
        /// </summary>
        DataRow GetTranscriptionist( string tranID );

        /// <summary>
        /// Updates the signOffPassword in tblAuthors.
        /// </summary>
        /// <param name="pkAuthor">The authors pkAuthor</param>
        /// <returns>If not successful, return a string value containing the error information.</returns>
        string UpdateUserSignOffPassword( string pkAuthor, string signOffPassword, bool inBackground = false );

        /// <summary>
        /// This synchronous overload returns the new job. The overload that takes a callback
        /// returns nothing.
        /// </summary>
        JobBag CreateJob( ReportBag report, SubjectBag subject );

        /// <summary>
        /// Opens the job for editing. ReleaseReport releases a report from editing.
        /// </summary>
        void OpenJobForEdit( JobBag job );

        /// <summary>
        /// Returns the calendars for the user ID.
        /// </summary>
        List<CalendarBag> GetCalendars( string userID );

        /// <summary>
        /// Returns the jobs linked to the appointment key.
        /// </summary>
        List<JobBag> GetAppointmentJobs( string key );

        /// <summary>
        /// Returns the appointment with its treatment and diagnosis filled in.
        /// </summary>
        AppointmentBag FillTreatmentAndDiagnosis( AppointmentBag appointment );
        /// <summary>
        /// Adds a recipient to a job
        /// </summary>
        /// <param name="jobKey">PkJobs to use as a foreign key</param>
        /// <param name="ID">GUID referencing the key in tblrolodex or tblAuthors</param>
        /// <param name="recipientOrder">Which recipient order index this is, starting with 1</param>
        void CreateJobMembers( string jobKey, Guid ID, int recipientOrder );

        /// <summary>
        /// Status is a Category. Results are returned, or delivered through the callback when
        /// running in the background.
        /// </summary>
        List<JobBag> GetJobs( SubjectBag subject, bool allUsers, Category status, Period period, bool isBackground = false, DataRequestMethodInvoker callback = null );
         
        /// <summary>
        /// knownJobs lets the implementation skip reports the client already holds.
        /// </summary>
        List<JobBag> DownloadCompletedReports( List<JobBag> knownJobs );

        /// <summary>
        /// Returns the job's audio as a byte array.
        /// </summary>
        byte[] GetAudioFile( JobBag job );

        /// <summary>
        /// Looks up the lock held by a specific author on a specific job. Both keys are ints.
        /// </summary>
        JobLockedBag GetJobLocked( int authorKey, int jobKey );

        /// <summary>
        /// Looks up the lock on the job, whichever author holds it.
        /// </summary>
        JobLockedBag FindJobLocked( string jobKey );

        /// <summary>
        /// Returns every lock held by the author.
        /// </summary>
        List<JobLockedBag> GetJobsLocked( int authorKey );

        /// <summary>
        /// Returns the stored lock, which may carry values the input did not have.
        /// </summary>
        JobLockedBag InsertJobLocked( JobLockedBag jobLockedBag );

        /// <summary>
        /// Both runInBackground and the callback are optional. Without them the call is
        /// synchronous.
        /// </summary>
        void UpdateJobLocked( JobLockedBag jobLockedBag, bool runInBackground = false, DataRequestMethodInvoker callback = null );

        /// <summary>
        /// Removes the lock on the job for any author. The overload below limits it to one author.
        /// </summary>
        void DeleteJobLocked( string jobKey, bool runInBackground = false, DataRequestMethodInvoker callback = null );

        /// <summary>
        /// Removes only this author's lock on the job.
        /// </summary>
        void DeleteJobLocked( string jobKey, string authorKey, bool runInBackground = false, DataRequestMethodInvoker callback = null );

        /// <summary>
        /// Persists the calendar's grid layout.
        /// </summary>
        void SetCalendarUserGridLayout( CalendarBag calendar );

        /// <summary>
        /// Reads a single column from the named table for the subject, returned as a string.
        /// </summary>
        string GetSubjectField( SubjectBag subject, string tableName, string columnName );

        /// <summary>
        /// The status is passed as a single char code, not as JobBag.Statuses.
        /// </summary>
        void UpdateJobStatus( string key, char newStatus );

        /// <summary>
        /// usesSpeechMagic is passed on as the SMWaveFiles flag of
        /// IDocumentFactory.MergeExportedWaveFiles. The result is a string.
        /// </summary>
        string MergeExportedWavefiles( List<SectionBag> sections, bool usesSpeechMagic );

        /// <summary>
        /// Returns the duration of the created wave file.
        /// </summary>
        double CreateCSCWaveFile( string sourceFile, string destinationFile, JobBag job, string authorID, string authorName );
        
        /// <summary>
        /// Sets the appointment state for the job.
        /// </summary>
        void UpdateAppointmentState( JobBag job, AppointmentBag.AppointmentState state );

        /// <summary>
        /// Takes a string key, while IDocumentFactory.CreateDocument takes an int and a completion
        /// flag.
        /// </summary>
        void CreateDocument( string jobKey );

        /// <summary>
        /// Completes the listed jobs for the user.
        /// </summary>
        void BatchComplete( string userKey, List<JobBag> jobsToComplete );

        /// <summary>
        /// All four job lists are out parameters and are always assigned. The callback takes an
        /// int.
        /// </summary>
        void SynchronizeJobs( Helpers.Delegates.IntParamMethodInvoker callback, out List<JobBag> jobsToComplete, out List<JobBag> jobsToSendToTran, out List<JobBag> jobsToUpdate, out List<JobBag> jobsToDiscard );

        /// <summary>
        /// openJobIfOnlyOne and openLastJob control which job is opened once the results arrive.
        /// jobToSelect chooses the job to select.
        /// </summary>
        void RequestSubjectJobs( SubjectBag subject, bool allUsers, Category selectedCategory, Period period, bool openJobIfOnlyOne, bool toDoDictations, bool completedJobs, JobBag jobToSelect, DataRequestMethodInvoker callback, bool openLastJob = false);

        /// <summary>
        /// Both runInBackground and the callback are required.
        /// </summary>
        void CloseJob( JobBag job, bool runInBackground, DataRequestMethodInvoker callback );

        /// <summary>
        /// pkJobsInherit set to 0 means no job is inherited. Results come through the callback.
        /// </summary>
        void CreateJob(ReportBag report, SubjectBag subject, int pkJobsInherit = 0, JobBag.TransactionID transactionId = JobBag.TransactionID.None, DataRequestMethodInvoker callback = null, List<JobAccessionsBag> accessions = null);

        /// <summary>
        /// Persists the mapping returned by RequestSpeechMikeMapping.
        /// </summary>
        void UpdateSpeechMikeMapping( UserSpeechMapping mapping );

        /// <summary>
        /// Sends the job back to transcription. Both runInBackground and the callback are required.
        /// </summary>
        void ReturnJobToTranscription( string jobKey, bool runInBackground, DataRequestMethodInvoker callback );

        /// <summary>
        /// updateDocument controls whether the server document is also updated. complete marks the
        /// job complete.
        /// </summary>
        void UpdateSectionData( JobBag job, List<SectionBag> sections, bool updateDocument, bool complete, bool inBackground );

        /// <summary>
        /// jobSectionsBeforeEdit is the snapshot that the job is restored to.
        /// </summary>
        void RestoreJob( JobBag job, List<SectionBag> jobSectionsBeforeEdit );

        /// <summary>
        /// Like FindSubject, but limited to the given location.
        /// </summary>
        SubjectBag FindSubjectInLocation( string locationKey, Dictionary<string, string> searchParameters );
        /// <summary>
        /// Starts a server-side edit, which maps to IDocumentFactory.EditDocument.
        /// </summary>
        void EditDocumentOnServer( string jobKey );

        /// <summary>
        /// All seven counts are out parameters and are always assigned.
        /// </summary>
        void GetJobCounters( string currentUserKey, out int awaitingUploadCount, out int draftCount, out int pendingCount,out int myPendingCount, out int pendingOthersCount, out int inProcessCount, out int inboxCount );

        /// <summary>
        /// Returns the configuration as a raw table.
        /// </summary>
        DataTable GetSRLearningConfiguration();

        /// <summary>
        /// Returns the URL as a string.
        /// </summary>
        string GetPANDAWebRxURL();

        /// <summary>
        /// Returns the configuration for ILogibecGDEController.
        /// </summary>
        LogibecGDEConfig GetLogibecGDEConfig();
        /// <summary>
        /// Returns the field definitions.
        /// </summary>
        List<FieldDefinitionBag> GetFieldDefinitions();
        /// <summary>
        /// pkDepartment is an int. The result is a raw table of columns.
        /// </summary>
        DataTable GetDepartmentSummaryTableColumns( int pkDepartment );
        /// <summary>
        /// pkJobs is a string here, but the matching getter takes an int.
        /// </summary>
        void InsertCSCSRRecognitionContents( string pkJobs, RecognitionContents recognizedContents );
        /// <summary>
        /// Returns the contents stored by InsertCSCSRRecognitionContents.
        /// </summary>
        RecognitionContents GetCSCSRRecognitionContents( int pkJobs );
        /// <summary>
        /// Returns whether the server responded.
        /// </summary>
        bool PingServer();
        /// <summary>
        /// All three keys are strings.
        /// </summary>
        List<JobAccessionsBag> GetAccessions( string pkAuthor, string pkJobs, string pkDemographic );
        /// <summary>
        /// Checked accessions are added and unchecked ones are removed in a single call.
        /// </summary>
        void UpdateJobAccessions( int pkAuthor, int pkJobs, List<JobAccessionsBag> checkedAccessions, List<JobAccessionsBag> uncheckedAccessions );

        /// <summary>
        /// Gets list of job attachment bags for a given job
        /// </summary>
        /// <param name="jobKey">PkJobs value of the job</param>
        /// <returns>List of job attachment bags</returns>
        List<JobAttachmentBag> GetJobAttachments(int jobKey);

        /// <summary>
        /// Sets list of job attachment bags for a given job
        /// </summary>
        /// <param name="job">Job bag to save attachments for</param>
        void SetJobAttachments(JobBag job);

        /// <summary>
        /// Returns the news feed for the subject key.
        /// </summary>
        List<NewsFeedBag> GetSubjectNewsFeed(int subjectKey);

        /// <summary>
        /// Gets the dragon medical server configuration from Advantage.
        /// </summary>
        DragonMedicalConfig GetDragonMedicalConfig();
    }
}
