/*
 * Data contract carrying one setting, the number of words per line.
 */
using System.Runtime.Serialization;

namespace Fennorio.CommonComponents.CommonDomain
{
    [DataContract]
    public class SRMetricsSettings
    {
        [DataMember]
        public int WordsPerLine { get; set; }
    }
}
