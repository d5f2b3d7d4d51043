/*
 * Holds one subject's demographic, location, admission, provider and visit data as a serializable
 * bag, built from a DataRow by GetSubject through the inherited ConvertRowToBag. Most members are
 * plain stored values. A few are derived on each read from others: the first and last name split
 * from SubjectName, the visit length from the admission and discharge times, and the age from Age
 * or DateOfBirth. Counters and dashboard tables are fetched on demand through the IDataProvider in
 * ServiceLocator and then cached on the instance, so only the first access goes to the provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

using Fennorio.CommonComponents.CommonDomain.Helpers;
using Fennorio.CommonComponents.CommonDomain.Interfaces;
using Fennorio.CommonComponents.CommonDomain.Types;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
  /// <summary>
  /// Only members marked [DataMember] go through DataContractSerializer. FirstName, LastName,
  /// HasPriorityJobs, IsPriorityOrder, Counters and DashboardData are not part of the contract and
  /// are rebuilt or refetched on the receiving side.
  /// </summary>
  [Serializable]
  [CLSCompliant(true)]
  [DataContract]
  public class SubjectBag : BagBase
  {
    public const string ManualEntryKey = "0";
    public const int NumberOfCustomCounters = 10;
    /// <summary>
    /// Hides primary key or foreign key columns when displayed to the user
    /// </summary>
    /// <param name="columnName">name of column to show</param>
    /// <returns>true if column should not be shown</returns>
    public static bool ShouldColumnBeShown(string columnName)
    {
      // A null or one-character name returns true, so it is shown. Only names whose first two
      // letters are "fk" or "pk" are hidden: "PK_Subject" gives false and "X" gives true.
      if (columnName == null || columnName.Length < 2)
        return true;

      // The prefix is lower-cased first, so "FK", "Fk" and "fk" all match.
      string key = columnName.Substring(0, 2).ToLower();
      return key != "fk" && key != "pk";
    }

    /// <summary>
    /// Converts a data retrieved from Fennorio to a usable bag class object.
    /// </summary>
    /// <param name="row">DataRow obtained from Fennorio</param>
    /// <returns>SubjectBag object</returns>
    public static SubjectBag GetSubject(DataRow row)
    {
      return ConvertRowToBag<SubjectBag>(row);
    }

    /// <summary>
    /// Backing store for Counters. Null means not loaded yet, and the next read of Counters tries
    /// to fetch it.
    /// </summary>
    List<AuthorSubjectCounterBag> counters;

    [DataMember]
    [Browsable(false)]    
    public string Key { get; set; }

    [DataMember]
    [Browsable(false)]
    public int OBRKey { get; set; }

    [DataMember]
    [SourceField(86)]
    public int Order { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField]    
    public string SubjectID { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField]
    public string SubjectName { get; set; }

    public static string SubjectNameField = "SubjectName";

    /// <summary>
    /// Not stored. It is split out of SubjectName by FieldHelper.SplitPersonNames on every read, so
    /// it follows any change to SubjectName and cannot be set.
    /// </summary>
    public string FirstName
    {
      get
      {
        String first = String.Empty;
        String last = String.Empty;

        FieldHelper.SplitPersonNames(SubjectName, out first, out last);
        return first;
      }
    }

    /// <summary>
    /// The second half of the same split used by FirstName; each read repeats the split.
    /// </summary>
    public string LastName
    {
      get
      {
        String first = String.Empty;
        String last = String.Empty;

        FieldHelper.SplitPersonNames(SubjectName, out first, out last);
        return last;
      }
    }

    [DataMember]
    [Category("Subject Information")]
    [SourceField(13)]
    public DateTime DateOfBirth { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField(15)]
    public string Sex { get; set; }

    [DataMember]
    [Category("Location")]
    [SourceField(34)]
    public string Unit { get; set; }

    [DataMember]
    [Category("Location")]
    [SourceField(35)]
    public string Room { get; set; }

    [DataMember]
    [Category("Location")]
    [SourceField(36)]
    public string Bed { get; set; }

    [DataMember]
    [Category("Location")]
    [SourceField(78)]
    public string Facility { get; set; }

    [DataMember]
    [Browsable(false)]
    public int FacilityKey { get; set; }

    [DataMember]
    [Category("Account Information")]
    [SourceField]
    public string AccessionNumber { get; set; }

    [DataMember]
    [Category("Admission Information")]
    [SourceField(27)]
    public DateTime AdmissionDateAndTime { get; set; }

    [DataMember]
    [Category("Admission Information")]
    [SourceField(39)]
    public string AdmissionSource { get; set; }

    [DataMember]
    [Category("Admission Information")]
    [SourceField(38)]
    public string AdmissionType { get; set; }

    [DataMember]
    [Browsable(false)]
    public int PriorityJobs { get; set; }

    /// <summary>
    /// True only when PriorityJobs is exactly 1; 0, 2 or any other count gives false.
    /// </summary>
    [Browsable(false)]
    public bool HasPriorityJobs { get { return PriorityJobs == 1; } }

    [DataMember]
    [Browsable(false)]
    public string OrderPriority { get; set; }

    /// <summary>
    /// Only the exact string "1" counts; null, "01" or " 1" give false.
    /// </summary>
    [Browsable(false)]
    public bool IsPriorityOrder { get { return OrderPriority == "1"; } }

    [DataMember]
    [Category("Admission Information")]
    [SourceField(57)]
    public string AdmittingPerson { get; set; }

    [DataMember]
    [Category("Admission Information")]
    [SourceField(59)]
    public string AdmittingPersonAlternateID { get; set; }

    [DataMember]
    [Category("Admission Information")]
    [SourceField(58)]
    public string AdmittingPersonID { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField(14)]
    public string Age { get; set; }    

    [DataMember]
    [SourceField(40)]
    public string AmbulatoryStatus { get; set; }

    [DataMember]
    [Category("Attending Information")]
    [SourceField(56)]
    public string AttendingAlternateID { get; set; }

    [DataMember]
    [Category("Attending Information")]
    [SourceField(55)]
    public string AttendingID { get; set; }

    [DataMember]
    [Category("Attending Information")]
    [SourceField(54)]
    public string AttendingName { get; set; }    

    [DataMember]
    [Category("Consulting Information")]
    [SourceField(65)]
    public string Consulting1AlternateID { get; set; }

    [DataMember]
    [Category("Consulting Information")]
    [SourceField(64)]
    public string Consulting1ID { get; set; }

    [DataMember]
    [Category("Consulting Information")]
    [SourceField(63)]
    public string Consulting1Name { get; set; }

    [DataMember]
    [Category("Consulting Information")]
    [SourceField(68)]
    public string Consulting2AlternateID { get; set; }

    [DataMember]
    [Category("Consulting Information")]
    [SourceField(67)]
    public string Consulting2ID { get; set; }

    [DataMember]
    [Category("Consulting Information")]
    [SourceField(66)]
    public string Consulting2Name { get; set; }

    [DataMember]
    [Category("Consulting Information")]
    [SourceField(71)]
    public string Consulting3AlternateID { get; set; }

    [DataMember]
    [Category("Consulting Information")]
    [SourceField(70)]
    public string Consulting3ID { get; set; }

    [DataMember]
    [Category("Consulting Information")]
    [SourceField(69)]
    public string Consulting3Name { get; set; }

    [DataMember]
    [Category("Consulting Information")]
    [SourceField(74)]
    public string Consulting4AlternateID { get; set; }

    [DataMember]
    [Category("Consulting Information")]
    [SourceField(73)]
    public string Consulting4ID { get; set; }

    [DataMember]
    [Category("Consulting Information")]
    [SourceField(72)]
    public string Consulting4Name { get; set; }

    [DataMember]
    [Category("Consulting Information")]
    [SourceField(77)]
    public string Consulting5AlternateID { get; set; }

    [DataMember]
    [Category("Consulting Information")]
    [SourceField(76)]
    public string Consulting5ID { get; set; }

    [DataMember]
    [Category("Consulting Information")]
    [SourceField(75)]
    public string Consulting5Name { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField(47)]
    public string CountyCode { get; set; }

    [DataMember]
    [SourceField(83)]
    public string DateTimeOfEvent { get; set; }

    [DataMember]
    [Category("Author Information")]
    [SourceField(6)]
    public string DictatingAuthorAlternateID { get; set; }

    [DataMember]
    [Category("Author Information")]
    public string DictatingAuthorID { get; set; }

    [DataMember]
    [Category("Author Information")]
    [SourceField]
    public string DictatingAuthorName { get; set; }

    [DataMember]
    [Category("Discharge Information")]
    [SourceField(28)]
    public DateTime DischargeDateAndTime { get; set; }

    [DataMember]
    [SourceField]
    public string VisitNumber { get; set; }

    /// <summary>
    /// Computed on each read rather than stored, so the value sent during serialization is always
    /// recalculated.
    /// </summary>
    [DataMember]
    [XmlIgnore]
    [SourceField]
    public Duration VisitDuration
    {
      get
      {
        TimeSpan result;

        // With a discharge time, this is admission to discharge: admitted 1 Mar 08:00 and
        // discharged 3 Mar 10:00 gives 2 days 2 hours. With only an admission time, it is measured
        // to DateTime.Now and grows with each read. With neither, it is zero.
        if (DischargeDateAndTime > DateTime.MinValue)
          result = DischargeDateAndTime.Subtract(AdmissionDateAndTime);
        else if (AdmissionDateAndTime > DateTime.MinValue)
          result = DateTime.Now.Subtract(AdmissionDateAndTime);
        else
          result = TimeSpan.Zero;

        return new Duration(result);
      }
      // A set accessor lets DataContractSerializer read the member back in. The value it passes is
      // dropped, and the getter recomputes from the date fields.
      private set
      {
      }
    }

    [DataMember]
    [Category("Discharge Information")]
    [SourceField(41)]
    public string DischargeDisposition { get; set; }

    [DataMember]
    [Category("Discharge Information")]
    [SourceField(42)]
    public string DischargeToLocationDisposition { get; set; }

    [DataMember]
    [SourceField]
    public string DateTimeCreated { get; set; }

    [DataMember]
    [SourceField]
    public string DateTimeUpdated { get; set; }

    [DataMember]
    [SourceField]
    public string LastMessageDateAndTime { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField(53)]
    public string EthnicGroup { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField(48)]
    public string HomePhoneNumber { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField(50)]
    public string Language { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField(51)]
    public string MaritalStatus { get; set; }

    [DataMember]
    [SourceField]
    public string Case { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField(44)]
    public string SubjectAddressCity { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField]
    public string SubjectAddressOtherDesignation { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField(45)]
    public string SubjectAddressState { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField(43)]
    public string SubjectAddressStreet { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField(46)]
    public string SubjectAddressZip { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField]
    public string SubjectIDAlternative { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField(33)]
    public string SubjectIndicatorIOER { get; set; }

    [DataMember]
    [Category("Admission Information")]
    [SourceField(30)]
    public string PreAdmitNumber { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField]
    public string PriorSubjectLocation { get; set; }

    [DataMember]
    [Category("Procedure Information")]
    [SourceField(29)]
    public DateTime ProcedureDateAndTime { get; set; }

    [DataMember]
    [Category("Procedure Information")]
    [SourceField(37)]
    public string ProcedureName { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField(81)]
    public string Race { get; set; }

    [DataMember]
    [Category("Referring Information")]
    [SourceField(62)]
    public string ReferringAlternateID { get; set; }

    [DataMember]
    [Category("Referring Information")]
    [SourceField(61)]
    public string ReferringID { get; set; }

    [DataMember]
    [Category("Referring Information")]
    [SourceField(60)]
    public string ReferringName { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField]
    public string Religion { get; set; }

    [DataMember]
    [SourceField]
    public string RequisitionNumber { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField(11)]
    public string SocialSecurityNumber { get; set; }

    [DataMember]
    [Category("Subject Information")]
    [SourceField]
    public string Description { get; set; }

    [DataMember]
    [Browsable(false)]
    [Category("Appointment Information")]
    public string AppointmentKey { get; set; }
    
    [Browsable(false)]        
    [XmlArray]    
    public List<AuthorSubjectCounterBag> Counters
    {      
      get 
      {
        // A fetch happens only when nothing is cached, Key is non-empty and an IDataProvider is
        // registered; otherwise the cached value, possibly null, is returned. Convert.ToInt32
        // throws if Key is not numeric. A null result from the provider leaves the cache empty, so
        // the next read tries again.
        if (counters == null && !String.IsNullOrEmpty(Key) && ServiceLocator.Contains<IDataProvider>())
          counters = ServiceLocator.Get<IDataProvider>().GetSubjectCounters(Convert.ToInt32(Key));

        return counters;
      }
      // Assigning null clears the cache and makes the next read fetch again.
      set { counters = value;     }
    }    
    
    [Browsable(false)]    
    public DataSet DashboardData { get; set; }
    
    /// <summary>
    /// Returns the dashboard table named by tableBag.Description. It refetches from the provider
    /// only when there is no DataSet yet, the table is absent, or the table has no rows.
    /// </summary>
    public DataTable GetTableData(SectionTableBag tableBag)
    {
      if (DashboardData == null || DashboardData.Tables[tableBag.Description] == null || DashboardData.Tables[tableBag.Description].Rows.Count == 0)
      {
        DataSet ds = ServiceLocator.Get<IDataProvider>().GetSubjectDashboardTableData(tableBag, this);

        if (ds != null)
        {
          // The first result becomes DashboardData, and later results are merged into it. Tables
          // for several sections therefore pile up in one DataSet, and rows for a previously empty
          // table are merged in.
          if (DashboardData == null)
            DashboardData = ds;
          else
            DashboardData.Merge(ds);
        }
      }
        // Can still be null when the provider returned nothing or its DataSet has no table of that
        // name. An empty table is returned as is and triggers another fetch on the next call.
        return DashboardData != null ? DashboardData.Tables[tableBag.Description] : null;
    }

    /// <summary>
    /// Maps each public instance DateTime property to a display name. Inherited public DateTime
    /// properties are included too, since GetProperties returns inherited members.
    /// </summary>
    public static Dictionary<PropertyInfo, string> GetDateTimeProperties()
    {
      Dictionary<PropertyInfo, string> dateTimeProperties = new Dictionary<PropertyInfo, string>();

      foreach (PropertyInfo info in typeof(SubjectBag).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where<PropertyInfo>(p => p.PropertyType == typeof(DateTime)))
      {
        // CustomizedNames is keyed by what ReverseLookup returns for the property, not by the
        // property name itself. When no customized name exists, the property name is used.
        string name = ReverseLookup(info.Name, typeof(SubjectBag));
        string value = "";
        if (CustomPropertyDescriptor.CustomizedNames.ContainsKey(name))
          value = CustomPropertyDescriptor.CustomizedNames[name];
        else
          value = info.Name;

        dateTimeProperties.Add(info, value);
      }

      return dateTimeProperties;
    }

    public string GetFolderViewName()
    {
      // SubjectID "12345" with Facility "North" gives "12345_North". A null part becomes empty,
      // for example "12345_".
      return String.Format("{0}_{1}", SubjectID, this.Facility);
    }

    /// <summary>
    /// Treats two subjects as the same when both SubjectID and Facility match. A null argument
    /// never matches, not even another null.
    /// </summary>
    public class SubjectComparer : IEqualityComparer<SubjectBag>
    {

      public bool Equals(SubjectBag x, SubjectBag y)
      {
        return x != null && y != null && x.SubjectID == y.SubjectID && x.Facility == y.Facility;
      }

      public int GetHashCode(SubjectBag obj)
      {
        // A null obj throws. The joined string can collide, since Facility "A1" with SubjectID
        // "23" and Facility "A" with SubjectID "123" both hash "A123", but Equals still tells them
        // apart.
        return (obj.Facility + obj.SubjectID).GetHashCode();
      }
    }

    /// <summary>
    /// A positive number parsed from Age wins. TryParse leaves 0 on failure, so an empty,
    /// non-numeric or zero Age falls through to DateOfBirth. The result is -1 when neither gives an
    /// age.
    /// </summary>
    public int GetSubjectAge()
    {
      int subjectAge = -1;

      int.TryParse(this.Age, out subjectAge);

      if (subjectAge <= 0)
      {
        if (this.DateOfBirth > DateTime.MinValue)
        {
          // One year is subtracted if the birthday (month and day) has not yet come this year.
          // Born 10 Jun 1980, on 1 Mar 2024 this gives 2024-1980-1 = 43.
          subjectAge = DateTime.Today.Year - this.DateOfBirth.Year - (this.DateOfBirth.Month * 100 + this.DateOfBirth.Day <= DateTime.Today.Month * 100 + DateTime.Today.Day ? 0 : 1);
        }
        else
          subjectAge = -1;
      }

      return subjectAge;
    }

    public override int GetHashCode()
    {
      // A non-empty Key is used directly as the hash, and Convert.ToInt32 throws if it is not
      // numeric. Without a Key, the Facility and SubjectID hashes are added together, or the base
      // hash is used when either is empty.
      if (!String.IsNullOrEmpty(this.Key))
        return Convert.ToInt32(this.Key);
      else if (String.IsNullOrEmpty(this.Facility) || String.IsNullOrEmpty(this.SubjectID))
        return base.GetHashCode();
      else
        return this.Facility.GetHashCode() + this.SubjectID.GetHashCode();
    }
  }
}
