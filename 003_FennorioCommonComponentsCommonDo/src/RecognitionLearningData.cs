/*
 * Data contract for one speech recognition learning sample, sent in lists through
 * SendLearningData. It holds the original and modified text, customer, author and report type
 * keys, the sound and original sound bytes, a UTC creation time and a lexicon. Each new instance
 * gets a fresh Guid Id.
 */
using System;
using System.Runtime.Serialization;

namespace Fennorio.CommonComponents.CommonDomain
{
    [DataContract]
    public class RecognitionLearningData
    {
        [DataMember]
        public virtual Guid Id { get; set; }
        [DataMember]
        public virtual string OriginalText { get; set; }
        [DataMember]
        public virtual string ModifiedText { get; set; }
        [DataMember]
        public virtual string CustomerIdentifier { get; set; }
        [DataMember]
        public virtual string AuthorKey { get; set; }
        [DataMember]
        public virtual string ReportTypeKey { get; set; }
        [DataMember]
        public virtual byte[] Sound { get; set; }
        [DataMember]
        public virtual byte[] OriginalSound { get; set; }
        [DataMember]
        public virtual DateTime DateTimeCreatedUtc { get; set; }
        [DataMember]
        public virtual string Lexicon { get; set; }

        public RecognitionLearningData()
        {
            this.Id = Guid.NewGuid();
        }
    }
}
