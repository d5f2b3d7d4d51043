using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    /// <summary>
    /// One recipient of a job's report, with one address for each address type.
    /// </summary>
    [DataContract]
    public class JobDistributionBag : BagBase
    {
        public enum AddressType
        {
            Office,
            Home
        }

        public enum DistributionStatus
        {
            Unchanged,
            Added,
            Deleted
        }

        [DataMember]
        public string Key { get; set; }

        /// <summary>
        /// Identifies the distribution until the data store has given it a Key.
        /// </summary>
        [DataMember]
        public Guid Guid { get; set; } = Guid.NewGuid();

        [DataMember]
        public string AuthorKey { get; set; }

        /// <summary>
        /// The recipient's name as written on the distribution ("Last, First").
        /// </summary>
        [DataMember]
        public string Recipient { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public DistributionStatus ItemState { get; set; }

        [DataMember]
        public List<RecipientAddress> Addresses { get; set; }

        [DataMember]
        public AddressType CurrentAddressType { get; set; }

        /// <summary>
        /// The formatted address the report is sent to.
        /// </summary>
        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public bool PrintCopy { get; set; }

        [DataMember]
        public bool FaxCopy { get; set; }

        [DataMember]
        public string Fax { get; set; }

        [DataMember]
        public bool EmailCopy { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public bool MailCopy { get; set; }
    }
}
