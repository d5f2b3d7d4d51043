/*
 * Declares a WCF service contract whose operations read and write users, subjects, jobs, reports,
 * sections, distribution lists, cosigners, dashboards, job locks, autotexts, autocommands and
 * configuration, using serialized bag objects, DataTables, DataSets and primitive keys. Every
 * method carries OperationContract, so when reached through a WCF channel each argument and result
 * crosses the wire as a serialized copy, not a shared reference. GetUser and GetUserFromAlias
 * return an int through an out parameter named token, and many other operations take an int token
 * as input. Operations with more than one result use out or ref parameters, which WCF sends back
 * in the reply alongside the return value.
 */
namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    /// <summary>
    /// ServiceContract sets no Name or Namespace, so the contract name exposed to clients is the
    /// interface name and the default namespace applies. Renaming the interface therefore changes
    /// the contract that existing clients were generated against.
    /// </summary>
    [System.ServiceModel.ServiceContract]
    public interface IBusinessObjectFactory
    {
        /// <summary>
        /// Besides the UserBag, the out parameter hands an int back to the caller in the same
        /// reply. The caller must supply a variable to receive it. Operations further down take an
        /// int parameter of the same name, token.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.UserBag GetUser(out int token);

        /// <summary>
        /// The user key is a string here, while several other user and author keys in this
        /// contract, such as pkUser in GetDepartmentDashboards, are int.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.UserBag FindUser(string pkUser);

        /// <summary>
        /// The same bag type is both the search input and the result. Over a channel the returned
        /// SubjectBag is a separate deserialized object, so nothing written on the service side
        /// reaches the argument the caller passed.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.SubjectBag FindSubject(Fennorio.CommonComponents.CommonDomain.BusinessObjects.SubjectBag subjectInfo);

        /// <summary>
        /// pkFacility is nullable with a default of null. C# default values are filled in by the
        /// compiler at call sites compiled against this interface and are not part of WCF metadata,
        /// so a proxy generated from metadata must pass every argument.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Data.DataTable SubjectLookup(System.Collections.Generic.Dictionary<string, string> searchParameters, string pkAuthor, bool hidePatientVisits, int? pkFacility = null);

        /// <summary>
        /// A JobBag carries the search values in and another JobBag carries the match back.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag FindJob(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag parameters);

        /// <summary>
        /// Takes a string and returns a string. The matching write operation,
        /// UpdateUserSignOffPassword, appears further down and also returns a string.
        /// </summary>
        [System.ServiceModel.OperationContract]
        string GetUserSignOffPassword(string Key);

        /// <summary>
        /// Has the same out token shape as GetUser but selects the user by an alias string.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.UserBag GetUserFromAlias(string alias, out int token);

        /// <summary>
        /// The result is a raw byte array whose layout this contract does not describe, so the
        /// implementation and its callers must agree on the format elsewhere.
        /// </summary>
        [System.ServiceModel.OperationContract]
        byte[] GetColumnPropertyMappings();

        /// <summary>
        /// The dictionary is serialized into the reply, so the caller receives its own instance and
        /// can change it without affecting the service.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.Dictionary<string, string> GetJobBagCaptions();

        //Work Lists and Subject Lists
        [System.ServiceModel.OperationContract]
        System.Data.DataTable GetSubjectsTable(int token, Category category,
            Period periodOfTime, Fennorio.CommonComponents.CommonDomain.BusinessObjects.LocationBag location);

        /// <summary>
        /// Filters by a subject, a Category, a Period and an allUsers flag, together with the
        /// token. All of these travel in one request message.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag> GetJobs(int token,
            Fennorio.CommonComponents.CommonDomain.BusinessObjects.SubjectBag subject, Category category,
            bool allUsers, Period periodOfTime);

        /// <summary>
        /// GetJobsDrafts and GetJobsInProcess take only the token. GetJobsPending also takes a
        /// Category.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag> GetJobsDrafts(int token);

        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag> GetJobsPending(int token, Category category);

        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag> GetJobsInProcess(int token);

        /// <summary>
        /// The job key is an int here, while CompleteJob, SuspendJob, the ReturnJob operations and
        /// several others take a string key.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag GetJob(int key);

        //AD-40806 If a draft job already exists for a Subject, we don't want the Dictator to work/edit they need to create an 
        //addendum to add report sections
        [System.ServiceModel.OperationContract]
        int GetMostRecentAddendum(int jobKey);

        /// <summary>
        /// Takes an int key and returns one JobBag. CreateJobInherited further down takes a token
        /// and an int named pkJobsInherit.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag GetJobInherited(int key);
        
        /// <summary>
        /// pkReport is a string and pkAuthor is an int that defaults to 0. That default applies
        /// only to callers compiled against this interface.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.ReportBag GetReport(string pkReport, int pkAuthor = 0);

        //Report Launcher
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.ReportBag> GetReports(int token, out System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> locationAssignments, out System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> calendarAssignments);
        
        /// <summary>
        /// Has exactly the same parameters as GetReports. WCF requires unique operation names
        /// within a contract unless OperationContract.Name is set, so a variant with the same shape
        /// needs its own method name. Both fill two out dictionaries mapping a string to a list of
        /// strings.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.ReportBag> GetReportsWithCoSigners(int token, out System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> locationAssignments, out System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> calendarAssignments);

        /// <summary>
        /// ClientDisplay is a type nested in LocationBag, so callers refer to it as
        /// LocationBag.ClientDisplay.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.LocationBag> GetLocations(int token, Fennorio.CommonComponents.CommonDomain.BusinessObjects.LocationBag.ClientDisplay clientDisplay);

        /// <summary>
        /// The whole ReportBag is serialized into the request, not just a key.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.SectionBag> GetReportSections(Fennorio.CommonComponents.CommonDomain.BusinessObjects.ReportBag report);

        /// <summary>
        /// The last two parameters default to TransactionID.None and to null, so a null accessions
        /// list is a legal argument. The audio is sent as one byte array inside a single message,
        /// so its size is bounded by the binding's message size quota.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag CreateJob(
            int token,
            Fennorio.CommonComponents.CommonDomain.BusinessObjects.SubjectBag subject, 
            Fennorio.CommonComponents.CommonDomain.BusinessObjects.ReportBag report, 
            byte[] audioFile,
            int priorityLevel, 
            Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag.TransactionID transactionId = Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag.TransactionID.None,
            System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobAccessionsBag> accessions = null);

        /// <summary>
        /// Returns nothing. OperationContract defaults to two-way, so the caller still waits for
        /// the reply, and failures arrive as faults.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void CompleteJob(string key, bool sign);

        /// <summary>
        /// Identifies the job by a string key and returns nothing.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void SuspendJob(
            string key);

        /// <summary>
        /// Takes the whole JobBag, unlike CompleteJob and SuspendJob, which take only a string key.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void DiscardJob(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag job);

        /// <summary>
        /// Returns a bool. Here the token is the last parameter, whereas GetJobs and others take it
        /// first, so argument order must follow each signature.
        /// </summary>
        [System.ServiceModel.OperationContract]
        bool UpdateSectionData(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag job, System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.SectionBag> sections, int token);

        /// <summary>
        /// Returns the section list and leaves the JobBag argument as passed. GetJobSectionData2
        /// differs in taking the job by ref.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.SectionBag> GetJobSectionData(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag job);

        /// <summary>
        /// Because job is passed by ref, WCF returns the service's JobBag in the reply and assigns
        /// it to the caller's variable. Any earlier reference the caller kept to the old JobBag
        /// does not see those changes.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.SectionBag> GetJobSectionData2(ref Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag job);

        /// <summary>
        /// Takes a token and a SubjectBag and returns nothing.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void AddSubjectToMRUList(int token, Fennorio.CommonComponents.CommonDomain.BusinessObjects.SubjectBag subject);

        /// <summary>
        /// Takes the same token and Category as GetJobCount and also returns an int.
        /// </summary>
        [System.ServiceModel.OperationContract]
        int GetSubjectCount(int token, Category jobCategory);

        [System.ServiceModel.OperationContract]
        int GetJobCount(int token, Category jobCategory);

        /// <summary>
        /// Returns a DataTable rather than a typed list. Callers read its columns by name.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Data.DataTable GetJobCounters(int token);

        /// <summary>
        /// Returns the list that UpdateAutotexts accepts, both keyed by token.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.AutotextBag> GetAutotexts(int token);

        /// <summary>
        /// subjectID defaults to null, so a caller compiled against this interface may omit it.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.SectionImageBag> GetSubjectImages(string subjectID = null);

        /// <summary>
        /// Returns void, so both lists reach the caller only through the two out parameters.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void GetDistributionDefaultData(out System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.Recipient> authors, out System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.Facility> facilities);
        
        /// <summary>
        /// Takes an int facility key and returns a string.
        /// </summary>
        [System.ServiceModel.OperationContract]
        string GetFacilityAddressFormat(int facilityKey);

        /// <summary>
        /// Returns JobDistributionBag items for a string job key.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobDistributionBag> GetJobDistribution(string key);

        /// <summary>
        /// Sends a recipient list and receives a list of the same type back. Over a channel these
        /// are new objects, so the caller uses the returned list rather than the one it sent.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobDistributionBag> UpdateJobDistribution(string key, System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobDistributionBag> recipients);

        /// <summary>
        /// Requires both a SubjectBag and a LocationBag. GetFullJobSubject instead starts from a
        /// job key and makes the subject and location optional.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.SubjectBag GetFullSubject(Fennorio.CommonComponents.CommonDomain.BusinessObjects.SubjectBag subject, Fennorio.CommonComponents.CommonDomain.BusinessObjects.LocationBag location);

        /// <summary>
        /// subjectID and location both default to null. Those defaults exist only for callers
        /// compiled against this interface.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.SubjectBag GetFullJobSubject(string pkJob, string subjectID = null, Fennorio.CommonComponents.CommonDomain.BusinessObjects.LocationBag location = null);

        /// <summary>
        /// Takes the whole JobBag plus a token and returns nothing.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void CloseJob(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag job, int token);

        /// <summary>
        /// The token comes first here, before the LocationBag.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void UpdateLocation(int token, Fennorio.CommonComponents.CommonDomain.BusinessObjects.LocationBag location);

        /// <summary>
        /// product defaults to ProductsEnum.Centro. The mapping is selected by a string userID, not
        /// by the int keys used elsewhere.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.UserSpeechMapping GetSpeechMikeMapping(string userID, Fennorio.CommonComponents.CommonDomain.BusinessObjects.ProductsEnum product = Fennorio.CommonComponents.CommonDomain.BusinessObjects.ProductsEnum.Centro);

        /// <summary>
        /// Takes the same UserSpeechMapping type that GetSpeechMikeMapping returns.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void UpdateSpeechMikeMapping(Fennorio.CommonComponents.CommonDomain.BusinessObjects.UserSpeechMapping mapping);

        /// <summary>
        /// DateAfter and DateBefore are non-nullable DateTime values, so both bounds must always be
        /// passed. Several string parameters sit next to each other, so swapping two of them still
        /// compiles.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Data.DataTable FindSubjects(int token, string SubjectName, string SubjectID, System.DateTime DateAfter, System.DateTime DateBefore,
            string JobNumber, string AuthorName, Fennorio.CommonComponents.CommonDomain.BusinessObjects.LocationBag location);

        /// <summary>
        /// Differs from FindSubjects by taking AccountNumber where FindSubjects takes JobNumber,
        /// and by adding OrderNumber and ReportKey at the end. It has the same non-nullable date
        /// bounds.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Data.DataTable FindCompletedSubjects(int token, string SubjectName, string SubjectID, System.DateTime DateAfter, System.DateTime DateBefore,
            string AccountNumber, string AuthorName, Fennorio.CommonComponents.CommonDomain.BusinessObjects.LocationBag location, string OrderNumber, string ReportKey);

        /// <summary>
        /// Takes no token, unlike FindCompletedJobs, which takes the same other inputs plus a
        /// leading token.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag> FindJobs(Fennorio.CommonComponents.CommonDomain.BusinessObjects.SubjectBag subject, 
            string JobNumber, string AuthorName);

        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag> FindCompletedJobs(int token,
            Fennorio.CommonComponents.CommonDomain.BusinessObjects.SubjectBag subject, string JobNumber, string AuthorName);

        /// <summary>
        /// JobExists returns a bool for a subject and report key pair. InProgressJobExists takes
        /// the same pair but returns an int.
        /// </summary>
        [System.ServiceModel.OperationContract]
        bool JobExists(int pkSubject, int pkReport);

        [System.ServiceModel.OperationContract]
        int InProgressJobExists(int pkSubject, int pkReport);

        /// <summary>
        /// Takes only an int job key and returns a bool.
        /// </summary>
        [System.ServiceModel.OperationContract]
        bool MoreRecentJobExists(int pkJob);

        /// <summary>
        /// Takes a token and a list of AutotextBag and returns nothing.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void UpdateAutotexts(int token, System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.AutotextBag> autotexts);

        /// <summary>
        /// Obsolete makes the compiler warn at every call site compiled against this interface.
        /// OperationContract is still present, so the operation stays exposed. The attribute is not
        /// carried into WCF metadata, so generated proxies show no such warning.
        /// </summary>
        [System.ServiceModel.OperationContract]
        [System.Obsolete("Use the method UploadDictation2 in place of this method as there is better error validation")]
        void UploadDictation(int token,
            Fennorio.CommonComponents.CommonDomain.BusinessObjects.SubjectBag subject, 
            Fennorio.CommonComponents.CommonDomain.BusinessObjects.ReportBag report, 
            byte[] audioFile, 
            int priorityLevel);
        

        /// <summary>
        /// Takes the same parameters as UploadDictation but returns a bool, giving the caller a
        /// result that the void version cannot.
        /// </summary>
        [System.ServiceModel.OperationContract]
        bool UploadDictation2(int token,
            Fennorio.CommonComponents.CommonDomain.BusinessObjects.SubjectBag subject,
            Fennorio.CommonComponents.CommonDomain.BusinessObjects.ReportBag report,
            byte[] audioFile,
            int priorityLevel);


        /// <summary>
        /// Takes an int job key first and the token second.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void OpenJobForEdit(int pkJobs, int token);

        /// <summary>
        /// Takes a token and returns a list of RouteBag.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.RouteBag> GetRoutes(int token);

        /// <summary>
        /// Calendars are selected by a string userID.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.CalendarBag> GetCalendars(string userID);

        /// <summary>
        /// Takes a string authorID and a CalendarBag and returns nothing.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void SetCalendarUserGridLayout(string authorID, Fennorio.CommonComponents.CommonDomain.BusinessObjects.CalendarBag calendar);

        /// <summary>
        /// Over a channel the AppointmentBag argument is serialized, so whatever the service fills
        /// in is applied to a copy. It reaches the caller only through the returned AppointmentBag.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.AppointmentBag FillTreatmentAndDiagnosis(Fennorio.CommonComponents.CommonDomain.BusinessObjects.AppointmentBag appointment);

        /// <summary>
        /// Takes a string key and returns a list of JobBag.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag> GetAppointmentJobs(string key);

        /// <summary>
        /// AppointmentState is a type nested in AppointmentBag.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void UpdateAppointmentState(string key, Fennorio.CommonComponents.CommonDomain.BusinessObjects.AppointmentBag.AppointmentState state);

        //Work Lists
        [System.ServiceModel.OperationContract]
        void SetJobStatus(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag job, Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag.Statuses jobStatus, int token);

        /// <summary>
        /// Takes a string job key and a token, in that order.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void ReturnJobToTranscription(string key, int token);

        /// <summary>
        /// Has the same shape as ReturnJobToTranscription.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void ReturnJobToDictatingAuthor(string key, int token);

        /// <summary>
        /// Adds an int authorKey after the token, unlike the two ReturnJob operations above.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void ReturnJobToAuthor(string key, int token, int authorKey);

        //CSC Interop
        [System.ServiceModel.OperationContract]
        void UpdateJobField(string key, string field, string value, int token);

        //CSC Interop
        [System.ServiceModel.OperationContract]
        void CreateNewCSCDICTJob(string jobKey, double jobLength, string jobPath, out string dictationNumber, Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag.Statuses dictationStatus);
            
        /// <summary>
        /// Returns an int for the JobDistributionBag it receives. UpdateUserAddress and
        /// UpdateAuthor take the same type and return nothing.
        /// </summary>
        [System.ServiceModel.OperationContract]
        int AddAuthor(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobDistributionBag recipient);

        [System.ServiceModel.OperationContract]
        void UpdateUserAddress(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobDistributionBag recipient);

        [System.ServiceModel.OperationContract]
        void UpdateAuthor(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobDistributionBag recipient);

        /// <summary>
        /// Returns a string and also sets jobPath through out, so the caller receives two strings
        /// from one call.
        /// </summary>
        [System.ServiceModel.OperationContract]
        string CreateDictationPath(string authorID, string subjectID, out string jobPath);

        /// <summary>
        /// pkAuthor comes first and the search dictionary second. FindSubjectInLocation takes a
        /// location key first and the author key last.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.SubjectBag FindSubjectFromDictionary(int pkAuthor, System.Collections.Generic.Dictionary<string, string> searchParameters);

        /// <summary>
        /// Takes a token and returns a list of ProblemQuickListBag.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.ProblemQuickListBag> GetProblemQuickList(int token);
        
        /// <summary>
        /// Selects the problem list by two strings, subjectID and facilityID.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.ProblemListBag GetProblemList(string subjectID, string facilityID);

        /// <summary>
        /// problemList is passed by ref, so the bag the service returns replaces the caller's
        /// variable after the call.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void UpdateProblemList(ref Fennorio.CommonComponents.CommonDomain.BusinessObjects.ProblemListBag problemList);

        /// <summary>
        /// Takes a token and returns a string.
        /// </summary>
        [System.ServiceModel.OperationContract]
        string GetProblemListFormatting(int token);

        /// <summary>
        /// Sends the SRD bytes in one message with a jobPath string. That parameter shares its name
        /// with the out value of CreateDictationPath.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void CopySRDToDictationPath(byte[] SRDFile, string jobPath);

        /// <summary>
        /// Takes a string job key and returns nothing.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void ExportJobToDigiOffline(string jobKey);

        /// <summary>
        /// Takes the same parameters as CreateNewCSCDICTJob, except that dictationNumber is passed
        /// in instead of returned through out.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void UpdateCSCDICTJob(string jobKey, double jobLength, string jobPath, string dictationNumber, Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag.Statuses dictationStatus);

        /// <summary>
        /// Takes both the old and the new status along with a TransactionID, a string job key and a
        /// token.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void AddToMXLHistory(string key, Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag.TransactionID transactionID, int token, Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag.Statuses oldStatus, Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag.Statuses newStatus);

        /// <summary>
        /// Returns UserBag items and takes a flag named allCosigners. GetJobCosigners2 takes only
        /// the key and returns CosignerBag items instead.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.UserBag> GetJobCosigners(string key, bool allCosigners);

        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.CosignerBag> GetJobCosigners2(string key);

        /// <summary>
        /// Takes a string key and returns one UserBag.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.UserBag GetLastAuthorToSign(string key);

        /// <summary>
        /// Takes a string job key and returns one UserBag.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.UserBag GetLastJobCosigner(string jobKey);
        
        /// <summary>
        /// pkJobs is typed object, so the serializer must recognise the runtime type of whatever
        /// value is sent. Primitive values such as int or string serialize without extra known-type
        /// setup. authorKey defaults to 0.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void DeleteJobCosigners(object pkJobs, int authorKey = 0);

        /// <summary>
        /// Takes int job and author keys and a bool named isProtected, and returns a JobBag.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag CreateJobsAddendum(int pkJobs, int pkAuthor, bool isProtected);

        /// <summary>
        /// UpdateJobCosigners returns nothing, and UpdateJobCosigners2 returns a bool for the same
        /// parameters. In both, clearUnsignedCosigners defaults to false.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void UpdateJobCosigners(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag job, Fennorio.CommonComponents.CommonDomain.BusinessObjects.UserBag cosigner, bool clearUnsignedCosigners = false);

        [System.ServiceModel.OperationContract]
        bool UpdateJobCosigners2(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag job, Fennorio.CommonComponents.CommonDomain.BusinessObjects.UserBag cosigner, bool clearUnsignedCosigners = false);

        /// <summary>
        /// Takes a string job key and a bool named useAlternateDistribution.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void UpdateJobDistributionMethod(string jobKey, bool useAlternateDistribution);

        /// <summary>
        /// Takes a string key and returns a list of JobHistoryBag.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobHistoryBag> GetJobHistory(string key);

        /// <summary>
        /// Returns the settings list and also a list of WebSearchBag through out.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.ApplicationSettingsBag> GetApplicationSettings(int key, string applicationID,
            out System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.WebSearchBag> webSearches);

        /// <summary>
        /// Takes a cultureCode string that GetApplicationSettings does not take.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void UpdateApplicationSettings(int key, string applicationID, System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.ApplicationSettingsBag> settings, string cultureCode);
        
        /// <summary>
        /// Takes a string job key and returns nothing.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void CreateCSCDICTVRJob(string jobKey);
    
        /// <summary>
        /// Takes one SectionBag with its JobBag and returns nothing.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void UpdateMobileSection(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag job, Fennorio.CommonComponents.CommonDomain.BusinessObjects.SectionBag section);

        /// <summary>
        /// Takes a list of NotificationBag and returns nothing.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void UpdateNotifications(System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.NotificationBag> notifications);

        /// <summary>
        /// Takes an int author key and a SubjectBag, and returns a list of JobBag.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag> GetHistoryPanel(int authorKey, Fennorio.CommonComponents.CommonDomain.BusinessObjects.SubjectBag mySubject);

        /// <summary>
        /// Sends all images as a list of byte arrays in one message, so the combined size counts
        /// against the binding's message quota. CreateJobSectionImage sends one image at a time and
        /// returns an int.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void CreateJobSectionImages(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag job, Fennorio.CommonComponents.CommonDomain.BusinessObjects.SectionBag section, System.Collections.Generic.List<byte[]> images);

        [System.ServiceModel.OperationContract]
        int CreateJobSectionImage(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag job, Fennorio.CommonComponents.CommonDomain.BusinessObjects.SectionBag section, byte[] image);

        /// <summary>
        /// Takes only a job and a section, so no single image is named.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void DeleteJobSectionImages(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag job, Fennorio.CommonComponents.CommonDomain.BusinessObjects.SectionBag section);

        /// <summary>
        /// Returns images as raw byte arrays, in the same form that CreateJobSectionImages accepts.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<byte[]> GetJobSectionImages(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag job, Fennorio.CommonComponents.CommonDomain.BusinessObjects.SectionBag section);

        /// <summary>
        /// Takes an int pkUser and returns a list of DashboardBag.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.DashboardBag> GetDepartmentDashboards(int pkUser);

        /// <summary>
        /// Selects the section table by a string name.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.SectionTableBag GetSectionTableFromName(string tableName);

        /// <summary>
        /// Takes an int pkAuthor and returns a DateTime.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.DateTime GetDashboardModifiedTimestamp(int pkAuthor);

        /// <summary>
        /// date is nullable, so callers may pass null through this contract.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.SectionTableBag GetSectionTableIfModifiedAfter(int sectionTableKey, System.DateTime? date);

        /// <summary>
        /// Returns a DataSet, which can hold several tables in one reply.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Data.DataSet GetSubjectDashboardTableData(Fennorio.CommonComponents.CommonDomain.BusinessObjects.SectionTableBag sectionTable, 
            Fennorio.CommonComponents.CommonDomain.BusinessObjects.SubjectBag subject);

        /// <summary>
        /// data is passed by ref, so the DataSet the service returns replaces the caller's
        /// variable. jobKey is nullable and defaults to null.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void UpdateSubjectDashboardTableData(Fennorio.CommonComponents.CommonDomain.BusinessObjects.SectionTableBag sectionTable, ref System.Data.DataSet data, int? jobKey = null);

        /// <summary>
        /// Takes an int pkUser and returns a list of DashboardHeadingBag.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.DashboardHeadingBag> GetDashboardHeadings(int pkUser);

        /// <summary>
        /// Takes an int job key, a Guid and an int recipientOrder.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void CreateJobsMembers(int pkJobs, System.Guid ID, int recipientOrder);

        /// <summary>
        /// Selects the draft by a subject and report key pair, the same pair that JobExists and
        /// InProgressJobExists take.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag GetExistingDraftJob(int pkSubject, int pkReport);

        /// <summary>
        /// Takes a token and an int named pkJobsInherit, and returns a JobBag.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag CreateJobInherited(int token, int pkJobsInherit);

        /// <summary>
        /// Takes int job and author keys and returns nothing.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void ReleaseReport(int pkJobs, int pkAuthor);

        /// <summary>
        /// Takes a jobPath string and returns a string.
        /// </summary>
        [System.ServiceModel.OperationContract]
        string GetFullDictationPath(string jobPath);

        /// <summary>
        /// Returns the EmailConfigurationBag type that SendMail takes as its second argument.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.EmailConfigurationBag GetEmailConfiguration(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag job);

        /// <summary>
        /// Takes an EmailBag and an EmailConfigurationBag and returns nothing.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void SendMail(Fennorio.CommonComponents.CommonDomain.BusinessObjects.EmailBag email, Fennorio.CommonComponents.CommonDomain.BusinessObjects.EmailConfigurationBag emailConfig);

        /// <summary>
        /// Takes an int report key and returns a single DateTime.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.DateTime GetDateTimeReportUpdated(int pkReport);

        /// <summary>
        /// Takes an array of report keys and returns a SortedDictionary keyed by int.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.SortedDictionary<int, System.DateTime> GetDateTimesSectionsUpdated(int[] pkReports);

        /// <summary>
        /// Takes a token and returns a list of int.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<int> GetReportKeys(int token);

        /// <summary>
        /// Takes a bool named getPrevious and returns a DataTable.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Data.DataTable GetCompletedReportSections(Fennorio.CommonComponents.CommonDomain.BusinessObjects.SubjectBag subjectBag, bool getPrevious);

        /// <summary>
        /// Selects one section by an int job key and an int section key.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.SectionBag GetSection(int jobKey, int sectionKey);

        /// <summary>
        /// Takes a location key first and the author key last.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.SubjectBag FindSubjectInLocation(int locationKey, System.Collections.Generic.Dictionary<string, string> searchParameters, int authorKey);

        /// <summary>
        /// GetAuthorCounters returns AuthorCounterBag items, and ModifyAuthorCounter takes one such
        /// item and returns nothing.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.AuthorCounterBag> GetAuthorCounters(int authorKey);

        [System.ServiceModel.OperationContract]
        void ModifyAuthorCounter(Fennorio.CommonComponents.CommonDomain.BusinessObjects.AuthorCounterBag counter);

        /// <summary>
        /// Takes an int pkAuthor and returns a DataTable.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Data.DataTable GetMobileColumnConfiguration(int pkAuthor);

        /// <summary>
        /// Sends the column data as a byte array together with a bool named isNew, and returns a
        /// DataTable.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Data.DataTable UpdateMobileColumnConfiguration(int pkMobileColumnConfiguration, int pkAuthor, byte[] bMobileColumnData, bool isNew);
    
        /// <summary>
        /// Takes pkUser as a string and returns a string.
        /// </summary>
        [System.ServiceModel.OperationContract]
        string UpdateUserSignOffPassword(string pkUser, string signOffPassword);

        /// <summary>
        /// GetJobLocked takes an author key and a job key. FindJobLocked takes only the job key,
        /// and GetJobsLocked takes only the author key.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobLockedBag GetJobLocked(int authorKey, int jobKey);

        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobLockedBag FindJobLocked(int jobKey);

        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobLockedBag> GetJobsLocked(int authorKey);

        /// <summary>
        /// Returns a JobLockedBag for the one it receives. Over a channel that is a new object, so
        /// the caller uses the returned bag.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobLockedBag InsertJobLocked(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobLockedBag jobLockedBag);

        /// <summary>
        /// Takes a JobLockedBag and returns nothing.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void UpdateJobLocked(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobLockedBag jobLockedBag);

        /// <summary>
        /// DeleteJobLocked takes only the job key. DeleteJobLockedByAuthor also takes an author
        /// key.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void DeleteJobLocked(int jobKey);

        [System.ServiceModel.OperationContract]
        void DeleteJobLockedByAuthor(int jobKey, int authorKey);

        /// <summary>
        /// Takes int department and author keys and returns a list of DepartmentAutotextBag.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.DepartmentAutotextBag> GetDepartmentAutotexts(int departmentKey, int authorKey);

        /// <summary>
        /// Takes table and column names as strings alongside the SubjectBag, and returns a string.
        /// </summary>
        [System.ServiceModel.OperationContract]
        string GetSubjectField(Fennorio.CommonComponents.CommonDomain.BusinessObjects.SubjectBag subject, string tableName, string columnName);

        /// <summary>
        /// Takes no parameters and returns a DataTable.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Data.DataTable GetSRLearningConfiguration();

        [System.ServiceModel.OperationContract]
        string GetPANDAWebRxURL();

        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.LogibecGDEConfig GetLogibecGDEConfig();

        /// <summary>
        /// Takes no parameters and returns a list of FieldDefinitionBag.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.FieldDefinitionBag> GetFieldDefinitions();

        /// <summary>
        /// Takes an int department key and returns a DataTable.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Data.DataTable GetDepartmentSummaryTableColumns(int pkDepartment);

        /// <summary>
        /// Selects the author by a string ID and returns a DataTable, whereas GetAuthor below takes
        /// a search dictionary.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Data.DataTable GetAuthorFromID(string AuthorID);

        /// <summary>
        /// Finds the PK for a author record.
        /// </summary>
        /// <param name="searchParameters">The search parameters.</param>
        /// <returns>PK</returns>
        [System.ServiceModel.OperationContract]
        int FindAuthorPK(System.Collections.Generic.Dictionary<string, string> searchParameters);

        /// <summary>
        /// Takes the same dictionary type as FindAuthorPK but returns a DataTable instead of an
        /// int.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Data.DataTable GetAuthor(System.Collections.Generic.Dictionary<string, string> searchParameters);

        /// <summary>
        /// Takes a string tranID and returns a DataTable.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Data.DataTable GetTranscriptionist(string tranID);

        /// <summary>
        /// InsertCSCSRRecognitionContents takes a RecognitionContents from the SREntities
        /// namespace. GetCSCSRRecognitionContents returns that type for the same int job key.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void InsertCSCSRRecognitionContents(int pkJobs, Fennorio.CommonComponents.CommonDomain.SREntities.RecognitionContents recognizedContents);

        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.SREntities.RecognitionContents GetCSCSRRecognitionContents(int pkJobs);

        /// <summary>
        /// Takes many positional numeric arguments of similar types, so a swapped pair still
        /// compiles. dateTimeLastCalibration is nullable.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void InsertCSCSRUsageMetrics(int fkAuthor, Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag job, string lexicon, int nbTotalWords, int nbReplacedWords, int nbRemovedWords, int nbAddedWords, double characterErrorRate, int totalCharacters, long dictationTime, System.DateTime? dateTimeLastCalibration);

        /// <summary>
        /// CreateAutocommand returns an int. UpdateAutocommand, DeleteAutocommand and
        /// GetAutocommand work with an AutocommandBag or an int autocommandKey.
        /// </summary>
        [System.ServiceModel.OperationContract]
        int CreateAutocommand(Fennorio.CommonComponents.CommonDomain.BusinessObjects.AutocommandBag autocommand);

        [System.ServiceModel.OperationContract]
        void UpdateAutocommand(Fennorio.CommonComponents.CommonDomain.BusinessObjects.AutocommandBag autocommand);

        [System.ServiceModel.OperationContract]
        void DeleteAutocommand(int autocommandKey);

        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.AutocommandBag GetAutocommand(int autocommandKey);

        //Gets a list of autocommands. The inheritance key hierarchy may be Author, then Group, then Location
        //Category is determined via autocommand.LevelCategory
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.AutocommandBag> GetAutocommands(int inheritanceKey, int category);

        /// <summary>
        /// Takes no parameters and returns a bool.
        /// </summary>
        [System.ServiceModel.OperationContract]
        bool CheckServerStatus();

        /// <summary>
        /// Takes author, job and demographic keys as strings, while UpdateJobAccessions takes the
        /// author and job keys as int.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobAccessionsBag> GetAccessions(string pkAuthor, string pkJobs, string pkDemographic);

        /// <summary>
        /// Sends checked and unchecked accessions as two separate lists in one request.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void UpdateJobAccessions(int pkAuthor, int pkJobs, System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobAccessionsBag> checkedAccessions, System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobAccessionsBag> uncheckedAccessions);

        /// <summary>
        /// GetJobAttachments takes an int job key. SetJobAttachments takes the whole JobBag plus a
        /// token.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobAttachmentBag> GetJobAttachments(int jobKey);

        [System.ServiceModel.OperationContract]
        void SetJobAttachments(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag job, int token);
        
        /// <summary>
        /// Takes an int pkDemographic and returns a list of NewsFeedBag.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.NewsFeedBag> GetSubjectNewsFeed(int pkDemographic);

        /// <summary>
        /// GetSubjectCounters and UpdateSubjectCounter both take the subject key first and the
        /// author key second.
        /// </summary>
        [System.ServiceModel.OperationContract]
        System.Collections.Generic.List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.AuthorSubjectCounterBag> GetSubjectCounters(int subjectKey, int authorKey);

        [System.ServiceModel.OperationContract]
        void UpdateSubjectCounter(int subjectKey, int authorKey, Fennorio.CommonComponents.CommonDomain.BusinessObjects.AuthorSubjectCounterBag counter);
        
        /// <summary>
        /// Takes no parameters and returns a single configuration bag.
        /// </summary>
        [System.ServiceModel.OperationContract]
        Fennorio.CommonComponents.CommonDomain.BusinessObjects.DragonMedicalConfig GetDragonMedicalConfig();
    }
}
