using System;
using System.Runtime.Serialization;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    /// <summary>
    /// A day counter of a subject (days since a start date), shown by class C field tags.
    /// </summary>
    [DataContract]
    public class AuthorSubjectCounterBag : BagBase
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// The whole days from StartDate to today; false when there is no start date.
        /// </summary>
        public bool TryGetDays(out int days)
        {
            days = StartDate.HasValue ? (DateTime.Today - StartDate.Value.Date).Days : 0;
            return StartDate.HasValue;
        }
    }
}
