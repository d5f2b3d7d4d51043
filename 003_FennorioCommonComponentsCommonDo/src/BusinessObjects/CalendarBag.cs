using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
	/// <summary>
	/// Contains all filter information needed for a user
	/// </summary>
	[DataContract]
	public class CalendarBag : BagBase
	{
		/// <summary>
		/// Display name used for the user's own calendar.
		/// </summary>
		public const string MyCalendar = "My Calendar";

        /// <summary>
        /// The primary Key holding this table
        /// </summary>
        [DataMember]
        public string Key { get; set; }

        /// <summary>
        /// The name of the calendar
        /// </summary>
		[DataMember]
		public string CalendarName { get; set; }

		/// <summary>
		/// The filters stored in the collection
		/// </summary>
		[DataMember]
		public Dictionary<int, string> Filters { get; set; }

		/// <summary>
		/// Returns the calendar name
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Falls back to the type name when CalendarName is null or empty.
			if(!string.IsNullOrEmpty(CalendarName))
				return CalendarName;
			return base.ToString();
		}

        /// <summary>
        /// The list of appointments
        /// </summary>
        [DataMember]
        public List<AppointmentBag> Appointments { get; set; }

        /// <summary>
        /// The list of displayed columns
        /// </summary>
        [DataMember]
        public Dictionary<string, string> Columns { get; set; }

        /// <summary>
        /// The serialized layout of the calendar
        /// </summary>
        [DataMember]
        public byte[] Layout{get;set;}
	}
}
