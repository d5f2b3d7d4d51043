/*
 * Holds one image for a section, carrying raw bytes or a SubjectImageID, with a key, a description
 * and an optional date. Its XML attributes write the scalar members as attributes and the nullable
 * date as an element. ToString shows the description when one is set.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    /// <summary>
    /// Represents a bag of properties describing an image from the Subject Images/User Images of a section in a job
    /// </summary>
    [Serializable]
    [DataContract]
    [XmlRoot]
    [CLSCompliant(true)]
    public class SectionImageBag : BagBase
    {
        public enum SubjectImage
        {
            None = 0,
            MaleAdult = 1,
            FemaleAdult = 2,
            MaleChild = 3,
            FemaleChild = 4,
            MaleBaby = 5,
            FemaleBaby = 6,
        }

        [DataMember, XmlAttribute]
        public string Key
        {
            get;
            set;
        }

        [DataMember, XmlAttribute]
        public string Description
        {
            get;
            set;
        }

        [DataMember, XmlAttribute]
        public byte[] Image
        {
            get;
            set;
        }

        [DataMember, XmlAttribute]
        public SubjectImage SubjectImageID
        {
            get;
            set;
        }

        [DataMember, XmlElement]
        public DateTime? DateAdded
        {
            get;
            set;
        }

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(this.Description))
            {
                return this.Description;
            }
            
            return base.ToString();
        }

        /// <summary>
        /// Parses Key as a 32-bit integer, so "42" hashes to 42. A null Key gives 0, and a
        /// non-numeric or out-of-range Key throws, so adding such an image to a hash set or as a
        /// dictionary key fails.
        /// </summary>
        public override int GetHashCode()
        {
            return Convert.ToInt32(this.Key);
        }
    }
}
