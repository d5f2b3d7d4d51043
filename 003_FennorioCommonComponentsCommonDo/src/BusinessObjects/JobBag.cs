/*
 * Defines serializable data bags for jobs, locations, reports and routes, each deriving from
 * BagBase and marked as a data contract, so only members tagged DataMember are carried by
 * DataContractSerializer. JobBag holds a job's identifiers, statuses, people and timestamps. It
 * adds flags that are recomputed from those fields on every read, and it looks up display captions
 * in a static table keyed by the current culture's language. Its Subject and MostRecentAddendumKey
 * properties fetch data lazily through the IDataProvider registered in ServiceLocator and cache
 * the result in private fields. When no provider is registered, they return whatever is cached and
 * try again on the next read. LocationBag, ReportBag and RouteBag mostly hold configuration
 * values, with a few small derived checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using Fennorio.CommonComponents.CommonDomain.Helpers;
using Fennorio.CommonComponents.CommonDomain.Interfaces;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    /// <summary>
    /// Holds one job as a flat set of properties. SourceField marks the properties tied to a
    /// numbered or unnumbered source field, and Browsable(false) hides the rest from property
    /// grids. Computed members such as FirstName, IsPriority and RequiresEdition are not data
    /// members, so they are rebuilt from stored fields on the receiving side.
    /// </summary>
    [DataContract]
    [CLSCompliant(true)]
    public class JobBag : BagBase
    {
        /// <summary>
        /// Keyed first by two-letter language code, then by property name. Only fr, en and de
        /// exist, so any other language falls through to the fallback rules in GetCaption. The
        /// table is static and shared by all jobs, and its inner dictionaries remain mutable.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, string>> Captions = new Dictionary<string, Dictionary<string, string>>
        {
            {
                "fr", new Dictionary<string, string>
                {
                    {"ReportName", "Type de rapport"},
                    {"Status", "État"},
                    {"Facility", "Site"},
                    {"DateTimeUpdated", "Dernière mise à jour"},
                    {"IsPriority", "Priorité"},
                    {"SenderName", "Auteur"},
                    { "LocalizedStatus", "État" }
                }
            },
            {
                "en", new Dictionary<string, string>
                {
                    {"ReportName", "Report Type"},
                    {"Status", "Status"},
                    {"Facility", "Facility"},
                    {"DateTimeUpdated", "Last Updated on"},
                    {"IsPriority", "Priority"},
                    {"SenderName", "Author"},
                    { "LocalizedStatus", "Status" }
                }
            },
            {
                "de", new Dictionary<string, string>
                {
                    {"ReportName", "Report-Typ"},
                    {"Status", "Status"},
                    {"Facility", "Einrichtung"},
                    {"DateTimeUpdated", "Datum aktualisiert"},
                    {"IsPriority", "Priorität"},
                    {"SenderName", "Autor"},
                    { "LocalizedStatus", "Status" }
                }
            }
        };
        /// <summary>
        /// Static and shared by every caller in the process. It is keyed by property name only,
        /// with no language level, so an entry overrides the built-in caption in every culture.
        /// </summary>
        public static Dictionary<string,string> CustomizedCaptions { get; set; }

        /// <summary>
        /// While CustomizedCaptions is null, names missing from the built-in table give the raw
        /// property name. Once it is set, names missing from both give an empty string.
        /// </summary>
        public static string GetCaption(string propertyName)
        {
            // A current culture of fr-CA yields "fr", so GetCaption("Status") returns "État" when
            // no override is set.
            string language = CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLower();
            // With culture es-ES and CustomizedCaptions null, GetCaption("Status") returns
            // "Status", because es has no entry in the table.
            if (CustomizedCaptions == null && !(Captions.ContainsKey(language) && Captions[language].ContainsKey(propertyName)))
            {
                return propertyName;
            }
            // An override wins over the built-in table. With CustomizedCaptions holding {Status:
            // State} and culture de, the result is "State" rather than "Status".
            if (CustomizedCaptions != null && CustomizedCaptions.ContainsKey(propertyName))
            {
                return CustomizedCaptions[propertyName];
            }
            else if (Captions.ContainsKey(language))
            {
                // Reached only when CustomizedCaptions is set but lacks the name.
                return Captions[language].ContainsKey(propertyName) ? 
                    Captions[language][propertyName]
                    : string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// Tests PreviousStatus, not Status, against Unsigned, Halfsigned, Unclear, Transcribed and
        /// Hold. A job whose current Status is Hold but whose PreviousStatus is Invalid gives
        /// false.
        /// </summary>
        public bool IsPendingJob()
        {
            return PreviousStatus == Statuses.Unsigned || PreviousStatus == Statuses.Halfsigned || PreviousStatus == Statuses.Unclear || PreviousStatus == Statuses.Transcribed || PreviousStatus == Statuses.Hold ;
        }

		/// <summary>
		/// Most members store the character code of an uppercase letter, for example Dictating =
		/// 'D' is 68. Halfsigned and CompletedOffline use plain numbers instead.
		/// </summary>
		public enum Statuses
		{
            /// <summary>
            /// Invalid is the enum default, so an unset Status or PreviousStatus reads as Invalid.
            /// </summary>
            Invalid = 0,
			Dictating = 'D',
            Incomplete = 'I', //I
            Completed = 'E',
            Hold = 'H', //H
            Discarded = 'P',
            Transcribed = 'T', //T
            Unsigned = 'W',
            Halfsigned = 189,
			Unclear = 'Q',
            PendingVR = 'J',
            VRComplete = 'V', //VrComplete
            CompletedOffline = 945, //NJobStatus_Dual
            Untranscribed = 'U',
            Finished = 'F',
            Offsite = 'O',
            Busy = 'B', //B
            MissingDemographic = 'G'
        }

        /// <summary>
        /// Every member has an explicit value, so reordering members does not change any value. The
        /// values are not consecutive.
        /// </summary>
        public enum TransactionID
        {
            None = 0,
            SPCreate=11, // only occurs in SP DB, not in dict DB
            SignFirst = 200,
            SignSecond = 201,
            Opened = 202, //MX (status)
            CloseNoSign = 203, //CX  (status)
            SignForBoth = 204, //SB
            ReopenReport = 206, //CM
            OpenReadOnly = 207, //OX
            CoSignerReturn = 208, //DP
            SignerReturn = 209,
            Create = 211,
            Discard = 212,
            MobileCreate = 213, //MC
            Submit = 214, //SU
            Suspend = 215, //HO
            Collate = 216, //CT
            ManualSubjectEntryCreated = 217, // MS
            Release = 222,
            ChangeCosigner = 225, //EX
            IdentityConfirmed = 226, //IC
            NewDemographicCreated = 227, //ND
            AccessionsAppended = 229,
            AttachmentIncluded = 239,
            Print = 260, //PF
            Email = 284, //EM
            
        }

        /// <summary>
        /// Kept as a string. MostRecentAddendumKey parses it as an int for the provider call and
        /// compares it as text with the addendum key.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public string Key { get; set; }
        [DataMember]
        [SourceField(21)]
        public int JobNumber { get; set; }
        [DataMember]
        [SourceField(9)]
        public string SubjectID { get; set; }
        [DataMember]
        [SourceField(8)]
        [Browsable(true)]
        public string SubjectName { get; set; }

        /// <summary>
        /// Splits SubjectName through FieldHelper on every read, with nothing cached. Being
        /// get-only and not a data member, it is never serialized.
        /// </summary>
        public string FirstName
        {
            get
            {
                string firstName = string.Empty;
                string lastName = string.Empty;
                FieldHelper.SplitPersonNames(SubjectName, out firstName, out lastName);

                return firstName;
            }
        }

        /// <summary>
        /// Repeats the same split as FirstName and keeps the other half, so reading both parses
        /// SubjectName twice.
        /// </summary>
        public string LastName
        {
            get
            {
                string firstName = string.Empty;
                string lastName = string.Empty;
                FieldHelper.SplitPersonNames(SubjectName, out firstName, out lastName);

                return lastName;
            }
        }
        [DataMember]
        [Browsable(false)]
        public string SubjectKey { get; set; }
        [DataMember]
        [SourceField(32)]
        public string RequisitionNumber { get; set; }
        [DataMember]
        [SourceField(31)]
        public string AccessionNumber { get; set; }
        [DataMember]
        [SourceField(3)]
        public string ReportID { get; set; }
        [DataMember]
        [SourceField]
        public string ReportName { get; set; }
        [DataMember]
        [Browsable(false)]
        public string ReportKey { get; set; }
        [DataMember]
        [Browsable(false)]
        public Statuses Status { get; set; }
        /// <summary>
        /// Stored separately from Status; this class never derives one from the other.
        /// </summary>
        [DataMember]
        public string LocalizedStatus { get; set; }
        [DataMember]
        [SourceField(12)]
        public string AdmissionNumber { get; set; }
        [DataMember]
        public DateTime? AdmissionDateTime { get; set; }
        [DataMember]
        [SourceField(1)]
        public string FacilityID { get; set; }
        [DataMember]
        [Browsable(false)]
        public int FacilityKey { get; set; }
        [DataMember]
        [SourceField]
        public string FacilityName { get; set; }
        [DataMember]
        [Browsable(false)]
        public bool CreatedOnline { get; set; }
        [DataMember]
        [Browsable(false)]
        public DateTime? DateTimeUpdated { get; set; }
        [DataMember]
        [Browsable(false)]
        public string DictationPath { get; set; }
        /// <summary>
        /// Not consulted by IsPriority, which reads FindingsKey instead.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public int Priority { get; set; }

        // isPriority should be returned for 1 not 2, REFER TO DISSECTOR

        public bool IsPriority
        {
            get
            {
                // Only the exact string "1" counts. Null, empty or padded values such as " 1" give
                // false.
                return FindingsKey == "1";
            }
        }
        [DataMember]
        [Browsable(false)]
        public Statuses PreviousStatus { get; set; }
        [DataMember]
        [Browsable(false)]
        public string CoSignerID { get; set; }
        /// <summary>
        /// XmlIgnore keeps XmlSerializer from writing this property. The public read-write
        /// PasswordForOpenBytes below is what appears in XML instead, as base64 of the UTF-8 bytes.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        [XmlIgnore]
        public string PasswordForOpen { get; set; }

        [Browsable(false)]
        public byte[] PasswordForOpenBytes
        {
            get
            {
                if (PasswordForOpen == null)
                {
                    return null;
                }
                else
                {
                    // "été" becomes five bytes here, because each é takes two bytes in UTF-8.
                    return Encoding.UTF8.GetBytes(PasswordForOpen); 
                }
            }
            set
            {
                // Null maps back to null, and other bytes are decoded as UTF-8, so a round trip
                // through this property returns the original string.
                PasswordForOpen = value == null ? null : Encoding.UTF8.GetString(value);
            }
        }

        [DataMember]
        [Browsable(false)]
        public string CoSignerName { get; set; }
        [DataMember]
        [Browsable(false)]
        [SourceField(2)]
        public string DeptID { get; set; }
        [DataMember]
        [Browsable(false)]
        public int DepartmentKey { get; set; }
        [DataMember]
        [SourceField]
        public string DepartmentName { get; set; }
        [DataMember]
        [Browsable(false)]
        public string FindingsKey { get; set; }
        [DataMember]
        [Browsable(false)]
        [SourceField(7)]
        public int AuthorKey{ get; set; }
        [DataMember]
        [SourceField(4)]
        public string AuthorName { get; set; }
        [DataMember]
        public string AuthorFullName { get; set; }
        [DataMember]
        [SourceField(10)]
        public string SubjectAlternateID { get; set; }
        [DataMember]
        [SourceField(22)]
        public DateTime DictStart { get; set; }
        [DataMember]
        [SourceField(23)]
        public DateTime? DictEnd { get; set; }
        [DataMember]
        [Browsable(false)]
        public DateTime TranEnd { get; set; }
        [DataMember]
        [Browsable(false)]
        [SourceField(5)]
        public string AuthorID { get; set; }
        [DataMember]
        [SourceField]
        public string CoSignerFullName { get; set; }
        [DataMember]
        [SourceField]
        public string CurrentRecipient { get; set; }
        [DataMember]
        [SourceField]
        public string CurrentRecipientAddress { get; set; }
        [DataMember]
        [SourceField]
        public DateTime CurrentDate { get; set; }
        [DataMember]
        [SourceField]
        public DateTime CurrentTime { get; set; }
        [DataMember]
        [Browsable(false)]
        [SourceField(24)]
        public double DictationLength { get; set; }

        /// <summary>
        /// Backing field without DataMember, so Media is not carried by the data contract.
        /// </summary>
        private List<MediaBag> _media;
        public List<MediaBag> Media
        {
            get
            {
                return _media;
            }
            set
            {
                _media = value;
            }
        }

        [DataMember]
        [Browsable(false)]
        public string TranID { get; set; }
 
        [DataMember]
        [Browsable(false)]
        [SourceField(25)]
        public string DictationNumber { get; set; }
        [DataMember]
        [Browsable(false)]
        public string AttendingID { get; set; }
        [DataMember]
        [Browsable(false)]
        public string AttendingAlternateID { get; set; }
        [DataMember]
        [Browsable(false)]
        public bool ExportJobToDigi { get; set; }
        [DataMember]
        [Browsable(false)]
        public List<CosignerBag> CoSigners { get; set; }
        [DataMember]
        [Browsable(false)]
        public List<NotificationBag> Notifications { get; set; }
        [DataMember]
        [Browsable(false)]
        public List<JobDistributionBag> Distributions { get; set; }
        /// <summary>
        /// RequiresEdition compares this flag case-insensitively with "Y"; any other value counts
        /// as unset.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public string PostItFlag { get; set; }
        /// <summary>
        /// Protected Addendums have the same effect as jobs with Post-it flag, 
        /// but this is derived from addendum bag.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public bool IsProtectedAddendum { get; set; }
        /// <summary>
        /// This property saves all the addendum parents of a job.
        /// Please notice that the IDs may not be valid, or coming from
        /// another database (IDs of voided addendums may be coming from REFER DB)
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public List<int> AddendumParents { get; set; }
        [DataMember]
        [Browsable(false)]
        public string ReportFileName { get; set; }
        
        /// <summary>
        /// This field is a place holder for the client to include anything it might need on this JobBag.
        /// It is essentially serving as a replacement to the previously static JobDisplayBag, but can
        /// now be used on a job by job basis and not just applied to all jobs.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public Object Tag { get; set; }

        public bool RequiresEdition
        {
            get
            {
                // True when PostItFlag is y or Y, when the job is Unclear, or when it is Dictating
                // after having been Unclear. For example, Status Dictating with PreviousStatus
                // Hold and no PostItFlag gives false.
                return (!string.IsNullOrEmpty(PostItFlag) && PostItFlag.ToUpper().Equals("Y")) || 
                    Status == Statuses.Unclear || 
                    (Status == Statuses.Dictating && PreviousStatus == Statuses.Unclear);
            }
        }

        public string CosignerToSelect
        {
            get
            {
                // A null or empty CoSignerID falls back to AttendingID, which may itself be null
                // or empty.
                if (string.IsNullOrEmpty(CoSignerID))
                    return AttendingID;
                else
                    return CoSignerID;
            }
        }

		/// <summary>
		/// Treats two jobs as equal when both are priority or both are not, so grouping or Distinct
		/// with this comparer yields at most two classes.
		/// </summary>
		public class IsPriorityComparer : IEqualityComparer<JobBag>
		{
			public bool Equals(JobBag x, JobBag y)
			{
				return x.IsPriority == y.IsPriority;
			}

			public int GetHashCode(JobBag obj)
			{
				// A null job hashes to 0, the same value as a non-priority job, because
				// false.GetHashCode() is 0.
				if (obj == null)
				{
					return 0;
				}
				return obj.IsPriority.GetHashCode();
			}
		}
        
        /// <summary>
        /// Cache for Subject. It has no DataMember, so a deserialized job starts without it and
        /// loads it on first read.
        /// </summary>
        private SubjectBag subject;
        public SubjectBag Subject
        {
            get
            {
                if (subject == null)
                {
                    // Without a registered provider the field stays null and the lookup is retried
                    // on the next read. A provider that returns null likewise leaves the subject
                    // to be fetched again.
                    if (ServiceLocator.Contains<IDataProvider>())
                    {
                        subject = ServiceLocator.Get<IDataProvider>().GetFullJobSubjectBag(Key, SubjectID, null, false, null);
                    }
                }
                return subject;
            }
            set
            {
                // Assigning a bag bypasses the lookup, while assigning null re-enables it.
                subject = value;
            }
        }

        [Browsable(false)]
        public bool HasTranEnd
        {
            get
            {
                // TranEnd is non-nullable, so an unset value equals DateTime.MinValue and gives
                // false. MaxValue is treated as unset too.
                return TranEnd > DateTime.MinValue && TranEnd < DateTime.MaxValue;
            }
        }

        [Browsable(false)]
        public bool HasTimedOut{get;set;}

        [DataMember]
        [Browsable(false)]
        public int VRJob { get; set; }
        
        // Summary reporting properties
        [DataMember]
        [Browsable(false)]
        public bool? UseAltDistribution { get; set; }

        /// <summary>
        /// Created empty on first read and never null. With no setter and no DataMember, callers
        /// fill it in place, and it is carried neither by the data contract nor by XML.
        /// </summary>
        [XmlIgnore]
        public List<SummaryJobReference> SummaryJobReferences
        {
            get
            {
                if (summaryJobReferences == null)
                {
                    summaryJobReferences = new List<SummaryJobReference>();
                }
                return summaryJobReferences;
            }
        }

        /// <summary>
        /// Retrieves the job key for the most recent addendum given a valid job key.
        /// If there is no addendum, or the job key is not valid, the retrieved value
        /// will be an empty string.
        /// It is also possible to set the key to the most recent addendum manually,
        /// however that will not be part of the datacontract
        /// </summary>
        [XmlIgnore]
        public string MostRecentAddendumKey
        {
            get
            {
                // If the service is unavailable, the value is not marked as set,
                // so it will be retrieved on a subsequent call.
                if (!wasMostRecentAddendumKeySet && ServiceLocator.Contains<IDataProvider>()) 
                {
                    // A Key that is not an integer, such as "A12", skips the provider call and
                    // yields 0.
                    int jobKey;
                    int addendumKey = int.TryParse(Key, out jobKey)
                        ? ServiceLocator.Get<IDataProvider>().GetMostRecentAddendum(jobKey)
                        : 0;
                    // A 0 from either path becomes an empty string, which MoreRecentAddendumExists
                    // reads as no addendum.
                    if (addendumKey != 0)
                    {
                        mostRecentAddendumKey = addendumKey.ToString();
                    }
                    else
                    {
                        mostRecentAddendumKey = string.Empty;
                    }
                    // Set after any completed lookup, so a job without an addendum is not queried
                    // again.
                    wasMostRecentAddendumKeySet = true;
                }
                return mostRecentAddendumKey;
            }
            set
            {
                // Routes the value through the private data-member property, so it lands in the
                // same field the getter reads and is carried by the data contract.
                MostRecentAddendumKeyInternal = value;
                // Overrides the flag the inner setter derived, so even a null assignment counts as
                // set. The getter then returns null without querying the provider.
                wasMostRecentAddendumKeySet = true;
            }
        }
        /// <summary>
        /// Private data-member property that carries the cached key through the data contract. The
        /// flag field is a data member too, so a received copy keeps the sender's lookup state.
        /// </summary>
        [DataMember]
        private string MostRecentAddendumKeyInternal
        {
            get
            {
                return mostRecentAddendumKey; 
            }
            set
            {
                mostRecentAddendumKey = value;
                // Called on its own, a null value leaves the flag false, so the getter performs a
                // lookup later.
                wasMostRecentAddendumKeySet = value != null;
            }
        }

        [XmlIgnore]
        public bool MoreRecentAddendumExists
        {
            get
            {
                // Reading MostRecentAddendumKey may trigger the provider call. With Key "100", a
                // latest addendum of 105 gives true, while a latest addendum of 100, or none,
                // gives false.
                return !string.IsNullOrEmpty(MostRecentAddendumKey) && (MostRecentAddendumKey != Key);
            }
        }

        [DataMember]
        [Browsable(false)]
        public string CoSignerKey { get; set; }

        [DataMember]
        public List<JobAttachmentBag> Attachments { get; set; }

        [DataMember]
        [SourceField]
        public string StatisticsBucketID { get; set; }

        [XmlIgnore]
        public bool HasWrongPatient { get; set; }
        [XmlIgnore]
        public bool HasQuickforms { get; set; }
        /// <summary>
        /// Backing list for SummaryJobReferences, created on demand by its getter.
        /// </summary>
        private List<SummaryJobReference> summaryJobReferences;

        private string mostRecentAddendumKey;

        /// <summary>
        /// Tells the getter whether mostRecentAddendumKey already holds a result. The key alone
        /// cannot tell, because an empty string is itself a valid result meaning no addendum.
        /// </summary>
        [DataMember]
        private bool wasMostRecentAddendumKeySet;

		public JobBag()
			: base()
		{
		}
		
        
    }

    /// <summary>
    /// Describes a saved location, identified by Key: its filters, per-view layouts, column
    /// ordering and searchable columns.
    /// </summary>
    [DataContract]
    [CLSCompliant(true)]
    public class LocationBag : BagBase
    {
        public const string AllPatientsLocationKey = "1";

        /// <summary>
        /// Values start at 8 and serve as the keys of ViewLayouts.
        /// </summary>
        public enum View
        {
            MyWork = 8,
            Subjects = 9,
            Jobs = 10,
            Inbox = 11,
            Pending = 12,
            Drafts = 13,
            InProcess = 14,
            SubjectInformation = 15, // 'Patient Information' in Centro
        }

        public enum ClientDisplay
        {
            Centro = 0,
            Mobile = 1
        }

        /// <summary>
        /// Initialized to empty lists, so a bag built with new has non-null collections. The
        /// setters below accept any value, including null.
        /// </summary>
        private List<OrderColumnDefinition> orderColumns = new List<OrderColumnDefinition>();
        private List<LocationColumnBag> manualSubjectEntrySearchableColumns = new List<LocationColumnBag>();

        [DataMember]
        public string Key { get; set; }
        [DataMember]
        public string LocationName { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
        [DataMember]
        public Dictionary<int, string> Filters { get; set; }
        /// <summary>
        /// Holds one layout blob per View; this class never interprets the bytes.
        /// </summary>
        [DataMember]
        public Dictionary<View, byte[]> ViewLayouts { get; set; }
        [DataMember]
        public bool DisplayInClient { get; set; }
        [DataMember]
        public Dictionary<string,string> DefaultSubjectView { get; set; }
        [DataMember]
        public int ExpandableColumns { get; set; }
        [DataMember]
        public List<OrderColumnDefinition> OrderColumns
        {
            get { return orderColumns; }
            set { orderColumns = value; }
        }
        [DataMember]
        public List<LocationColumnBag> ManualSubjectEntrySearchableColumns
        {
            get { return manualSubjectEntrySearchableColumns; }
            set { manualSubjectEntrySearchableColumns = value; }
        }
        [DataMember]
        public string LocationJobHeader { get; set; }

        public override string ToString()
        {
            // Falls back to BagBase's ToString when LocationName is null or empty, so a list shows
            // the name whenever one exists.
            if (!string.IsNullOrEmpty(LocationName))
            {
                return this.LocationName;
            }
            else
            {
                return base.ToString();
            }
        }
    }

    /// <summary>
    /// Configuration for a report type: speech recognition settings, facility and department
    /// defaults, co-signers, signature count, and addendum and progress-note options.
    /// </summary>
    [DataContract]
    [CLSCompliant(true)]
    public class ReportBag : BagBase
    {
        public enum CreateOptions
        {
            None = 0,
            CreateNewAddendum = 1,
            CreateNewAddendumOnlyForSignature = 2
        }

        [DataMember]
        public string Key { get; set; }
        [DataMember]
        public string ReportID { get; set; }
        [DataMember]
        public string ReportName { get; set; }
        [DataMember]
        public string VRContext { get; set; }
        [DataMember]
        public string VRLanguageName { get; set; }
        [DataMember]
        public string VRLanguageID { get; set; }
        [DataMember]
        public int ColourCode { get; set; }
        [DataMember]
        public int FacilityKey { get; set; }
        [DataMember]
        public string FacilityID { get; set; }
        // This is not an int because it is not a foriegn key, it is a default department key
        [DataMember]
        public string DepartmentKey { get; set; }
        [DataMember]
        public string DepartmentID { get; set; }
        [DataMember]
        public string Alias { get; set; }
        [DataMember]
        [Browsable(false)]
        public List<UserBag> CoSigners { get; set; }
        public bool IsConfiguredForSpeech
        {
            get
            {
                // All three speech strings must be non-empty. For example, a VRContext and
                // VRLanguageID with an empty VRLanguageName gives false.
                return !string.IsNullOrEmpty(VRContext) && !string.IsNullOrEmpty(VRLanguageID) && !string.IsNullOrEmpty(VRLanguageName);
            }
        }
        [DataMember]
        [Browsable(false)]
        public bool ExportJobsToDigi { get; set; }
        [DataMember]
        public List<FindingBag> Findings { get; set; }
        [DataMember]
        [Browsable(false)]
        public int NumberOfSignatures { get; set; }

        /// <summary>
        /// Members take implicit values counting from 0 in declaration order, so inserting a member
        /// in the middle shifts every later value.
        /// </summary>
        public enum VrMode
        {
            None,   // =0 Uses speechServer.
            SpeechMagicBg,  // =1 speechMagic Realtime what you say backgrounded and transcribed
            SpeechMagicOnScreen, // =2 speechMagic Realtime on screen directly into edit box
            SpeechMagicBgRealTime,  // =3 speechMagic Realtime what you say backgrounded with End Of Utterance processing.
            DragonBg,   // =4 Dragon Background v13 in background or on screen
            DragonBgWord, // =5 Dragon Background v13 in background within MS WORD
            DragonBgOutlook, // =6 Dragon Background v13 on screen within MS Outlook
        }

        [DataMember]
        public VrMode VoiceRecognitionType { get; set; }

        [DataMember]
        public string Watermark { get; set; }
        [DataMember]
        [Browsable(false)]
        public bool IsMasterOfGroup { get; set; }
        [DataMember]
        [Browsable(false)]
        public List<ReportGroupMemberBag> GroupMemberReports { get; set; }
        [DataMember]
        public string UnclearDictationMarker { get; set; }

        /// <summary>
        /// This flag identifies that a report is a progress note
        /// CommonComponents services has some logic concerning report requirements
        /// This is set, if the report is configured to have as only possible parents other drafted full reports.
        /// In the client, this enables the case where authors may set the progress note as a default addition to all created/opened reports
        /// </summary>
        [DataMember]
        public bool IsProgressNote { get; set; }

        /// <summary>
        /// A collaborative report means that multiple writers may contribute to the report.
        /// By not setting this to true, the collaborative functionality is disabled.
        /// </summary>
        [DataMember]
        public bool IsCollaborative { get; set; }

        /// <summary>
        /// For progress notes only: Set to true to have the oldest progress note among parents on top.
        /// </summary>
        [DataMember]
        public bool OldestProgressNoteOnTop { get; set; }
        
        /// <summary>
        /// For progress notes only: Set to true to visit numbers have the oldest progress note among parents on top.
        /// </summary>
        [DataMember]
        public bool ProgressNotePerVisit { get; set; }

        [DataMember]
        public bool ProgressNoteSortByStartDate { get; set; }
        
        [DataMember]
        public bool ShowJobIndication { get; set; }
        
        [DataMember]
        public bool ShowDraftJobIndication { get; set; }

        [DataMember]
        public bool ShowJobInProgressIndication { get; set; }

        [DataMember]
        public DateTime DateTimeUpdated { get; set; }

        [DataMember]
        public bool IsDataEntry { get; set; }

        [DataMember]
        public bool UpdateExternalSystem { get; set; }

        [DataMember]
        public bool UseConfiguredSpeechEngine { get; set; }
        
        /// <summary>
        /// Defaults to None, the zero member of CreateOptions, when never assigned.
        /// </summary>
        [DataMember]
        public CreateOptions AddendumCreateOption { get; set; }

        [DataMember]
        public bool AddendumAllowEditOriginal { get; set; }

        [DataMember]
        public bool AddendumAddOnTop { get; set; }

        [DataMember]
        public bool AddendumAllowAllUsers { get; set; }

        [DataMember]
        public bool IsDataEntryMergeReport { get; set; }

        [DataMember]
        public bool AllowAltDistribution { get; set; }

        [DataMember]
        public bool TESSIExport { get; set; }

        [DataMember]
        public string ProgressNoteFilterColumn { get; set; }
        
        [DataMember]
        public bool AllowEditUnsigned { get; set; }
        
        [DataMember]
        public bool DisableSubmit { get; set; }
        
        [DataMember]
        public bool AllowSubmitWithoutVoice { get; set; }
    }

    /// <summary>
    /// Minimal route record with a string key, a display name and an identifier. Unlike the other
    /// bags, it carries no CLSCompliant attribute.
    /// </summary>
    [DataContract]
    public class RouteBag : BagBase
    {
        [DataMember]
        public String Key { get; set; }
        
        [DataMember]
        public String RouteName { get; set; }
        
        [DataMember]
        public String RouteID { get; set; }
    }
}
