using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Fennorio.CommonComponents.CommonDomain.Interfaces;
using Fennorio.CommonComponents.CommonDomain.Helpers;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{	
	[DataContract]
	public class AppointmentBag : BagBase
	{
		#region Appointment State Enumerator
		/// <summary>
		/// These values are not continuous (for example there is no 2, and the next after 4 is 11).
		/// A value that comes from the data through Enum.ToObject may not match any named member.
		/// </summary>
		public enum AppointmentState
		{
			Invalid = 0, 
			Scheduled = 1,
			NoShow = 3,   
			Rescheduled = 4,
			Waiting = 11, 
			WaitingWalkIn = 12,
			WaitingNoShow = 13,
			Cancelled = 21,
			Dictated = 23,
            Signed = 24
		}
		#endregion

        /// <summary>
        /// Key which Indicates the AppointmentListKey
        /// </summary>
        [DataMember]
        public string Key {get; set;}

        /// <summary>
        /// The state of the Appointment
        /// </summary>
        [DataMember]
		public AppointmentState State { get; set; }

        
        /// <summary>
        /// The key to the facility the patient is at
        /// </summary>
        [DataMember]
        public string FacilityID { get; set; }

        /// <summary>
        /// The key of the user
        /// </summary>
        [DataMember]
        public string UserKey { get; set; }
        
        /// <summary>
        /// The ID of the user
        /// </summary>
        [DataMember]
		public string UserID { get; set; }

        /// <summary>
        /// The name of the user
        /// </summary>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// The Appointment ID
        /// </summary>
        [DataMember]
        public string AppointmentID { get; set; }

        /// <summary>
        /// Time of the scheduled appointment
        /// </summary>
        [DataMember]
        public DateTime AppointmentDateTime { get; set; }

		/// <summary>
		/// Visit Number
		/// </summary>
        [DataMember]
		public string VisitNumber { get; set; }

		/// <summary>
		/// The time of the visit
		/// </summary>
        [DataMember]
		public DateTime VisitDateTime { get; set; }

        /// <summary>
        /// The code identifying the clinic
        /// </summary>
        [DataMember]
        public String ClinicCode { get; set; }

        /// <summary>
        /// The description of the clinic
        /// </summary>
        [DataMember]
        public String ClinicDescription { get; set; }

        /// <summary>
        /// The code identifying the specialty
        /// </summary>
        [DataMember]
        public String SpecialtyCode { get; set; }

        /// <summary>
        /// The reason of the consultation
        /// </summary>
        [DataMember]
        public string ConsultationReason { get; set; }

        /// <summary>
        /// The appointment description
        /// </summary>
        [DataMember]
        public string AppointmentDescription { get; set; }

        /// <summary>
        /// List of diagnoses for the subject
        /// </summary>
        [DataMember]
        public List<string> Diagnosis { get; set; }

        /// <summary>
        /// The waiting time
        /// </summary>
        [DataMember]
        public string WaitingTime { get; set; }

		/// <summary>
		/// List of jobs associated with this appointment.
		/// </summary>
		[DataMember]
		public List<JobBag> Jobs { get; set; }

        /// <summary>
        /// Visit comment
        /// </summary>
        [DataMember]
        public string VisitComments { get; set; }

        /// <summary>
        /// The reason for the visit.
        /// </summary>
        [DataMember]
        public string VisitReason { get; set; }

        [DataMember]
        public string SpecialtyDescription { get; set; }

        /// <summary>
        /// The treatments undertaken in this visit
        /// </summary>
        [DataMember]
        public List<string> Treatment { get; set; }

        [DataMember]
        public string ReferringID { get; set; }

        [DataMember]
        public string ReferringName { get; set; }

		[DataMember]
		public string SubjectKey { get; set; }

		[DataMember]
		public string SubjectID { get; set; }

		[DataMember]
		public string SubjectName { get; set; }

		[DataMember]
		public DateTime SubjectDateOfBirth { get; set; }

		[DataMember]
		public string SubjectSex { get; set; }

		[DataMember]
		public string SubjectSIN { get; set; }

        [DataMember]
        public string SubjectSINExpiryDate { get; set; }

		[DataMember]
		public string SubjectPatientAddressStreet { get; set; }

		[DataMember]
		public string SubjectPatientAddressCity { get; set; }

		[DataMember]
		public string SubjectPatientAddressState { get; set; }

		[DataMember]
		public string SubjectPatientAddressZip { get; set; }

		[DataMember]
		public string SubjectHomePhoneNumber { get; set; }

		[DataMember]
		public string SubjectBusinessPhoneNumber { get; set; }

        [DataMember]
        public string SubjectAge { get; set; }

        /// <summary>
        /// Loaded lazily on first read and then cached; the load only happens when an IDataProvider
        /// is registered in ServiceLocator, otherwise null is returned.
        /// </summary>
        private SubjectBag subject = null;
        /// <summary>
        /// Accessor to a full SubjectBag associated with this appointment
        /// </summary>
        public SubjectBag Subject
        {
            get
            {

                if (subject == null &&
                    ServiceLocator.Contains<IDataProvider>())
                {
                    // Uses the SubjectKey in place at the time of this first read; changing
                    // SubjectKey later does not reload the subject.
                    subject = ServiceLocator.Get<IDataProvider>().GetFullSubjectBag(SubjectKey, null, false, null);
                }
                return subject;
            }
        }
	}
}
