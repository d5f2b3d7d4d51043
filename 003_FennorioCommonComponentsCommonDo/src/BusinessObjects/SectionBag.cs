/*
 * Defines the section bag and the nested data shapes it carries, all marked for data contract
 * serialization: bookmark-to-content mappings, questions with answers, scales, quickforms and
 * dashboard table settings. It also holds the enums that classify a section and select how
 * dashboard tables and columns are rendered. Apart from IsEmpty, the members here carry no
 * behaviour. The copy and XML conversion that work on these shapes live in the other partial parts
 * of the class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.Serialization;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    /// <summary>
    /// Represents a bag of properties describing a section in a job
    /// </summary>
    [DataContract]
    [CLSCompliant(true)]
    public partial class SectionBag : BagBase
    {
        #region --- Fields ---
        /// <summary>
        /// Both names are compile-time constants, so any other assembly that uses them embeds the
        /// string when it is built.
        /// </summary>
        public const string VoiceRecognitionAudioBackupName = "AudioBackup.wav";
        public const string VoiceRecognitionAudioName = "Audio.wav";
        #endregion

        #region --- BookmarkMappingBag ---
        /// <summary>
        /// Maps bookmark keys to the content that fills them, with one dictionary per kind: plain
        /// text, rich text, table rows and image bytes. The Serializable attribute lets it pass
        /// through runtime serialization as well as the data contract.
        /// </summary>
        [DataContract]
        [System.Serializable]
        public class BookmarkMappingBag
        {
            /// <summary>
            /// All four dictionaries are created here, so IsEmpty and the copy loops can read them
            /// without null checks, as long as no setter later assigns null.
            /// </summary>
            public BookmarkMappingBag()
            {
                TextMapping = new Dictionary<string, string>();
                RichTextMapping = new Dictionary<string, string>();
                TableMapping = new Dictionary<string, TableBookmarkMappingBag>();
                ImageMapping = new Dictionary<string, byte[]>();
            }

            /// <summary>
            /// (Bookmark.Key, Value)
            /// </summary>
            [DataMember]
            public Dictionary<string, string> TextMapping
            {
                get;
                set;
            }

            /// <summary>
            /// (Bookmark.Key, Value)
            /// </summary>
            [DataMember]
            public Dictionary<string, string> RichTextMapping
            {
                get;
                set;
            }

            /// <summary>
            /// (Bookmark.Key, <List>Values)
            /// </summary>
            [DataMember]
            public Dictionary<string, TableBookmarkMappingBag> TableMapping
            {
                get;
                set;
            }

            /// <summary>
            /// (Bookmark.Key, Image)
            /// </summary>
            [DataMember]
            public Dictionary<string, byte[]> ImageMapping
            {
                get;
                set;
            }

            /// <summary>
            /// True only when none of the four dictionaries holds an entry; a single text mapping
            /// and nothing else already makes it false.
            /// </summary>
            public bool IsEmpty
            {
                get
                {
                    return (TextMapping.Count == 0 &&
                            TableMapping.Count == 0 &&
                            ImageMapping.Count == 0 &&
                            RichTextMapping.Count == 0);
                }
            }
        }
        #endregion

        #region --- QuestionBag ---
        /// <summary>
        /// A question with its possible answers and the chosen one; DebuggerDisplay shows Name and
        /// Order in debugger windows. Answers is null until assigned, as the constructor leaves it
        /// unset.
        /// </summary>
        [DataContract]
        [System.Diagnostics.DebuggerDisplay("Name = {Name}, Order = {Order}")]
        public class QuestionBag
        {
            /// <summary>
            /// Default constructor
            /// </summary>
            public QuestionBag()
            {
            }

            [DataMember]
            public string Key
            {
                get;
                set;
            }

            [DataMember]
            public string Name
            {
                get;
                set;
            }

            [DataMember]
            public string Text
            {
                get;
                set;
            }

            [DataMember]
            public int Order
            {
                get;
                set;
            }

            [DataMember]
            public List<AnswerBag> Answers
            {
                get; set;
            }

            /// <summary>
            /// Held as its own reference; nothing in this class ties it to an item of Answers.
            /// </summary>
            [DataMember]
            public AnswerBag SelectedAnswer
            {
                get;
                set;
            }

            #region --- AnswerBag ---
            /// <summary>
            /// One possible answer to a question, with a caption, a description and an integer
            /// Value.
            /// </summary>
            [DataContract]
            public class AnswerBag
            {
                /// <summary>
                /// Default constructor
                /// </summary>
                public AnswerBag()
                {
                }

                [DataMember]
                public string Key
                {
                    get;
                    set;
                }

                [DataMember]
                public string Caption
                {
                    get;
                    set;
                }

                [DataMember]
                public string Description
                {
                    get;
                    set;
                }

                [DataMember]
                public int Value
                {
                    get;
                    set;
                }
            }
            #endregion
        }        
        #endregion

        #region --- ScaleBag ---
        /// <summary>
        /// A named range between From and To with a display colour; both ends are stored as given,
        /// with no ordering check.
        /// </summary>
        [DataContract]
        public class ScaleBag
        {
            /// <summary>
            /// Default constructor
            /// </summary>
            public ScaleBag()
            {
            }

            [DataMember]
            public string Key
            {
                get; set;
            }

            [DataMember]
            public int From
            {
                get; set;
            }

            [DataMember]
            public int To
            {
                get; set;
            }

            [DataMember]
            public string Caption
            {
                get; set;
            }

            /// <summary>
            /// System.Drawing.Color is a struct, so a ColorCode that was never set equals
            /// Color.Empty.
            /// </summary>
            [DataMember]
            public Color ColorCode
            {
                get; set;
            }
        }
        #endregion

        #region --- QuickformBag ---
        /// <summary>
        /// Describes a quickform with a layout, conditions on sex and age, and options for how it
        /// is inserted; unlike the other nested bags, it derives from BagBase.
        /// </summary>
        [DataContract]
        public class QuickformBag : BagBase
        {
            /// <summary>
            /// Any is the first member and has value 0, so a new quickform has InsertOnSex set to
            /// Any.
            /// </summary>
            public enum Sex
            {
                Any,
                Male,
                Female
            }

            /// <summary>
            /// Default constructor
            /// </summary>
            public QuickformBag()
            {
            }

            [DataMember]
            public string Key
            {
                get;
                set;
            }

            [DataMember]
            public string Name
            {
                get;
                set;
            }

            [DataMember]
            public string Layout
            {
                get;
                set;
            }

            [DataMember]
            public bool InsertByDefault
            {
                get;
                set;
            }


            [DataMember]
            public Sex InsertOnSex
            {
                get;
                set;
            }

            /// <summary>
            /// MinimumAge and MaximumAge are plain ints that start at 0; this class does not
            /// require the minimum to be below the maximum.
            /// </summary>
            [DataMember]
            public int MinimumAge
            {
                get;
                set;
            }

            [DataMember]
            public int MaximumAge
            {
                get;
                set;
            }

            [DataMember]
            public bool InsertBelow
            {
                get;
                set;
            }

            [DataMember]
            public bool ExpandOnInsert
            {
                get;
                set;
            }

            [DataMember]
            public bool InheritDataFromSummaryTable
            {
                get;
                set;
            }

            [DataMember]
            public string SummaryTableName
            {
                get;
                set;
            }

            [DataMember]
            public int ReferencedSummaryJobKey
            {
                get;
                set;
            }
        }
        #endregion

        #region --- DashboardTableBag ---
        /// <summary>
        /// Settings for one dashboard table: which section table it refers to, its rendering style,
        /// a period, a deactivation flag and two DataTable values. A list of these is what
        /// SerializeSectionDashboardTables turns into the XML in SectionMetadata.
        /// </summary>
        [DataContract]
        public class DashboardTableBag
        {
            /// <summary>
            /// Default constructor
            /// </summary>
            public DashboardTableBag()
            {
            }

            public const int QuickformDataKey = -1;

            [DataMember]
            public int ID
            {
                get;
                set;
            }

            [DataMember]
            public string SectionTableKey
            {
                get;
                set;
            }

            [DataMember]
            public string SectionTableName
            {
                get;
                set;
            }

            /// <summary>
            /// XmlSerializer writes enum members by name, so renaming a TableRenderingStyles member
            /// breaks existing SectionMetadata. DeserializeSectionDashboardTables then falls back
            /// to an empty list for that old metadata.
            /// </summary>
            [DataMember]
            public TableRenderingStyles Style
            {
                get; set;
            }

            [DataMember]
            public int Period
            {
                get; set;
            }

            [DataMember]
            public DataTable ModifiedDashboardData
            {
                get;
                set;
            }


            [DataMember]
            public bool Deactivate
            {
                get;
                set;
            }

            [DataMember]
            public DataTable DeactivateDashboardData
            {
                get;
                set;
            }
        }
        #endregion 

        #region --- Enums ---
        /// <summary>
        /// Invalid is 0, the enum's default, so a new SectionBag has Type Invalid until a value is
        /// assigned.
        /// </summary>
        public enum SectionType
        {
            /// <summary>
            /// no type has been yet assigned to this section
            /// </summary>
            Invalid = 0,

            /// <summary>
            /// section containing madiatation/manual typed text
            /// </summary>
            Text = 1,

            /// <summary>
            /// pre-defined image
            /// </summary>
            SubjectImage = 2,

            /// <summary>
            /// user defined image
            /// </summary>
            CustomImage = 3,

            /// <summary>
            /// images scanned with the mobile dictation scanner
            /// </summary>
            MobileDictation = 4,

            /// <summary>
            /// form similar to paper form
            /// </summary>
            Form = 5,

            /// <summary>
            /// predefined form with specific question and answers
            /// </summary>
            Scorecard = 6,

            Table = 7
        }
     
        /// <summary>
        /// The values form a grid. There are blocks of eight for ActiveItems (0–7), AllItems (8–15)
        /// and MostRecent (16–23), with even values for AllUsers and odd values for CurrentUser.
        /// Within a block, Table, List, ListDetails and Text sit at offsets 0, 2, 4 and 6. Custom
        /// keeps only the even slots from 24. Each TableNoBorders member is its Table counterpart
        /// plus 32: AllItems_CurrentUser_Table 9 gives AllItems_CurrentUser_TableNoBorders 41.
        /// </summary>
        public enum TableRenderingStyles
        {
            ActiveItems_AllUsers_Table = 0,
            ActiveItems_CurrentUser_Table = 1,
            ActiveItems_AllUsers_List = 2,
            ActiveItems_CurrentUser_List = 3,
            ActiveItems_AllUsers_ListDetails = 4,
            ActiveItems_CurrentUser_ListDetails = 5,
            ActiveItems_AllUsers_Text = 6,
            ActiveItems_CurrentUser_Text = 7,

            AllItems_AllUsers_Table = 8,
            AllItems_CurrentUser_Table = 9,
            AllItems_AllUsers_List = 10,
            AllItems_CurrentUser_List = 11,
            AllItems_AllUsers_ListDetails = 12,
            AllItems_CurrentUser_ListDetails = 13,
            AllItems_AllUsers_Text = 14,
            AllItems_CurrentUser_Text = 15,

            MostRecent_AllUsers_Table = 16,
            MostRecent_CurrentUser_Table = 17,
            MostRecent_AllUsers_List = 18,
            MostRecent_CurrentUser_List = 19,
            MostRecent_AllUsers_ListDetails = 20,
            MostRecent_CurrentUser_ListDetails = 21,
            MostRecent_AllUsers_Text = 22,
            MostRecent_CurrentUser_Text = 23,

            Custom_Table = 24,
            Custom_List = 26,
            Custom_ListDetails = 28,
            Custom_Text = 30,

            ActiveItems_AllUsers_TableNoBorders = 32,
            ActiveItems_CurrentUser_TableNoBorders = 33,

            AllItems_AllUsers_TableNoBorders = 40,
            AllItems_CurrentUser_TableNoBorders = 41,

            MostRecent_AllUsers_TableNoBorders = 48,
            MostRecent_CurrentUser_TableNoBorders = 49,

            Custom_TableNoBorders = 56,
        }

        /// <summary>
        /// The same grid in blocks of six: ActiveItems 0–5, AllItems 6–11 and MostRecent 12–17.
        /// Even values are AllUsers and odd values CurrentUser, and Comma, Space and Line sit at
        /// offsets 0, 2 and 4. Custom keeps the even slots 18, 20 and 22. For example,
        /// MostRecent_CurrentUser_Space is 12 + 2 + 1 = 15.
        /// </summary>
        public enum ColumnRenderingStyles
        {
            ActiveItems_AllUsers_Comma = 0,
            ActiveItems_CurrentUser_Comma = 1,
            ActiveItems_AllUsers_Space = 2,
            ActiveItems_CurrentUser_Space = 3,
            ActiveItems_AllUsers_Line = 4,
            ActiveItems_CurrentUser_Line = 5,

            AllItems_AllUsers_Comma = 6,
            AllItems_CurrentUser_Comma = 7,
            AllItems_AllUsers_Space = 8,
            AllItems_CurrentUser_Space = 9,
            AllItems_AllUsers_Line = 10,
            AllItems_CurrentUser_Line = 11,

            MostRecent_AllUsers_Comma = 12,
            MostRecent_CurrentUser_Comma = 13,
            MostRecent_AllUsers_Space = 14,
            MostRecent_CurrentUser_Space = 15,
            MostRecent_AllUsers_Line = 16,
            MostRecent_CurrentUser_Line = 17,

            Custom_Comma = 18,
            Custom_Space = 20,
            Custom_Line = 22,          
        }        
        #endregion        
    }
}
