using System;
using System.Runtime.Serialization;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    /// <summary>
    /// A field that form and autotext designers can insert as a tag; lists of them sort by prompt.
    /// </summary>
    [DataContract]
    public class FieldDefinitionBag : BagBase, IComparable<FieldDefinitionBag>
    {
        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string FieldName { get; set; }

        [DataMember]
        public string FieldPrompt { get; set; }

        [DataMember]
        public string DemographicField { get; set; }

        [DataMember]
        public string DatabaseTableName { get; set; }

        [DataMember]
        public string DatabaseFieldName { get; set; }

        [DataMember]
        public bool IsNameField { get; set; }

        /// <summary>
        /// What the field stands for in a picker: a PropertyInfo, a DataRow or a DataTable.
        /// </summary>
        public object Tag { get; set; }

        public int CompareTo(FieldDefinitionBag other)
        {
            return string.Compare(FieldPrompt, other == null ? null : other.FieldPrompt, StringComparison.CurrentCulture);
        }
    }
}
