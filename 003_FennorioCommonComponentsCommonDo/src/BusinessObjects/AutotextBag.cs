using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Fennorio.CommonComponents.CommonDomain.Helpers;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects     
{
    /// <summary>
    /// Contains the Autotext information
    /// </summary>
    [DataContract]
    [CLSCompliant(true)]

    public class AutotextBag : BagBase
    {
        /// <summary>
        /// Stays Guid.Empty until a key is assigned, so a bag built from a row without a mapped
        /// GuidKey column carries the empty Guid.
        /// </summary>
        private Guid guidKey = Guid.Empty;

        /// <summary>
        /// The binary key used for the update calls
        /// </summary>
        [DataMember]
        public Guid GuidKey 
        {
            get { return guidKey; } 
            set { guidKey = value; }
        }

        /// <summary>
        /// The primary key of the Autotext
        /// </summary>
        [DataMember]
        public string Key { get; set; }

        /// <summary>
        /// The written term
        /// </summary>
        [DataMember]
        public string WrittenTerm { get; set; }

        /// <summary>
        /// The spoken term
        /// </summary>
        [DataMember]
        public string SpokenTerm { get; set; }

        /// <summary>
        /// The autotext text contents (in rtf)
        /// </summary>
        [DataMember]
        public string Text { get; set; }

        /// <summary>
        /// The autotext text contents stripped of any field background 
        /// </summary>
        public string ProtectedBackgroundFreeRTF
        {
            // Worked out on every read from Text, so it always reflects the current Text value.
            get 
            {
                return FieldHelper.RemoveFieldProtectedBackgroundColor(Text);
            }
            
        }

        [DataMember]
        public AutotextStatus State { get; set; }

        public override string ToString()
        {
            // Returns null when SpokenTerm was never set.
            return SpokenTerm;
        }
    }
}
