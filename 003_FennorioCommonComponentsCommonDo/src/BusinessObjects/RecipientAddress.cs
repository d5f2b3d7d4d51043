/*
 * Data-contract address record whose GetCopy gives a detached copy, which matters because
 * Recipient's constructor shares these objects with the JobDistributionBag it reads from.
 */
using System.Runtime.Serialization;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    /// <summary>
    /// One address of a recipient, as its parts and as formatted by AddressFormatter.
    /// </summary>
    [DataContract]
    public class RecipientAddress
    {
        [DataMember]
        public JobDistributionBag.AddressType AddressType { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string State { get; set; }

        [DataMember]
        public string Country { get; set; }

        [DataMember]
        public string Zip { get; set; }

        [DataMember]
        public string FormattedAddress { get; set; }

        public RecipientAddress GetCopy()
        {
            // MemberwiseClone copies every field; all of them are strings or an enum, so setting a
            // property on the copy never touches the original.
            return (RecipientAddress)MemberwiseClone();
        }
    }
}
