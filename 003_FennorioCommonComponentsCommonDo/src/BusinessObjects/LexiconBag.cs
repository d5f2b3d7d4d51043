using System.Runtime.Serialization;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    /// <summary>
    /// A speech-recognition lexicon of a user.
    /// </summary>
    [DataContract]
    public class LexiconBag : BagBase
    {
        [DataMember]
        public string Path { get; set; }

        [DataMember]
        public bool IsDefault { get; set; }
    }
}
