/*
 * Two serializable value types describe table content for a bookmark: a table mapping holds layout
 * flags, an output format and an array of rows, and each row holds cell strings, ink image bytes
 * and a deleted flag.
 */
using System;
using System.Xml.Serialization;
using Fennorio.CommonComponents.CommonDomain.Quickforms;


namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    public partial class SectionBag
    {     
        [Serializable]
        public struct TableBookmarkMappingBag
        {
            public bool IsHorizontal;
            public TableRowBookmarkMappingBag[] Content;
            public bool IsProgressNote;
            public OutputFormats OutputFormat;
        }

        [Serializable]
        public struct TableRowBookmarkMappingBag
        {
            public bool Deleted;
            public string[] Content;
            public byte[] InkImages;
        }
    }
}
