/*
 * Data contract for a learning log entry with a customer, an author and a UTC creation time, sent
 * through SendLearningLog; each new instance gets a fresh Guid Id.
 */
using System;
using System.Runtime.Serialization;

namespace Fennorio.CommonComponents.CommonDomain
{
    [DataContract]
    public class RecognitionLearningLog
    {
        [DataMember]
        public virtual Guid Id { get; set; }
        [DataMember]
        public virtual string CustomerIdentifier { get; set; }
        [DataMember]
        public virtual string AuthorKey { get; set; }
        [DataMember]
        public virtual DateTime DateTimeCreatedUtc { get; set; }

        public RecognitionLearningLog()
        {
            this.Id = Guid.NewGuid();
        }
    }
}
