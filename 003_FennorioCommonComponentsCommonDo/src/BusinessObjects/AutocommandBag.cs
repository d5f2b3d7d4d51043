/*
 * Data-contract bag with no data members of its own, plus a nested CommandCategory enum that
 * declares no names.
 */
using System.Runtime.Serialization;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    /// <summary>
    /// A voice autocommand.
    /// </summary>
    [DataContract]
    public class AutocommandBag : BagBase
    {
        public enum CommandCategory
        {
        }
    }
}
