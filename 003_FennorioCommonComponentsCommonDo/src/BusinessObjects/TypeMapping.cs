using System.Collections.Generic;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    /// <summary>
    /// The data columns mapped to the properties of one bag type (by its short name).
    /// </summary>
    public class TypeMapping
    {
        public string Type { get; set; }

        /// <summary>
        /// Column name to property name.
        /// </summary>
        public Dictionary<string, string> Columns { get; } = new Dictionary<string, string>();
    }
}
