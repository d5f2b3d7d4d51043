/*
 * Data-contract bags that describe a section table: its definition, its columns, the pick lists
 * behind those columns with their items, and chart settings over a date range. The table's default
 * rows arrive as XML bytes in DefaultData, and UnserializedDefaultData parses them on first read
 * into a DataTable that is then cached on the bag. The nested bags form the shape table to columns
 * to list to items, each level a plain property.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Data;
using Fennorio.CommonComponents.CommonDomain.Helpers;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    [DataContract]
    [CLSCompliant(true)]
    public class SectionTableBag : BagBase
    {
        #region Public Properties

        [DataMember]
        public string Key { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public byte[] DefaultData { get; set; }

        /// <summary>
        /// Cache for the parsed default data; once set, later reads return it without parsing
        /// DefaultData again, even if DefaultData has been replaced.
        /// </summary>
        private DataTable unserializedDefaultData;
        public DataTable UnserializedDefaultData
        {
            get
            {
                // A null or zero-length DefaultData gives null, and because the cache then stays
                // null, every later read repeats this check.
                if (unserializedDefaultData == null && DefaultData != null && DefaultData.Length > 0)
                {
                    // The DataSet takes Description as its name.
                    DataSet deserializedDataSet = new DataSet(Description);
                    using (MemoryStream stream = new MemoryStream())
                    {
                        stream.Write(DefaultData, 0, DefaultData.Length);
                        // Writing leaves the stream position at the end, so it is rewound first;
                        // without this ReadXml would start at the end and read nothing.
                        stream.Seek(0, SeekOrigin.Begin);
                        deserializedDataSet.ReadXml(stream);
                        stream.Close();
                    }

                    // Only the first table of the parsed set is kept. If the XML yields no tables
                    // the cache stays null, so the next read parses again.
                    if (deserializedDataSet != null && deserializedDataSet.Tables.Count > 0)
                    {
                        unserializedDefaultData = deserializedDataSet.Tables[0];
                    }
                }

                return unserializedDefaultData;
            }
        }

        [DataMember]
        public byte[] DisplayLayout { get; set; }
        [DataMember]
        public bool AllowAddNew { get; set; }
        [DataMember]
        public int ColorCode { get; set; }
        [DataMember]
        public bool VisitSpecific { get; set; }
        [DataMember]
        public bool ShowColumnHeaders { get; set; }
        /// <summary>
        /// Without DataMember, this list is left out when the bag is serialized as a data contract,
        /// so a receiver gets it as null.
        /// </summary>
        public List<SectionTableColumnBag> Columns { get; set; }
        [DataMember]
        public bool GroupByPrimaryColumn { get; set; }
        [DataMember]
        public DateTime ModifiedTimeStamp { get; set; }
        [DataMember]
        public bool DisplayRowsVertically { get; set; }
        [DataMember]
        public string ExternalSystemName { get; set; }
        [DataMember]
        public bool ShowDeletedItems { get; set; }
        /// <summary>
        /// Also lacks DataMember, so it is not carried by data-contract serialization.
        /// </summary>
        public bool IsAvailableForResearch { get; set; }

        #endregion
    }

    [DataContract]
    [CLSCompliant(true)]
    public class SectionTableColumnBag : BagBase
    {
        #region Public Properties

        /// <summary>
        /// Identifies the column within its section table.
        /// </summary>
        [DataMember]
        public string Key { get; set; }
        [DataMember]
        public string ColumnName { get; set; }
        [DataMember]
        [CLSCompliant(true)]
        public SectionColumnType ColumnType { get; set; }
        [DataMember]
        public bool PrimaryColumn { get; set; }
        [DataMember]
        public string Format { get; set; }
        [DataMember]
        public bool Visible { get; set; }
        /// <summary>
        /// The source column is the index of the column in the default data that will be used to populate the column
        /// </summary>
        [DataMember]
        public int? SourceColumn { get; set; }
        /// <summary>
        /// Optional list of selectable items for this column; its items are
        /// SectionTableColumnListItemBag entries.
        /// </summary>
        [DataMember]
        public SectionTableColumnListBag List { get; set; }
        [DataMember]
        public bool VisibleInReports { get; set; }

        #endregion
        /// <summary>
        /// Indicates if the column should be available for selection in transcription
        /// Columns that are invisible in entry should be left out in all situations where data entry occurs
        /// </summary>
        [DataMember]
        public bool VisibleInEntry { get; set; }

        /// <summary>
        /// The field this column should export to in the external system
        /// </summary>
        [DataMember]
        public string ExportToField { get; set; }
    }

    [DataContract]
    [CLSCompliant(true)]
    public class SectionTableColumnListBag : BagBase
    {
        #region Public Properties

        [DataMember]
        public string Key { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public List<SectionTableColumnListItemBag> Items { get; set; }
        /// <summary>
        /// The string value of the external system  the list is from, if comes from an external system
        /// </summary>
        [DataMember]
        public string ExternalSystemList { get; set; }

        #endregion

    }

    [DataContract]
    [CLSCompliant(true)]
    public class SectionTableColumnListItemBag : BagBase
    {
        #region Public Properties

        [DataMember]
        public string Key { get; set; }
        /// <summary>
        /// Each item has a name and an optional image, and ShowName and ShowImage are separate
        /// flags, so either one, both or neither can be set.
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public byte[] ItemImage { get; set; }
        [DataMember]
        public bool ShowName { get; set; }
        [DataMember]
        public bool ShowImage { get; set; }

        #endregion
    }

    [DataContract]
    [CLSCompliant(true)]
    public class SectionTableChartBag : BagBase
    {
        #region Public Properties

        [DataMember]
        public string Key { get; set; }
        /// <summary>
        /// Together with EndDate, this bounds the period the chart covers.
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public int LapseValue { get; set; }
        [DataMember]
        public int LapseType { get; set; }
        /// <summary>
        /// MinRange and MaxRange are plain integers here; nothing in this code checks that MinRange
        /// is less than MaxRange.
        /// </summary>
        [DataMember]
        public int MinRange { get; set; }
        [DataMember]
        public int MaxRange { get; set; }
        /// <summary>
        /// Names of the columns the chart shows.
        /// </summary>
        [DataMember]
        public List<string> DisplayColumns { get; set; }

        #endregion
    }
}
