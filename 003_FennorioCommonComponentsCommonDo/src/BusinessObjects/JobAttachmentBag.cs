using System.Runtime.Serialization;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    /// <summary>
    /// A file attached to a job.
    /// </summary>
    [DataContract]
    public class JobAttachmentBag : BagBase
    {
        [DataMember]
        public string Filename { get; set; }

        [DataMember]
        public long Filesize { get; set; }
    }
}
