/*
 * Supplies the section bag's data members, a conversion between its dashboard table list and the
 * SectionMetadata string, and a copy routine. SerializeSectionDashboardTables writes
 * SectionDashboardTables as XML into SectionMetadata. DeserializeSectionDashboardTables reads that
 * string back into the list, so the two make a round trip through the one string property. Copy
 * first hands off to the base class copy. It then rebuilds BookmarkMapping entry by entry, so the
 * copy gets its own dictionaries instead of sharing the original's.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;


namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    public partial class SectionBag
    {
        #region --- Data Contract ---
        [DataMember]
        public string Key { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string SectionName { get; set; }
        [DataMember]
        public int SectionOrder { get; set; }
        [DataMember]
        public SectionType Type { get; set; }
        [DataMember]
        public bool Mandatory { get; set; }
        [DataMember]
        public float PageSize { get; set; }
        [DataMember]
        public int TextArea { get; set; }
        [DataMember]
        public byte[] DefaultData { get; set; }
        [DataMember]
        public byte[] SectionData { get; set; }
        [DataMember]
        public byte[] SectionDataHTML { get; set; }
        [DataMember]
        public SectionImageBag BackgroundImage { get; set; }
        [DataMember]
        public byte[] Ink { get; set; }
        [DataMember]
        public byte[] VoiceRecognitionAudio { get; set; }
        [DataMember]
        public byte[] VoiceRecognitionAudioBackup { get; set; }
        [DataMember]
        public byte[] VoiceRecognitionResult { get; set; }
        [DataMember]
        public string FormLayout { get; set; }
        [DataMember]
        public byte[] ExportedWav { get; set; }        
        [DataMember]
        public List<QuestionBag> Questions { get; set; }
        [DataMember]
        public bool ProtectData { get; set; }
        [DataMember]
        public bool ReadOnly { get; set; }
        [DataMember]
        public bool Protected { get; set; }
        [DataMember]
        public string BookmarkName { get; set; }
        [DataMember]
        public string StreamIdentifier { get; set; }
        [DataMember]
        public DateTime DateTimeUpdated { get; set; }
        [DataMember]
        public string InheritedJobKey { get; set; }
        [DataMember]
        public bool ModifiedSectionData { get; set; }
        [DataMember]
        public BookmarkMappingBag BookmarkMapping { get; set; }
        [DataMember]
        public List<ScaleBag> Scales { get; set; }
        [DataMember]
        public byte[] SectionTableData { get; set; }
        [DataMember]
        public SectionTableBag SectionTable { get; set; }
        [DataMember]
        public List<QuickformBag> Quickforms { get; set; }
        [DataMember]
        public List<byte[]> JobSectionImages { get; set; }
        [DataMember]
        public string SectionMetadata { get; set; }
        [DataMember]
        public List<DashboardTableBag> SectionDashboardTables { get; set; }
        #endregion

        /// <summary>
        /// Only BookmarkMapping is created here. The list properties, such as Questions, Scales,
        /// Quickforms and SectionDashboardTables, stay null until a caller assigns them.
        /// </summary>
        public SectionBag()
        {
            BookmarkMapping = new BookmarkMappingBag();
        }

        /// <summary>
        /// Overwrites SectionMetadata with the XML form of the current SectionDashboardTables.
        /// Nothing in this class updates the string when the list changes, so call this after
        /// editing the list and before the metadata string is used.
        /// </summary>
        public void SerializeSectionDashboardTables()
        {            
            XmlSerializer serializer = new XmlSerializer(typeof(List<DashboardTableBag>));
            using (StringWriter writer = new StringWriter(new StringBuilder()))
            {
                serializer.Serialize(writer, this.SectionDashboardTables);
                SectionMetadata = writer.ToString();
                writer.Close();
            }
        }

        /// <summary>
        /// Rebuilds SectionDashboardTables from SectionMetadata. A null or empty string leaves the
        /// current list as it is. Malformed XML, or any other failure, is written to the trace
        /// listeners and replaces the list with an empty one, so callers get an empty list rather
        /// than an exception.
        /// </summary>
        public void DeserializeSectionDashboardTables()
        {
            try
            {
                if (!string.IsNullOrEmpty(SectionMetadata))
                {
                    XmlSerializer str = new XmlSerializer(typeof(List<DashboardTableBag>));
                    using (var reader = new StringReader(SectionMetadata))
                    {
                        this.SectionDashboardTables = (List<DashboardTableBag>)str.Deserialize(reader);
                        reader.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
                this.SectionDashboardTables = new List<DashboardTableBag>();
            }
        }

        /// <summary>
        /// Returns at once for null. The bookmark mapping is rebuilt, not shared: image byte arrays
        /// are cloned, so editing a copied image leaves the original untouched, while text and rich
        /// text strings and table entries are added as they are.
        /// </summary>
        public override void Copy(object original)
        {
			if (original == null)
			{
				return;
			}


            SectionBag originalSection = original as SectionBag;
            base.Copy(original);

            this.BookmarkMapping = new BookmarkMappingBag();

            // The target dictionaries are new and empty and the source keys are unique, so Add
            // cannot meet a duplicate key in these loops.
            foreach (string key in originalSection.BookmarkMapping.ImageMapping.Keys)
            {
                // A null image stays null; otherwise Clone yields a separate array holding the
                // same bytes.
                byte[] data = originalSection.BookmarkMapping.ImageMapping[key] == null ? null : originalSection.BookmarkMapping.ImageMapping[key].Clone() as byte[];
                this.BookmarkMapping.ImageMapping.Add(key, data);
            }

            foreach (string key in originalSection.BookmarkMapping.RichTextMapping.Keys)
            {
                this.BookmarkMapping.RichTextMapping.Add(key, originalSection.BookmarkMapping.RichTextMapping[key]);
            }

            foreach (string key in originalSection.BookmarkMapping.TextMapping.Keys)
            {
                this.BookmarkMapping.TextMapping.Add(key, originalSection.BookmarkMapping.TextMapping[key]);
            }

            // TableBookmarkMappingBag is a struct, so each entry's flags are copied, but its
            // Content array is the same instance in both bags.
            foreach (string key in originalSection.BookmarkMapping.TableMapping.Keys)
            {
                this.BookmarkMapping.TableMapping.Add(key, originalSection.BookmarkMapping.TableMapping[key]);
            }
        }
    }
}
