/*
 * Gathers the fixed strings and enums the rest of the program shares: column names for dashboard,
 * job, chart, section table and parameter tables; filter and sort expressions built from those
 * columns; status and folder names; and the command and parameter keys of data requests. Nearly
 * everything is a plain value with no behaviour. The one exception is CSCMarker, whose static
 * constructor fills a dictionary from CSCMarkerEnum once; after that, Get and Values only read it.
 * The filter and sort strings write column and status text as literals instead of referring to the
 * other groups, so renaming a column or status means editing each place that spells it out.
 */
using System.Collections.Generic;
using System.Linq;

namespace Fennorio.CommonComponents.CommonDomain.Helpers
{
    /// <summary>
    /// Holds only nested types and cannot be instantiated. Members are reached as
    /// Constants.Group.Member, for example Constants.DashboardStatuses.Active.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Like the other dashboard groups down to DashboardSectionTables, these are static fields,
        /// not const. They are read at run time, so they cannot serve as switch case labels or
        /// attribute arguments, and an assignment to one anywhere in the process changes what every
        /// reader sees.
        /// </summary>
        public static class DashboardColumns
        {
            /// <summary>
            /// This is the column the DashboardFilters expressions test. The text they compare it
            /// against is the same as DashboardStatuses.Active and DashboardStatuses.Deleted.
            /// </summary>
            public static string Status = "Status";
            public static string dtDateTimeCreated = "dtDateTimeCreated";
            public static string fkAuthor = "fkAuthor";
            public static string fkCurrentAuthor = "fkCurrentAuthor";
            public static string nUniqueIdentifier = "nUniqueIdentifier";
            /// <summary>
            /// DashboardDetailColumns.cAddedBy holds the same text in a separate field, so the two
            /// compare equal but are set independently.
            /// </summary>
            public static string cAddedBy = "cAddedBy";
            public static string cFacilityID = "cFacilityID";
            public static string fkDemographic = "fkDemographic";
            public static string cSubjectID = "cSubjectID";
            /// <summary>
            /// The same column name is written literally inside the fkJobs IN filters and in both
            /// DashboardColumnOrderBy expressions.
            /// </summary>
            public static string fkJobs = "fkJobs"; 
        }

        /// <summary>
        /// Column names used on job rows, held as static fields like the dashboard groups.
        /// </summary>
        public static class JobColumns
        {
            public static string fkReportFindings = "fkReportFindings";
            public static string cPostItFlag = "cPostItFlag";
        }

        /// <summary>
        /// Each expression is column, operator and quoted literal. The columns match
        /// DashboardColumns.Status and fkJobs, and the literals match DashboardStatuses, but all
        /// are typed out, so they do not follow a change to those fields.
        /// </summary>
        public static class DashboardFilters
        {
            public static string Active = "Status = 'Active'";
            /// <summary>
            /// Uses &lt;&gt;, so it keeps every status other than Deleted, such as Active, Inactive
            /// and Corrected.
            /// </summary>
            public static string NotDeleted = "Status <> 'Deleted'";
            public static string Deleted = "Status = 'Deleted'";
            /// <summary>
            /// {0} is a composite format item. string.Format(ActiveSummaryJobReference, "12, 15")
            /// gives "Status = 'Active' AND fkJobs IN (12, 15)". Format adds no separators, so the
            /// argument must already be the joined list.
            /// </summary>
            public static string ActiveSummaryJobReference = "Status = 'Active' AND fkJobs IN ({0})";
            /// <summary>
            /// The same IN clause with no status condition, so rows of any status, including
            /// Deleted, are kept.
            /// </summary>
            public static string SummaryJobReference = "fkJobs IN ({0})";

        }
        /// <summary>
        /// Column names for dashboard detail rows. cAddedBy and dtDateTimeUpdated repeat text found
        /// in other groups.
        /// </summary>
        public static class DashboardDetailColumns
        {
            /// <summary>
            /// This is a separate column from DashboardColumns.Status. None of the DashboardFilters
            /// expressions test it.
            /// </summary>
            public static string bDeleted = "bDeleted";
            public static string DetailData = "DetailData";
            public static string Details = "Details";
            public static string dtDateTimeUpdated = "dtDateTimeUpdated";
            public static string cAddedBy = "cAddedBy";
        }

        /// <summary>
        /// The four status texts. Active and Deleted are also spelled inside DashboardFilters, so
        /// changing them here leaves those filters comparing against the old text.
        /// </summary>
        public static class DashboardStatuses
        {
            public static string Deleted = "Deleted";
            public static string Active = "Active";
            public static string Inactive = "Inactive";
            public static string Corrected = "Corrected";
        }

        /// <summary>
        /// Several field names differ from the column text they hold. For example, chartRange is
        /// "nLastChartDateRangeFormatValue" and nMinVal is "nMinValueRange", so look at the value,
        /// not the field name, when matching a column.
        /// </summary>
        public static class DashboardChartColumns
        {
            public static string dtStartDate = "dtStartDate";
            public static string dtEndDate = "dtEndDate";
            public static string chartRange = "nLastChartDateRangeFormatValue";
            /// <summary>
            /// The field name is a shortened form of its value; only the value is the column name.
            /// </summary>
            public static string fkDepDashSecTableChartDateRange = "fkDepartmentDashboardSectionTableChartDateRangeFormat";
            public static string nMinVal = "nMinValueRange";
            public static string nMaxVal = "nMaxValueRange";
        }

        /// <summary>
        /// Column names for section table settings, kept as static fields like the groups above.
        /// </summary>
        public static class DashboardSectionTables
        {
            public static string nTableOrder = "nTableOrder";
            public static string bDisplayAsChart = "bDisplayAsChart";
            public static string bFullWidth = "bFullWidth";
            public static string bDoubleHeight = "bDoubleHeight";
            public static string bEnableEditing = "bEnableEditing";
        }

        /// <summary>
        /// Unlike the groups above, these are const. The compiler copies each value into every
        /// assembly that uses it, so a changed value reaches another assembly only when that
        /// assembly is rebuilt.
        /// </summary>
        public class GlobalParametersColumns
        {
            public const string nParm = "nParm";
            public const string cDescription = "cDescription";
            public const string nValue = "nValue";
            public const string cValue = "cValue";
            public const string dtValue = "dtValue";
            public const string dtDateTimeUpdated = "dtDateTimeUpdated";
        }

        /// <summary>
        /// Maps each CSCMarkerEnum member to its marker text. The map is built once and only read
        /// afterwards, and Values hands out all the texts together so a caller can test for any
        /// known marker.
        /// </summary>
        public static class CSCMarker
        {
            /// <summary>
            /// Private and written only in the static constructor, so its content is fixed once the
            /// type is initialised.
            /// </summary>
            private static Dictionary<CSCMarkerEnum, string> container;

            /// <summary>
            /// The runtime runs this once, before the first use of Get or Values. Reading the const
            /// below does not trigger it, because constant values are inlined at compile time.
            /// Dictionary.Add throws ArgumentException on a repeated key, and an exception here
            /// makes every later use of this type throw TypeInitializationException.
            /// </summary>
            static CSCMarker()
            {
                container = new Dictionary<CSCMarkerEnum, string>();
                // Each marker is one character between two pipe characters. The Old entries use a
                // plain ASCII letter; the others use a character built with ConvertFromUtf32,
                // which throws for a surrogate or out-of-range code point.
                container.Add(CSCMarkerEnum.OldInsertMarker, @"|y|");
                container.Add(CSCMarkerEnum.InsertMarker, @"|" + char.ConvertFromUtf32(0xF079) + @"|"); // Private Use Area
                container.Add(CSCMarkerEnum.NewInsertMarker, @"|" + char.ConvertFromUtf32(0x398) + @"|"); // Greek Capital Letter Theta (920)
                container.Add(CSCMarkerEnum.OldTypeoverMarker, @"|o|");
                container.Add(CSCMarkerEnum.NewTypeoverMarker, @"|" + char.ConvertFromUtf32(0x3A6) + @"|"); // '|Φ|'  Greek Capital Letter Phi (934)
                container.Add(CSCMarkerEnum.TypeoverMarker, @"|" + char.ConvertFromUtf32(0xF06F) + @"|"); // '|&#xf06f;|' Private Use Area
            }

            /// <summary>
            /// A plain indexer lookup. A member with no entry, or an int cast to CSCMarkerEnum
            /// outside the six defined members, throws KeyNotFoundException instead of returning
            /// null.
            /// </summary>
            public static string Get(CSCMarkerEnum enumValue)
            {
                return container[enumValue];
            }

            /// <summary>
            /// Builds a new list on each read, so a caller may change it without touching the
            /// dictionary. It holds all six texts, in Dictionary enumeration order, which is not a
            /// promised order.
            /// </summary>
            public static List<string> Values
            {
                get { return container.Values.ToList<string>(); }
            }
            /// <summary>
            /// Not stored in the dictionary, so Values does not include it and Get cannot return
            /// it.
            /// </summary>
            public const string DefaultUnclearDictationMarker = @"<###>";
        }

        /// <summary>
        /// Members take the values 0 to 5 in declaration order and serve as CSCMarker's dictionary
        /// keys. A member added here without a matching Add in the static constructor makes Get
        /// throw for it.
        /// </summary>
        public enum CSCMarkerEnum
        {
            OldInsertMarker,  // |y|
            InsertMarker,     // |&#xF079;|
            NewInsertMarker,  // |&#x0398;|

            OldTypeoverMarker, // |o|
            NewTypeoverMarker, // '|&#x03A6;|'  Greek Capital Letter Phi (934)
            TypeoverMarker   // '|&#xf06f;|'
        };

        /// <summary>
        /// Folder view names, held as const strings.
        /// </summary>
        public static class CentroFolders
        {
            public const string Home = "Home";

            public const string Inbox = "Inbox";
            public const string Todo = "ToDo";
            public const string Draft = "Draft";
            public const string Pending = "Pending";
            public const string MyPending = "MyPending";
            public const string PendingOthers = "PendingOthers";

            public const string InProcess = "InProcess";
            public const string Completed = "Completed";

            /// <summary>
            /// These are names only; no day counts or date ranges are computed from them here.
            /// </summary>
            public const string Last7Days = "Last7Days";
            public const string Last30Days = "Last30Days";
            public const string Last60Days = "Last60Days";
            public const string Last90Days = "Last90Days";
            /// <summary>
            /// The field name and its text differ: the value is "Older". Code that compares a
            /// folder name against the text "Everything" will not match this constant.
            /// </summary>
            public const string Everything = "Older";

            public const string Calendar = "Calendar";
            public const string Search = "Search";
        }

        /// <summary>
        /// Sort expressions made of column name and direction. Take rows (fkJobs 5, created t1),
        /// (5, t3) and (7, t2), with t1 &lt; t2 &lt; t3. jobDESC_DateTimeCreatedDESC orders them
        /// (7, t2), (5, t3), (5, t1): highest fkJobs first, then newest first among equal fkJobs.
        /// </summary>
        public static class DashboardColumnOrderBy
        {
            public const string jobDESC = "fkJobs DESC";
            public const string jobDESC_DateTimeCreatedDESC = "fkJobs DESC, dtDateTimeCreated DESC";
        }
        
        /// <summary>
        /// dtDateTimeCreated has the same text as DashboardColumns.dtDateTimeCreated, but it is a
        /// const here and a static field there.
        /// </summary>
        public static class DashboardSectionTableColumns
        {
            public const string cExportToField = "cExportToField";
            public const string cExternalList = "cExternalList";
            public const string cColumnName = "cColumnName";
            public const string dtDateTimeCreated = "dtDateTimeCreated";
        }

        /// <summary>
        /// The text of each constant is what is compared when a command is matched, so renaming a
        /// field changes nothing at run time while changing a value changes what it matches. As
        /// const values, they are baked into every assembly built against them.
        /// </summary>
        public static class DataRequestCommand
        {
            public const string UpdateApplicationSettings = "UpdateApplicationSettings";
            public const string ValidateJobStatus = "ValidateJobStatus";
            public const string ValidateJobPostItFlag = "ValidateJobPostItFlag";
            public const string UpdateLocation = "UpdateLocation";
            public const string AddMRUSubject = "AddMRUSubject";
            public const string SuspendJob = "SuspendJob";
            public const string SaveSubjectCounters = "SaveSubjectCounters";
            public const string CloseJob = "CloseJob";
            public const string DiscardJob = "DiscardJob";
            public const string UpdateSectionData = "UpdateSectionData";
            public const string CreateDocument = "CreateDocument";
            public const string GetSubjectCount = "GetSubjectCount";
            public const string GetJobCount = "GetJobCount";
            public const string GetSubjectImages = "GetSubjectImages";
            public const string CreateJob = "CreateJob";
            public const string GetJobs = "GetJobs";
            public const string GetJobsDrafts = "GetJobsDrafts";
            public const string GetJobsPending = "GetJobsPending";
            public const string GetJobsInProcess = "GetJobsInProcess";
            public const string GetSubjects = "GetSubjects";
            public const string GetFullSubject = "GetFullSubject";
            public const string GetFullJobSubject = "GetFullJobSubject";
            public const string GetDocument = "GetDocument";
            public const string GetJobSections = "GetJobSections";
            public const string GetSpeechMikeMapping = "GetSpeechMikeMapping";
            public const string UpdateSpeechMikeMapping = "UpdateSpeechMikeMapping";
            public const string FindJobs = "FindJobs";
            public const string FindSubjects = "FindSubjects";
            public const string UpdateAutotexts = "UpdateAutotexts";
            public const string GetAutotexts = "GetAutotexts";
            public const string ValidateSignOffPassword="ValidateSignOffPassword";
            public const string OpenJobForEdit = "OpenJobForEdit";
            public const string GetWordDocument = "GetWordDocument";
            public const string GetCalendars = "GetCalendars";
            /// <summary>
            /// The field name is spelled differently from its value "GetAppointmentJobs"; refer to
            /// it by the field name exactly as written.
            /// </summary>
            public const string GetAppoinmentJobs = "GetAppointmentJobs";
            public const string DownloadCompletedReports = "DownloadCompletedReports";
            /// <summary>
            /// The value keeps the same spelling as the field name, so any command text spelled
            /// otherwise will not equal it.
            /// </summary>
            public const string Syncronize = "Syncronize";
            public const string BatchComplete = "BatchComplete";
            public const string UpdateAppointmentState = "UpdateAppointmentState";
            public const string GetAudioFile = "GetAudioFile";
            public const string SetJobStatus = "SetJobStatus";
            public const string SignDocument = "SignDocument";
            public const string CreateDocumentSections = "CreateDocumentSections";
            public const string EditDocument = "EditDocument";
            public const string ReturnJobToTranscription = "ReturnJobToTranscription";
            public const string ReturnJobToAuthor = "ReturnJobToAuthor";
            public const string ReturnJobToDictatingAuthor = "ReturnJobToDictatingAuthor";
            public const string UpdateJobField = "UpdateJobField";
            public const string CreateNewCSCDICTJob = "CreateNewCSCDICTJob";
            public const string CreateCSCWaveFile = "CreateCSCWaveFile";
            public const string CreateDictationPath = "CreateDictationPath";
            public const string MergeExportedWaveFiles = "MergeExportedWaveFiles";
            public const string UpdateDocumentSections = "UpdateDocumentSections";
            public const string GetProblemQuickList = "GetProblemQuickList";
            public const string GetProblemList = "GetProblemList";
            public const string UpdateProblemList = "UpdateProblemList";
            public const string CopySRDToDictationPath = "CopySRDToDictationPath";
            public const string ExportJobToDigiOffline = "ExportJobToDigiOffline";
            public const string GetProblemListFormatting = "GetProblemListFormatting";
            public const string UpdateCSCDICTJob = "UpdateCSCDICTJob";
            public const string AddToMXLHistory = "AddToMXLHistory";
            public const string GetJobCosigners = "GetJobCosigners";
            public const string GetLastAuthorToSign = "GetLastAuthorToSign";
            public const string UpdateJobCosigners = "UpdateJobCosigners";
            public const string ResetCosignatureBlocks = "ResetCosignatureBlocks";
            public const string GetJobHistory = "GetJobHistory";
            public const string CreateCSCDICTVRJob = "CreateCSCDICTVRJob";
            public const string DeleteJobSectionImages = "DeleteJobSectionImages";
            public const string GetDocumentAsImages = "GetDocumentAsImages";
            public const string GetSubjectDashboardTableData = "GetSubjectDashboardTableData";
            public const string GetSectionTableFromName = "GetSectionTableFromName";
            public const string UpdateSubjectDashboardTableData = "UpdateSubjectDashboardTableData";
            public const string CreateJobSectionImages = "CreateJobSectionImages";
            public const string GetUser = "GetUser";
            public const string GetLocations = "GetLocations";
            public const string GetSubject = "GetSubject";
            public const string GetJob = "GetJob";
            public const string GetMostRecentAddendum = "GetMostRecentAddendum";
            public const string GetSRLearningConfiguration = "GetSRLearningConfiguration";
            public const string GetPANDAWebRxURL = "GetPANDAWebRxURL";
            public const string GetLogibecGDEConfig = "GetLogibecGDEConfig";
            public const string FindSubject = "FindSubject";
            public const string GetHistoryPanel = "GetHistoryPanel";
            public const string GetApplicationSettings = "GetApplicationSettings";
            public const string GetDashboardHeadings = "GetDashboardHeadings";
            public const string GetReports = "GetReports";
            public const string GetReport = "GetReport";
            public const string GetDistributionDefaultData = "GetDistributionDefaultData";
            public const string GetJobDistribution = "GetJobDistribution";
            public const string UpdateJobDistribution = "UpdateJobDistribution";
            public const string UpdateNotifications = "UpdateNotifications";
            public const string GetDocumentSectionsAsHTML = "GetDocumentSectionsAsHTML";
            public const string UpdateDocumentSectionsFromHTML = "UpdateDocumentSectionsFromHTML";
            public const string DeleteJobCosigners = "DeleteJobCosigners";
            public const string CreateJobsAddendum = "CreateJobsAddendum";
            public const string CreateJobsMembers = "CreateJobsMembers";
            public const string GetDepartmentDashboards = "GetDepartmentDashboards";
            public const string GetSectionTables = "GetSectionTables";
            public const string FindCompletedSubjects = "FindCompletedSubjects";
            public const string JobExists = "JobExists";
            public const string InProgressJobExists = "InProgressJobExists";
            public const string MoreRecentJobExists = "MoreRecentJobExists";
            public const string GetExistingDraftJob = "GetExistingDraftJob";
            public const string CreateJobInherited = "CreateJobInherited";
            public const string ReleaseReport = "ReleaseReport";
            public const string GetUserSignOffPassword = "GetUserSignOffPassword";
            public const string FindCompletedJobs = "FindCompletedJobs";
            public const string GetFullDictationPath = "GetFullDictationPath";
            public const string GetJobPdf = "GetJobPdf";
            public const string GetEmailConfiguration = "GetEmailConfiguration";
            public const string SendMail = "SendMail";
            public const string GetJobCounters = "GetJobCounters";
            public const string GetCompletedReportSections = "GetCompletedReportSections";
            public const string GetSection = "GetSection";
            public const string FindSubjectInLocation = "FindSubjectInLocation";
            public const string GetAuthorCounters = "GetAuthorCounters";
            public const string ModifyAuthorCounter = "ModifyAuthorCounter";
            public const string AddAuthor = "AddAuthor";
            public const string UpdateUserAddress = "UpdateUserAddress";
            public const string UpdateAuthor = "UpdateAuthor";
            public const string GetJobInherited = "GetJobInherited";
            public const string SubjectLookup = "SubjectLookup";
            public const string GetMobileColumnConfiguration = "GetMobileColumnConfiguration";
            public const string UpdateMobileColumnConfiguration = "UpdateMobileColumnConfiguration";
            public const string GetLastJobCosigner = "GetLastJobCosigner";
            public const string FindUser = "FindUser";
            public const string UpdateUserSignoffPassword = "UpdateUserSignoffPassword";
            public const string FillTreatmentAndDiagnosis = "FillTreatmentAndDiagnosis";
            /// <summary>
            /// The seven consecutive commands from here to DeleteJobLockedByAuthor all act on job
            /// locks, one per operation, including a delete scoped by author.
            /// </summary>
            public const string InsertJobLocked = "InsertJobLocked";
            public const string UpdateJobLocked = "UpdateJobLocked";
            public const string GetJobLocked = "GetJobLocked";
            public const string FindJobLocked = "FindJobLocked";
            public const string GetJobsLocked = "GetJobsLocked";
            public const string DeleteJobLocked = "DeleteJobLocked";
            public const string DeleteJobLockedByAuthor = "DeleteJobLockedByAuthor";
            public const string SetCalendarUserGridLayout = "SetCalendarUserGridLayout";
            public const string GetDepartmentAutotexts = "GetDepartmentAutotexts";
            public const string GetSubjectField = "GetSubjectField";
            public const string GetFacilityAddressFormat = "GetFacilityAddressFormat";
            public const string UpdateJobDistributionMethod = "UpdateJobDistributionMethod";
            public const string GetFieldDefinitions = "GetFieldDefinitions";
            public const string GetDepartmentSummaryTableColumns = "GetDepartmentSummaryTableColumns";
            public const string GetAuthor = "GetAuthor";
            public const string GetAuthorFromID = "GetAuthorFromID";
            public const string GetTranscriptionist = "GetTranscriptionist";
            public const string InsertCSCSRRecognitionContents = "InsertCSCSRRecognitionContents";
            public const string GetCSCSRRecognitionContents = "GetCSCSRRecognitionContents";
            public const string InsertCSCSRUsageMetrics = "InsertCSCSRUsageMetrics";
            /// <summary>
            /// Five commands, one each for create, update, delete, get one and get all of
            /// autocommands.
            /// </summary>
            public const string CreateAutocommand = "CreateAutocommand";
            public const string UpdateAutocommand = "UpdateAutocommand";
            public const string DeleteAutocommand = "DeleteAutocommand";
            public const string GetAutocommand = "GetAutocommand";
            public const string GetAutocommands = "GetAutocommands";
            public const string ImportAuthor = "ImportAuthor";
            public const string CheckServerStatus = "CheckServerStatus";
            public const string GetAccessions = "GetAccessions";
            public const string UpdateJobAccessions = "UpdateJobAccessions";
            public const string GetJobAttachments = "GetJobAttachments";
            public const string SetJobAttachments = "SetJobAttachments";
            public const string GetSubjectNewsFeed = "GetSubjectNewsFeed";
            public const string GetSubjectCounters = "GetSubjectCounters";
            public const string UpdateSubjectCounter = "UpdateSubjectCounter";
            public const string GetDragonMedicalConfig = "GetDragonMedicalConfig";
        }

        /// <summary>
        /// Keys that name the values a data request carries. Most values equal their field name,
        /// but some differ in case or wording, such as AppointmentState as "state",
        /// OpenJobIfOnlyOne as "OpenSingle" and AudioFile as "audioFile". A case-sensitive lookup
        /// written with the field name's spelling would miss these, so always use the fields.
        /// </summary>
        public static class DataRequestParameters
        {
            public const string Culture = "Culture";
            public const string Settings = "Settings";
            public const string ApplicationID = "ApplicationID";
            public const string SearchParameters = "SearchParameters";
            public const string TrustedAlias = "TrustedAlias";
            public const string FolderView = "FolderView";
            public const string ToDoDictations = "ToDoDictations";
            public const string Command = "Command";
            public const string JobsToComplete = "JobsToComplete";
            public const string JobsToDiscard = "JobsToDiscard";
            public const string JobsToSendToTran = "JobsToSendToTran";
            public const string JobsToUpdate = "JobsToUpdate";
            public const string UpdateMethod = "UpdateMethod";
            public const string InitializationStatus = "InitializationStatus";
            public const string AllUsers = "AllUsers";
            public const string AuthorName = "AuthorName";
            public const string JobNumber = "JobNumber";
            public const string Complete = "Complete";
            public const string Sign = "Sign";
            public const string InBackground = "InBackground";
            public const string Section = "Section";
            public const string Sections = "Sections";
            public const string Key = "Key";
            public const string Location = "Location";
            public const string Subject = "Subject";
            public const string Result = "Result";
            public const string Status = "Status";
            public const string Period = "Period";
            public const string Display = "Display";
            public const string Job = "Job";
            public const string Page = "Page";
            public const string Sort = "Sort";
            /// <summary>
            /// The braces are part of the text. Passed as a format string to string.Format it
            /// throws FormatException, because "{INTERNAL}" is not a valid format item; passed as
            /// an argument it is inserted unchanged.
            /// </summary>
            public const string NewResultSet = "{INTERNAL}NewResultSet";
            public const string Count = "Count";
            public const string Report = "Report";
            public const string KeepDocumentHidden = "KeepDocumentHidden";
            public const string UserId = "UserId";
            public const string Model = "Model";
            public const string ConfigData = "ConfigData";
            public const string Autotexts = "Autotexts";
            public const string SignOffPassword = "SignOffPassword";
            public const string UserString = "UserString";
            public const string pkJobs = "pkJobs";
            public const string Offline = "Offline";
            public const string Exception = "Exception";
            public const string Jobs = "Jobs";
            public const string AppointmentState = "state";
            public const string OpenJobIfOnlyOne = "OpenSingle";
            public const string EditReport = "EditReport";
            public const string UserKey = "UserKey";
            public const string Field = "Field";
            public const string pkField = "pkField";
            public const string Value = "Value";
            public const string JobLength = "JobLength";
            public const string JobPath = "JobPath";
            public const string SourceFile = "SourceFile";
            public const string DestinationFile = "DestinationFile";
            public const string SubjectID = "SubjectID";
            public const string SubjectName = "SubjectName";
            public const string SMWaveFiles = "SMWaveFiles";
            public const string Factory = "Factory";
            public const string ClientDisplay = "ClientDisplay";
            public const string LocationAssignments = "LocationAssignments";
            public const string CalendarAssignments = "CalendarAssignments";
            /// <summary>
            /// This key and the next start lowercase, unlike their field names.
            /// </summary>
            public const string AudioFile = "audioFile";
            public const string PriorityLevel = "priorityLevel";
            public const string DictationNumber = "DictationNumber";
            public const string ProblemList = "ProblemList";
            public const string ProblemQuickList = "ProblemQuickList";
            public const string SRDFile = "SRDFile";
            public const string TransactionID = "TransactionID";
            public const string OldStatus = "OldStatus";
            public const string NewStatus = "NewStatus";
            public const string DictationStatus = "DictationStatus";
            public const string Cosigner = "Cosigner";
            public const string AuthorKey = "AuthorKey";
            public const string Resolution = "Resolution";
            public const string FirstPageOnly = "FirstPageOnly";
            public const string SectionTable = "SectionTable";
            public const string SectionTableName = "SectionTableName";
            public const string TableData = "TableData";
            public const string WebSearches = "WebSearches";
            public const string Recipients = "Recipients";
            public const string Facilities = "Facilities";
            public const string Notifications = "Notifications";

            public const string ID = "ID";
            public const string AlternateID = "AlternateID";
            public const string matchOnField = "matchOnField";

            /// <summary>
            /// From here, many keys use the same prefixed column-style names as table columns, such
            /// as pkAuthor and cAuthorID, with values equal to the field names.
            /// </summary>
            public const string pkAuthor = "pkAuthor";
            public const string cAuthorID = "cAuthorID";
            public const string cAlternateID = "cAlternateID";

            public const string pkFacility = "pkFacility";
            public const string fkAddrName = "fkAddrName";
            public const string cTitle = "cTitle";
            public const string cFirstName = "cFirstName";
            public const string cLastName = "cLastName";
            public const string cSpecialty = "cSpecialty";
            public const string cAuthorInitial = "cAuthorInitial";
            public const string cAddress = "cAddress";
            public const string cCity = "cCity";
            public const string cState = "cState";
            public const string cCountry = "cCountry";
            public const string cZip = "cZip";
            public const string cPhoneHome = "cPhoneHome";
            public const string cFax = "cFax";
            public const string cPager = "cPager";
            public const string cLocal = "cLocal";
            public const string cEmail = "cEmail";
            public const string cIPAddress = "cIPAddress";

            public const string pkLocation = "pkLocation";
            public const string RecipientOrder = "RecipientOrder";

            public const string pkSubject = "pkSubject";
            public const string pkReport = "pkReport";

            public const string AccountNumber = "AccountNumber";
            public const string OrderNumber = "OrderNumber";
            public const string DateBefore = "DateBefore";
            public const string DateAfter = "DateAfter";
            public const string SelectedDate = "SelectedDate";
            public const string DateType = "DateType";
            public const string ReportKey = "ReportKey";
            public const string pkJobsInherit = "pkJobsInherit";
            public const string CompleteOverTheShoulder = "CompleteOverTheShoulder";
            public const string SourceDocument = "SourceDocument";
            public const string DocumentPassword = "DocumentPassword";
            public const string DashboardTables = "DashboardTables";
            /// <summary>
            /// Lowercase values again: "email" and "emailConfig".
            /// </summary>
            public const string Email = "email";
            public const string EmailConfig = "emailConfig";
            public const string GetPrevious = "GetPrevious";
            public const string pkSection = "pkSection";
            public const string CompletingDataEntryReport = "CompletingDataEntryReport";
            public const string JobKey = "JobKey";
            public const string AuthorCounter = "AuthorCounter";
            public const string JobDistributionBag = "JobDistributionBag";
            public const string bMobileColumnData = "bMobileColumnData";
            public const string pkMobileColumnConfiguration = "pkMobileColumnConfiguration";
            public const string IsNewMobileColumnConfiguration = "IsNewMobileColumnConfiguration";
            /// <summary>
            /// These keys start lowercase although their field names do not; for example,
            /// IncludeHandSignCosigners is "includeHandSignCosigners".
            /// </summary>
            public const string IncludeHandSignCosigners = "includeHandSignCosigners";
            public const string ClearUnsignedCosigners = "clearUnsignedCosigners";
            public const string IdentityConfirmed = "identityConfirmed";
            public const string pkUser = "pkUser";
            public const string Appointment = "appointment";
            /// <summary>
            /// The value "jobLockBag" is not the field name: it drops the "ed".
            /// </summary>
            public const string JobLockedBag = "jobLockBag";
            public const string Calendar = "Calendar";
            public const string fkDepartment = "fkDepartment";
            public const string TableName = "tableName";
            public const string ColumnName = "columnName";
            public const string HidePatientVisits = "hidePatientVisits";
            public const string UserCancelled = "UserCancelled";
            public const string Product = "Product";
            public const string UseAlternateDistribution = "UseAlternateDistribution";
            public const string IsProtected = "IsProtected";
            public const string RecognizedContents = "RecognizedContents";
            public const string JobAccessions = "JobAccessions";
            public const string Lexicon = "Lexicon";
            public const string NbTotalWords = "NbTotalWords";
            public const string NbReplacedWords = "NbReplacedWords";
            public const string NbRemovedWords = "NbRemovedWords";
            public const string NbAddedWords = "NbAddedWords";
            public const string CharacterErrorRate = "CharacterErrorRate";
            public const string NbTotalCharacters = "NbTotalCharacters";
            public const string DictationTime = "DictationTime";
            public const string DateTimeLastCalibration = "DateTimeLastCalibration";
            public const string autocommand = "autocommand";
            public const string autocommandKey = "autocommandKey";
            /// <summary>
            /// The key text drops the autocommand prefix: this is "inheritanceKey" and the next is
            /// "category".
            /// </summary>
            public const string autocommandInheritanceKey = "inheritanceKey";
            public const string autocommandCategory = "category";
            public const string pkDemographic = "pkDemographic";
            public const string JobAccessionsChecked = "JobAccessionsChecked";
            public const string JobAccessionsUnchecked = "JobAccessionsUnchecked";
            public const string OpenLastJob = "OpenLastJob";
            public const string SubjectCounter = "SubjectCounter";
            public const string JobToSelect = "JobToSelect";
        }


        /// <summary>
        /// Explicit numbers, not positions, so members keep their values if reordered and the gaps
        /// between them have no member. Casting an unlisted number such as 20 gives an unnamed
        /// value whose ToString is just "20".
        /// </summary>
        public enum GlobalParameters
        {
            DataExportPath = 19,
            SMTPServerName = 33,
            SMTPSystemAccountUserName = 34,
            SMTPSystemAccountPassword = 35,
            SMTPSystemAccountEmailAddress = 36,
            SMTPPort = 62,
            DigitalImagePath = 64,
            GrammarOutputPath = 65,
            PANDAWebRxURL = 67,
            LogibecGDEURL = 68,
            LogibecGDEServiceName = 69,
            LogibecGDEServicePassword = 70,
            LogibecGDEClientID = 71,
            LogibecGDEClientSecret = 72,
            LogibecGDEMSSSLocationID = 73,
        }

        /// <summary>
        /// Fixed folder names held as const strings.
        /// </summary>
        public static class Folder
        {
            public const string Suspended = "Suspended";
            public const string Attachments = "Attachments";
            public const string Reports = "Reports";
        }

        /// <summary>
        /// None is 0, so it is the value of any unset field or new array element of this type.
        /// </summary>
        public enum ProblemListFormattingMarkerLocation
        {
            None,
            After,
            Below
        }

        /// <summary>
        /// Key has the same text as DataRequestParameters.Key but is a separate constant.
        /// </summary>
        public static class ManualSubjectEntryReportColumns
        {
            public const string FacilityKey = "FacilityKey";
            public const string Key = "Key";
        }

        /// <summary>
        /// Single lowercase letters. An ordinal comparison with "F" or "M" does not match them.
        /// </summary>
        public static class SexId
        {
            public const string Female = "f";
            public const string Male = "m";
        }
    }
}
