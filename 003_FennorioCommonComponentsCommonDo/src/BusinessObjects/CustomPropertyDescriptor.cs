using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    /// <summary>
    /// Base of the bags: holds the display names that the installation gives to data columns.
    /// </summary>
    [DataContract]
    public class CustomPropertyDescriptor
    {
        /// <summary>
        /// Column name to customized display name, handed in by the library's caller.
        /// </summary>
        public static Dictionary<string, string> CustomizedNames { get; set; } = new Dictionary<string, string>();
    }
}
