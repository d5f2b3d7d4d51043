/*
 * Data-contract author record for distribution lists. Besides the parameterless constructor, it
 * can be built from a JobDistributionBag, which copies the name, addresses and copy flags but
 * leaves Id, Title and Specialty unset.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    /// <summary>
    /// An author that a job's report can be distributed to.
    /// </summary>
    [DataContract]
    public class Recipient
    {
        public Recipient()
        {
        }

        /// <summary>
        /// The recipient a new author saved from a distribution becomes.
        /// </summary>
        public Recipient(JobDistributionBag author)
        {
            // AuthorKey becomes pkAuthor, and the bag's Recipient text fills both Name and
            // DisplayName; the bag's Key, Guid and Address are not carried over.
            pkAuthor = author.AuthorKey;
            Name = author.Recipient;
            DisplayName = author.Recipient;
            FirstName = author.FirstName;
            LastName = author.LastName;
            // A new list, so adding or removing addresses here leaves the bag's list alone, but
            // the RecipientAddress objects themselves are shared; a null list becomes an empty
            // one.
            Addresses = new List<RecipientAddress>(author.Addresses ?? new List<RecipientAddress>());
            PrintCopy = author.PrintCopy;
            FaxCopy = author.FaxCopy;
            Fax = author.Fax;
            EmailCopy = author.EmailCopy;
            Email = author.Email;
            MailCopy = author.MailCopy;
        }

        [DataMember]
        public string pkAuthor { get; set; }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string Specialty { get; set; }

        [DataMember]
        public List<RecipientAddress> Addresses { get; set; } = new List<RecipientAddress>();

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
