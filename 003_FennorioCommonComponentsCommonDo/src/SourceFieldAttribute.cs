using System;
using System.Linq;

namespace Fennorio.CommonComponents.CommonDomain
{
    /// <summary>
    /// Attribute that indicates that a property is retrieved from a field definition
    /// when creating report records.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SourceFieldAttribute : Attribute
    {
        /// <summary>
        /// -1 marks a property without a field definition ID, and the parameterless constructor
        /// sets it.
        /// </summary>
        private const int None = -1;
        public int PkFieldDefID { get; private set; }

        public SourceFieldAttribute()
        {
            PkFieldDefID = None;
        }

        public SourceFieldAttribute(int pkFieldDefID)
        {
            PkFieldDefID = pkFieldDefID;
        }
    }
}
