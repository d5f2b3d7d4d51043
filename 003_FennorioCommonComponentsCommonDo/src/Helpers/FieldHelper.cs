using Fennorio.CommonComponents.CommonDomain.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Fennorio.CommonComponents.CommonDomain.Interfaces;
using Fennorio.CommonComponents.CommonDomain.Properties;

namespace Fennorio.CommonComponents.CommonDomain.Helpers
{
    /// <summary>
    /// This static class contains functionality used in conjunction with the FieldDefinitionTable, 
    /// mostly used to handle various tag functionality to help display and manipulate data.
    /// </summary>
    public static class FieldHelper
    {
        /// <summary>
        /// Color used to hilight tag backgrounds.
        /// </summary>
        public static readonly Color TagColor = Color.Beige;

        /// <summary>
        /// The mode of use for the Field definition data.
        /// </summary>
        public enum FieldDefinitionDialogMode 
        {
            /// <summary>
            /// The source for the field definitions is from Sections.
            /// </summary>
            Sections,
            /// <summary>
            /// The source for the field definitions is from Quickforms.
            /// </summary>
            Quickforms,
            /// <summary>
            /// The source for the field definitions is from Centro Autotext.
            /// </summary>
            CentroAutotext,
            /// <summary>
            /// The source for the field definitions is from Department Autotext.
            /// </summary>
            DepartmentAutotext,
            /// <summary>
            /// The source for the field definitions is from Location Job Header.
            /// </summary>
            LocationJobHeader
        }

        /// <summary>
        /// Tag of variable FULL LAST, FIRST OR MIDDLE author name.
        /// </summary>
        public const string cFullName = "cFullName";

        /// <summary>
        /// Tag of variable first or middle author name.
        /// </summary>
        public const string cFirstName = "cFirstName";

        /// <summary>
        /// Tag of variable last author name.
        /// </summary>
        public const string cLastName = "cLastName";

        /// <summary>
        /// Tag of variable author title.
        /// </summary>
        public const string cTitle = "cTitle";

        /// <summary>
        /// Tag of variable authors initial.
        /// </summary>
        public const string cAuthorInitial = "cAuthorInitial";

        /// <summary>
        /// Tag of variable author specialty.
        /// </summary>
        public const string cSpecialty = "cSpecialty";

        /// <summary>
        /// The name column.
        /// </summary>
        public const string name = "name";

        /// <summary>
        /// Name of author DB table.
        /// </summary>
        public const string AuthorTableName = "Author";

        /// <summary>
        /// Name of demographic DB table.
        /// </summary>
        public const string Demographic = "Demographic";

        /// <summary>
        /// Job table name
        /// </summary>
        public const string Jobs = "Jobs";

        /// <summary>
        /// Name of transcript DB table.
        /// </summary>
        public const string TranscriptTableName = "Transcript";

        /// <summary>
        /// Tag of variable home phone number.
        /// </summary>
        public const string cPhoneHome = "cPhoneHome";

        /// <summary>
        /// Tag of variable email address.
        /// </summary>
        public const string cEMail = "cEMail";

        /// <summary>
        /// The email address of the author. 
        /// </summary>
        public const string InternetAddress = "InternetAddress";

        /// <summary>
        /// The home phone number.
        /// </summary>
        public const string HomePhoneNumber = "HomePhoneNumber";

        /// <summary>
        /// The description of the subjects age.
        /// </summary>
        public const string AgeDesc = "AgeDesc";

        /// <summary>
        /// The case format applied to a field value during rendering. 
        /// </summary>
        public enum FieldFormat
        {
            /// <summary>
            /// No tag included.
            /// </summary>
            None,
            /// <summary>
            /// The text is converted to uppercase.
            /// </summary>
            UpperCase,
            /// <summary>
            /// The text is converted to lower case text.
            /// </summary>
            LowerCase,
            /// <summary>
            /// The text is converted to title case. (ie capitalize the first letter of each word.)
            /// </summary>
            TitleCase
        } 

        /// <summary>
        /// Some of the string tags for dictating author fields.
        /// </summary>
        public static class DictatingAuthorOptionTypes
        {
            /// <summary>
            /// Tag of the dictating author initial.
            /// </summary>
            public const string AuthorInitial = "cAuthorInitial";

            /// <summary>
            /// Tag of the dictating author home phone number.
            /// </summary>
            public const string HomePhoneNumber = "HomePhoneNumber1";
        }

        /// <summary>
        /// The string name of all supported author types. 
        /// </summary>
        public static class AuthorTypes
        {
            /// <summary>
            /// Tag name of the transcriptionist author type.
            /// </summary>
            public const string Transcriptionist = "Transcriptionist";

            /// <summary>
            /// Tag name of the attending doctor author type.
            /// </summary>
            public const string AttendingDoctor = "AttendingDoctor";

            /// <summary>
            /// Tag name of the admitting doctor author type.
            /// </summary>
            public const string AdmittingDoctor = "AdmittingDoctor";

            /// <summary>
            /// Tag name of the referring doctor author type.
            /// </summary>
            public const string ReferringDoctor = "ReferringDoctor";

            /// <summary>
            /// Tag name of the ConsultingDoctor1 author type.
            /// </summary>
            public const string ConsultingDoctor1 = "ConsultingDoctor1";

            /// <summary>
            /// Tag name of the ConsultingDoctor2 author type.
            /// </summary>
            public const string ConsultingDoctor2 = "ConsultingDoctor2";

            /// <summary>
            /// Tag name of the ConsultingDoctor3 author type.
            /// </summary>
            public const string ConsultingDoctor3 = "ConsultingDoctor3";

            /// <summary>
            /// Tag name of the ConsultingDoctor4 author type.
            /// </summary>
            public const string ConsultingDoctor4 = "ConsultingDoctor4";

            /// <summary>
            /// Tag name of the ConsultingDoctor5 author type.
            /// </summary>
            public const string ConsultingDoctor5 = "ConsultingDoctor5";

            /// <summary>
            /// Tag name of the dictating author type.
            /// </summary>
            public const string DictatingAuthor = "DictatingAuthor";
        }

        /// <summary>
        /// The String Name of all Author Column Name tags. 
        /// </summary>
        public static class AuthorTypeTags
        {
            /// <summary>
            /// The tag which represents the transcriptionist type. 
            /// </summary>
            public const string TR = "TR";

            /// <summary>
            /// The tag which represents the attending doctor type.
            /// </summary>
            public const string ATD = "ATD";

            /// <summary>
            /// The tag which represents the admitting doctor type.
            /// </summary>
            public const string ADD = "ADD";

            /// <summary>
            /// The tag which represents the referring doctor type.
            /// </summary>
            public const string RD = "RD";

            /// <summary>
            /// The tag which represents the ConsultingDoctor1 type.
            /// </summary>
            public const string CD1 = "CD1";

            /// <summary>
            /// The tag which represents the ConsultingDoctor2 type.
            /// </summary>
            public const string CD2 = "CD2";

            /// <summary>
            /// The tag which represents the ConsultingDoctor3 type.
            /// </summary>
            public const string CD3 = "CD3";

            /// <summary>
            /// The tag which represents the ConsultingDoctor4type. 
            /// </summary>
            public const string CD4 = "CD4";

            /// <summary>
            /// The tag which represents the ConsultingDoctor5 type.
            /// </summary>
            public const string CD5 = "CD5";

            /// <summary>
            /// The tag which represents the dictating author type. 
            /// </summary>
            public const string DA = "DA";
        }

        /// <summary>
        /// Name and Type of fields with secondary properties in SubjectBag or JobBag.
        /// </summary>
        public static class PropertyNames
        {
            /// <summary>
            /// The name of the sex property.
            /// </summary>
            public const string Sex = "Sex";

            /// <summary>
            /// The name of the age property.
            /// </summary>
            public const string Age = "Age";

            /// <summary>
            /// The name of the current date property.
            /// </summary>
            public const string CurrentDate = "CurrentDate";

            /// <summary>
            /// Name of Current Recipitent djob propert.
            /// </summary>
            public const string CurrentRecipient = "CurrentRecipient";
                                
            /// <summary>
            /// Name of current recipient address djob property.
            /// </summary>
            public const string CurrentRecipientAddress = "CurrentRecipientAddress";

            /// <summary>
            /// The name of the current time property.
            /// </summary>
            public const string CurrentTime = "CurrentTime";
            
            /// <summary>
            /// The name of the custom field.
            /// </summary>
            public const string CustomField = "CustomField";

            /// <summary>
            /// The name of the job images field.
            /// </summary>
            public const string JobSectionImages = "JobSectionImages";

            /// <summary>
            /// The name of the subject section FirstName field property.
            /// </summary>
            public const string FirstName  = "FirstName";

            /// <summary>
            /// The name of the job LastName field property.
            /// </summary>
            public const string LastName   = "LastName";

            /// <summary>
            /// The name of the job Consulting1Name field property.
            /// </summary>
            public const string Consulting1Name   = "Consulting1Name";

            /// <summary>
            /// The name of the job Consulting2Name field property.
            /// </summary>
            public const string Consulting2Name   = "Consulting2Name";

            /// <summary>
            /// The name of the job Consulting3Name field property.
            /// </summary>
            public const string Consulting3Name   = "Consulting3Name";

            /// <summary>
            /// The name of the job Consulting4Name field property.
            /// </summary>
            public const string Consulting4Name   = "Consulting4Name";

            /// <summary>
            /// The name of the job Consulting5Name field property.
            /// </summary>
            public const string Consulting5Name   = "Consulting5Name";

            /// <summary>
            /// The name of the job AttendingName field property.
            /// </summary>
            public const string AttendingName   = "AttendingName";

            /// <summary>
            /// The name of the job AdmittingPerson field property.
            /// </summary>
            public const string AdmittingPerson   = "AdmittingPerson";

            /// <summary>
            /// The name of the job ReferringName field property.
            /// </summary>
            public const string ReferringName   = "ReferringName";

            /// <summary>
            /// The name of the job DictatingAuthorName field property.
            /// </summary>
            public const string DictatingAuthorName   = "DictatingAuthorName";
        }

        /// <summary>
        /// The string name of the Locations Demographic Info table columns.
        /// </summary>
        public static class LocationColumnNames
        {
            /// <summary>
            /// Location FieldDefinitionID Column name.
            /// </summary>
            public const string FieldDefinitionID = "pkFieldDefID";

            /// <summary>
            /// Location Caption Column name.
            /// </summary>
            public const string Caption = "cCaption";

            /// <summary>
            /// Location TableName Column Name.
            /// </summary>
            public const string TableName = "cTablename";
            
            /// <summary>
            /// Location ColumnName Column name.
            /// </summary>
            public const string ColumnName = "cColumnName";
        }

        /// <summary>
        /// String Delimiter constants, icons and separators
        /// </summary>
        public static class Constants
        {
            /// <summary>
            /// Group separator used in the field definition table.
            /// </summary>
            public const string GroupSeparator = "--------------------------------------";

            /// <summary>
            /// A delimiter used to parse property names and types from strings
            /// </summary>
            public const string TypePropertySplitterDelimiter = ":";

            /// <summary>
            /// The tag which indicates the start of a metatag. 
            /// </summary>
            public const string StartFieldDelimiter = "<!";

            /// <summary>
            /// The tag which indicates the end of a metatag.
            /// </summary>
            public const string EndFieldDelimiter = "!>";

            /// <summary>
            /// The constant which indicates the separtation of the caption from the actual metatag.
            /// </summary>
            public const string CaptionTagSplitterDelimiter = "§";

            /// <summary>
            /// The lowercase tag.
            /// </summary>
            public const string FormatLowercase = "[W:]";

            /// <summary>
            /// The upper case tag.
            /// </summary>
            public const string FormatUppercase = "[U:]";

            /// <summary>
            /// The title case tag.
            /// </summary>
            public const string FormatTitlecase = "[M:]";

            /// <summary>
            /// Group separator key.
            /// </summary>
	        public const string GroupSeparatorItemKey = "OtherGroup";

            /// <summary>
            /// The string which designates an author property type.
            /// </summary>
        public const string AuthorPrefix = "A";

        /// <summary>
        /// The string which designates a transcript property type.
        /// </summary>
        public const string TranscriptPrefix = "V";
        }

        /// <summary>
        /// The mostly in demand database column names.
        /// </summary>
        public static class DatabaseColumnNames
        {
            /// <summary>
            /// The name of consulting doctor 1 in the job table.
            /// </summary>
	        public const string ConsultingDoctor1Name = "ConsultingDoctor1Name";

            /// <summary>
            /// The name of consulting doctor 2 in the job table.
            /// </summary>
            public const string ConsultingDoctor2Name = "ConsultingDoctor2Name";

            /// <summary>
            /// The name of consulting doctor 3 in the job table.
            /// </summary>
            public const string ConsultingDoctor3Name = "ConsultingDoctor3Name";

            /// <summary>
            /// The name of consulting doctor 4 in the job table.
            /// </summary>
            public const string ConsultingDoctor4Name = "ConsultingDoctor4Name";

            /// <summary>
            /// The name of consulting doctor 5 in the job table.
            /// </summary>
            public const string ConsultingDoctor5Name = "ConsultingDoctor5Name";

            /// <summary>
            /// The name of attending doctor in the job table.
            /// </summary>
            public const string AttendingDoctorName = "AttendingDoctorName";

            /// <summary>
            /// The name of referring doctor in the job table.
            /// </summary>
            public const string ReferringDoctorName = "ReferringDoctorName";
        }

        /// <summary>
        /// The string name of the column names returned in a data table with some tables information.
        /// </summary>
        public static class DataTableColumnNames
        {
            /// <summary>
            /// Indicated that the returned table type is a data base table or view name.
            /// </summary>
	        public const string TABLE_NAME = "TABLE_NAME";

            /// <summary>
            /// Indicated that the returned table type is a display friendly name of the data base table or view.
            /// </summary>
            public const string TABLE_PROMPT = "TABLE_PROMPT";
        }

        /// <summary>
        /// Splits author subject name into First and Last name.
        /// </summary>
        /// <param name="subjectName">Subject name.</param>
        /// <param name="firstName">First name.</param>
        /// <param name="lastName">Last name.</param>
        public static void SplitPersonNames(string subjectName, out string firstName, out string lastName)
        {
            // Both outputs start empty so every exit, including a null name, leaves them set.
            firstName = "";
            lastName = "";

            if (subjectName == null)
            {
                return;
            }
            
            // We first want to try to split the name into first and last using the comma
            // This covers the Lastname, firstname, middle initial format
            List<string> names = subjectName.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            // One comma-separated piece means no comma; the name is then read as "First Middle
            // Last", with the final word as the last name. For "John A Smith" the last name is
            // "Smith" and the first name is "John A".
            if (names.Count == 1)
            {
                // Else, lets try to split this into first, middle and last names using spaces
                // Else, we will assume everything is the first name.
                names = subjectName.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries).ToList();
                // A name that is empty or only spaces gives an empty word list here, and indexing
                // the last word throws.
                lastName = names[names.Count - 1].Trim();
                names.RemoveAt(names.Count - 1);
                firstName = string.Join(" ", names).Trim(); 
            }
            else if (names.Count > 0)
            {
                lastName = names[0].Trim();
                names.RemoveAt(0);
                firstName = string.Join(" ", names).Trim();
            }
        }

        /// <summary>
        /// This method takes the field metatag in the form of <!FL§{C:CDATE:CD1}!> and returns a FieldData bag
        /// with the CaptionName populated as the caption, the ClassType populated with the object class type ie. 'C', the PropertyName
        /// populated with the property type on that class and the AuthorType populated with the type of author or unknown for non author classes.
        /// </summary>
        /// <param name="tag">The metatag to parse.</param>
        /// <returns>A filled out FieldData bag containing all the information infered from the tag.</returns>
        public static FieldData GetFieldData(string tag)
        {
            FieldData fieldData = null;

            // The caption and the tag body are split on the section sign; empty pieces are
            // dropped, so a tag with no caption gives one piece and returns null.
            string[] tempArray = tag.Split("§".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            if (tempArray.Length > 1)
            {
                string caption = tempArray[0].TrimStart("<!".ToCharArray());
                // The brace and the closing "!>" are trimmed as sets of characters, so any run of
                // '}', '!' or '>' at the end is removed. For "<!FL§{C:CDATE:CD1}!>" this yields
                // "C", "CDATE" and "CD1".
                tempArray = tempArray[1].Trim().TrimStart(new char[] { '{' }).TrimEnd("}!>".ToCharArray()).Split(":".ToCharArray());
                
                // At least a class letter and a property name are needed; a body without a colon
                // returns null and the tag is left in the text.
                if (tempArray.Length > 1)
                {
                    fieldData = new FieldData();
                    fieldData.ClassType = tempArray[0];
                    fieldData.PropertyName = tempArray[1];
                    fieldData.ColumnName = tempArray[1];
                    
                    if (tempArray.Length > 2)
                    {
                        fieldData.AuthorType = tempArray[2];
                    }

                    fieldData.FieldName = caption;
                }
             }

            // The result is null when the tag has no caption part or no class and property pair.
            return fieldData;
        }

        /// <summary>
        /// This method returns the field data's field value converted from it's supplied FieldData to a string.
        /// This method attempts to get the author type property, or job, or subject property. 
        /// </summary>
        /// <param name="field">The field data containing the tag.</param>
        /// <param name="job">The related JobBag object.</param>
        /// <returns>A string representation of the field.</returns>
        public static string GetFieldValue(FieldData field, JobBag job)
        {
            string returnValue = null;
            Type mainType = null;
            BagBase mainObject = null;
            // Job-bound classes are those whose letter starts the JobBag type name, plus the
            // author prefix "A" and the transcript prefix "V"; both resolve against the job, not
            // the subject.
            if ((typeof(JobBag).Name.StartsWith(field.ClassType)) || field.ClassType[0] == "A"[0] || field.ClassType[0] == "V"[0])
            {
                mainType = typeof(JobBag);
                mainObject = job;
            }
            else if (typeof(SubjectBag).Name.StartsWith(field.ClassType))
            {
                mainType = typeof(SubjectBag);
                mainObject = job.Subject;
            }

            // Class "C" is a day counter. A numeric property name of 10 or less indexes
            // Subject.Counters; above 10 the caption names a DateTime property of SubjectBag whose
            // value becomes the counter start date.
            if (field.ClassType[0] == 'C')
            {
                int index = -1;
                AuthorSubjectCounterBag asCounter = null;

                if (int.TryParse(field.PropertyName, out index))
                {
                    // Index 10 itself goes to the Counters list, so values 0 to 10 are list
                    // indexes; an index past the end of the list finds no counter.
                    if(index > 10)
                    {
                        PropertyInfo dateInfo = typeof(SubjectBag).GetProperty(field.FieldName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
                        if(dateInfo != null && dateInfo.PropertyType == typeof(DateTime))
                        {
                            // The property's metadata token is used as the counter ID, as a number
                            // that is distinct for each property of SubjectBag.
                            asCounter = new AuthorSubjectCounterBag() { ID = dateInfo.MetadataToken, StartDate = (DateTime) dateInfo.GetValue(job.Subject, null)};
                        }
                    }
                    else if (job.Subject.Counters != null && job.Subject.Counters.Count > index)
                    {
                        asCounter = job.Subject.Counters[index];
                    }
                }

                if (asCounter != null)
                {
                    int count = 0;
                    if (!asCounter.TryGetDays(out count))
                    {
                        // "X" is the text written when the day count cannot be computed or no
                        // counter is found.
                        returnValue = "X";
                    }
                    else
                    {
                        returnValue = count.ToString();
                    }
                }
                else
                {
                    returnValue = "X";
                }
            }
            else if (field.ClassType[0] == 'O' || field.PropertyName == FieldHelper.AgeDesc)
            {
                if(field.PropertyName == FieldHelper.AgeDesc)
                {
                    returnValue = ToAgeString(job.Subject.DateOfBirth);
                }
                else if (job.Subject.OtherInformation != null && job.Subject.OtherInformation.ContainsKey(field.PropertyName))
                {
                    returnValue = job.Subject.OtherInformation[field.PropertyName].ToString();
                }
                else
                {
                    // If the name is not in OtherInformation, the value is read through the data
                    // provider using the field's table and column names.
                    returnValue = ServiceLocator.Get<IDataProvider>().GetSubjectField(job.Subject, field.TableName, field.ColumnName);
                }

            }
            else if (field.ClassType[0] == "A"[0] || field.ClassType[0] == "V"[0])
            {
                // A null result means there is no subject, no author type, or no bag to read from;
                // the field then renders as empty text.
                var parms = GetAuthorSearchParameters(field.AuthorType, mainObject);
                if (parms != null)
                {
                    DataRow authorRow = null;
                    if (field.ClassType[0] == "A"[0])
                    {
                        authorRow = ServiceLocator.Get<IDataProvider>().GetAuthor(parms);
                    }
                    else if (field.ClassType[0] == "V"[0])
                    {
                        // The transcript class ignores the search parameters and looks up the
                        // job's transcriptionist directly.
                        authorRow = ServiceLocator.Get<IDataProvider>().GetTranscriptionist(job.TranID);
                    }

                    if (authorRow != null)
                    {
                        returnValue = authorRow[field.PropertyName].ToString();
                    }
                    else if (job != null)
                    {
                        // If no author row is found, the name is taken from the names stored on
                        // the subject; only the first, last and full name tags yield text there.
                        returnValue = GetAuthorNameFromSubjectBag(field, job.Subject);
                    }
                    else
                    {
                        returnValue = string.Empty;
                    }
                    
                }
                else
                {
                    returnValue = string.Empty;
                }
            }

            // Reflection is used only for the job and subject classes; every class letter handled
            // above, and the table and column classes "T" and "D", are excluded so their values
            // are not overwritten.
            if (field.ClassType[0] != 'C' && field.ClassType[0] != 'O' && field.ClassType[0] != 'T' && field.ClassType[0] != 'D' && field.ClassType[0] != "A"[0] && field.ClassType[0] != "V"[0] && mainObject != null && field.PropertyName != FieldHelper.AgeDesc)
            {
                var tempString = field.PropertyName;
                PropertyInfo info = mainType.GetProperty(field.PropertyName, BindingFlags.Public | BindingFlags.Instance);
                if (info == null)
                {
                    // If no property has the tag's name, the bag's column mapping gives a second
                    // name to try before falling back to the database.
                    tempString = BagBase.GetColumnMapping(field.PropertyName, mainType);
                    info = mainType.GetProperty(tempString, BindingFlags.Public | BindingFlags.Instance);
                }
                if (info != null)
                {
                    object genericValue = info.GetValue(mainObject, null);

                    if (genericValue != null)
                    {
                        if (info.PropertyType == typeof(DateTime))
                        {
                            // CurrentDate and CurrentTime ignore the stored value and print the
                            // time of rendering, in the current thread culture.
                            if (info.Name == FieldHelper.PropertyNames.CurrentDate)
                            {
                                returnValue = DateTime.Now.ToString("d", Thread.CurrentThread.CurrentCulture);
                            }
                            else if (info.Name == FieldHelper.PropertyNames.CurrentTime)
                            {
                                returnValue = DateTime.Now.ToString("t", Thread.CurrentThread.CurrentCulture);
                            }
                            else
                            {
                                DateTime date = (DateTime)genericValue;
                                // DateTime.MinValue stands for "not set" and renders as empty
                                // text.
                                if (date == DateTime.MinValue)
                                {
                                    returnValue = string.Empty;
                                }
                                else
                                {
                                    StringBuilder dateOutput = new StringBuilder(date.ToString("d", Thread.CurrentThread.CurrentCulture));
                                    // The time is added only when the value has a time part, so a
                                    // date at exactly midnight shows without a time. With a US
                                    // culture, 3 March 2020 14:05 gives "3/3/2020 2:05 PM".
                                    if (date.TimeOfDay.TotalSeconds > 0)
                                    {
                                        dateOutput.Append(" ");
                                        dateOutput.Append(date.ToString("t", Thread.CurrentThread.CurrentCulture));
                                    }

                                    returnValue = dateOutput.ToString();
                                }
                            }
                        }
                        else if (info.Name == FieldHelper.PropertyNames.Sex)
                        {
                            // Only single-letter codes "m" and "f" in any case are expanded; any
                            // other value is printed as stored.
                            if (genericValue.ToString().ToLower() == "m")
                            {
                                genericValue = "Male";
                            }
                            else if (genericValue.ToString().ToLower() == "f")
                            {
                                genericValue = "Female";
                            }
                                
                            returnValue = genericValue.ToString();
                        }
                        else if (info.Name == FieldHelper.PropertyNames.Age)
                        {
                            // A negative age from GetSubjectAge means "unknown" and renders as
                            // empty text.
                            returnValue = job.Subject.GetSubjectAge() >= 0 ? job.Subject.GetSubjectAge().ToString() : string.Empty;
                        }
                        else
                        {
                            returnValue = genericValue.ToString();
                        }
                    }
                    else
                    {
                        returnValue = string.Empty;
                    }
                }
                else
                {
                    // If no property matches even after mapping, the value is read from the
                    // Demographic table column of the same name.
                    returnValue = ServiceLocator.Get<IDataProvider>().GetSubjectField(job.Subject, FieldHelper.Demographic, field.PropertyName);
                }
            }
            // The result can be null when the class letter matches no branch, for example "T",
            // "D", or a letter naming neither bag.
            return returnValue;
        }

        /// <summary>
        /// Gets the author name from the subjectBag properties since the subject now holds author information.
        /// </summary>
        /// <param name="field">The fieldData object containing the necessary data for our inquiring.</param>
        /// <param name="target">The Subject object containing the potentially required data.</param>
        /// <returns>Returns the author name from the subject object if existing, otherwise returns string.empty.</returns>
        private static string GetAuthorNameFromSubjectBag(FieldData field, SubjectBag target)
        {
            string returnValue = string.Empty;

            // Only name tags are served from the subject; other author fields such as title or
            // phone stay empty when no author row exists.
            if (field.PropertyName == FieldHelper.cFirstName || field.PropertyName == FieldHelper.cLastName || field.PropertyName == FieldHelper.cFullName)
            {
                PropertyInfo bagObject = null;
                // The transcriptionist tag has no case, so it never finds a name here and gives
                // empty text.
                switch (field.AuthorType)
                {
                    case FieldHelper.AuthorTypeTags.CD1:
                        bagObject = typeof(SubjectBag).GetProperty(FieldHelper.PropertyNames.Consulting1Name);
                        break;
                    case FieldHelper.AuthorTypeTags.CD2:
                        bagObject = typeof(SubjectBag).GetProperty(FieldHelper.PropertyNames.Consulting2Name);
                        break;
                    case FieldHelper.AuthorTypeTags.CD3:
                        bagObject = typeof(SubjectBag).GetProperty(FieldHelper.PropertyNames.Consulting3Name);
                        break;
                    case FieldHelper.AuthorTypeTags.CD4:
                        bagObject = typeof(SubjectBag).GetProperty(FieldHelper.PropertyNames.Consulting4Name);
                        break;
                    case FieldHelper.AuthorTypeTags.CD5:
                        bagObject = typeof(SubjectBag).GetProperty(FieldHelper.PropertyNames.Consulting5Name);
                        break;
                    case FieldHelper.AuthorTypeTags.ATD:
                        bagObject = typeof(SubjectBag).GetProperty(FieldHelper.PropertyNames.AttendingName);
                        break;
                    case FieldHelper.AuthorTypeTags.ADD:
                        bagObject = typeof(SubjectBag).GetProperty(FieldHelper.PropertyNames.AdmittingPerson);
                        break;
                    case FieldHelper.AuthorTypeTags.RD:
                        bagObject = typeof(SubjectBag).GetProperty(FieldHelper.PropertyNames.ReferringName);
                        break;
                    case FieldHelper.AuthorTypeTags.DA:
                        bagObject = typeof(SubjectBag).GetProperty(FieldHelper.PropertyNames.DictatingAuthorName);
                        break;
                }
                
                if (bagObject != null)
                {
                    object genericValue = bagObject.GetValue(target, null);
                    if (genericValue != null)
                    {
                        returnValue = genericValue.ToString();
                    }
                    else
                    {
                        returnValue = string.Empty;
                    }

                    // Full name returns the stored text as is; only first and last name go through
                    // SplitPersonNames.
                    if (!string.IsNullOrWhiteSpace(returnValue))
                    {
                        string firstName = string.Empty;
                        string lastName = string.Empty;

                        SplitPersonNames(returnValue, out firstName, out lastName);

                        switch (field.PropertyName)
                        {
                            case FieldHelper.cLastName:
                                returnValue = lastName;
                                break;
                            case FieldHelper.cFirstName:
                                returnValue = firstName;
                                break;
                        }
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Selects the fields to display at the top of the field definition selection list.
        /// </summary>
        /// <param name="fields">List of all field definitions.</param>
        /// <returns>A list of field definition bags.</returns>
        public static List<FieldDefinitionBag> FilterFieldsToDisplay(List<FieldDefinitionBag> fields)
        {
            List<FieldDefinitionBag> showFields = new List<FieldDefinitionBag>();
            foreach (var info in GetProperties())
            {
                // Definition keys are stored as text and compared as integers; a key that is not
                // numeric makes Convert.ToInt32 throw.
                var field = fields.Find(x => (x != null && info.Key.Equals(Convert.ToInt32(x.Key))));
                if (field != null)
                {
                    string tagDelimiter = GetAuthorTag(field);
                    // The author suffix is added to the definition in place, so the caller's list
                    // objects are changed, and calling this twice on the same list adds the suffix
                    // twice.
                    field.DatabaseFieldName = field.DatabaseFieldName + tagDelimiter;
                    // The matching PropertyInfo is stored in Tag; ConvertFieldItem later expects
                    // exactly this type.
                    field.Tag = info.Value;
                    showFields.Add(field);
                }
            }

            // Sort uses the bag's own comparison, so FieldDefinitionBag must be comparable or this
            // throws.
            showFields.Sort();

            return showFields;
        }

        /// <summary>
        /// Organizes the fields for the Location Job Header in a design folder.
        /// </summary>
        /// <param name="demographicColumns">List of demographic fields.</param>
        /// <returns>A list of field definition bags.</returns>
        public static List<FieldDefinitionBag> GetLocationFieldsToDisplay(DataTable demographicColumns)
        {
            List<FieldDefinitionBag> fieldsToDisplay = new List<FieldDefinitionBag>();
            List<FieldDefinitionBag> demographicFields = new List<FieldDefinitionBag>();
            List<FieldDefinitionBag> jobFields = new List<FieldDefinitionBag>();   
                        
            Dictionary<string, List<FieldDefinitionBag>> otherFields = new Dictionary<string, List<FieldDefinitionBag>>();

            foreach (DataRow row in demographicColumns.Rows)
            {
                var field = new FieldDefinitionBag()
                {
                    Key = row[FieldHelper.LocationColumnNames.FieldDefinitionID].ToString(),
                    DemographicField = row[FieldHelper.LocationColumnNames.ColumnName].ToString(),
                    FieldName = row[FieldHelper.LocationColumnNames.ColumnName].ToString(),
                    FieldPrompt = row[FieldHelper.LocationColumnNames.Caption].ToString(),
                    DatabaseTableName = row[FieldHelper.LocationColumnNames.TableName].ToString(),
                    DatabaseFieldName = row[FieldHelper.LocationColumnNames.ColumnName].ToString()
                };
                string tagDelimeter = GetAuthorTag(field);
                field.DatabaseFieldName = field.DatabaseFieldName + tagDelimeter;

                // Rows are grouped by table name: Demographic first, then Jobs, then every other
                // table in the order it first appears.
                if (row[FieldHelper.LocationColumnNames.TableName].ToString().Equals(FieldHelper.Demographic))
                {
                    demographicFields.Add(field);
                }
                else if (row[FieldHelper.LocationColumnNames.TableName].ToString().Equals(FieldHelper.Jobs))
                {
                    jobFields.Add(field);
                }
                else
                {
                    if (!otherFields.ContainsKey(row[FieldHelper.LocationColumnNames.TableName].ToString()))
                    {
                        otherFields[row[FieldHelper.LocationColumnNames.TableName].ToString()] = new List<FieldDefinitionBag>();
                    }

                    // Fields from other tables are named "Table.Column"; ConvertOtherFieldItem
                    // later keeps only the part after the dot.
                    field.FieldName = string.Format("{0}.{1}", row[FieldHelper.LocationColumnNames.TableName].ToString(), row[FieldHelper.LocationColumnNames.ColumnName].ToString());
                    otherFields[row[FieldHelper.LocationColumnNames.TableName].ToString()].Add(field);
                }
            }

            if (demographicFields.Count > 0)
            {
                demographicFields.Sort();
                // The Demographic group gets a title row and a separator; the other groups get
                // separator, upper-case title and separator. Every header row uses GroupSeparator
                // as FieldName so it can be told apart from real fields.
                fieldsToDisplay.Add(new FieldDefinitionBag() { FieldName = FieldHelper.Constants.GroupSeparator, FieldPrompt = Fennorio.CommonComponents.CommonDomain.Properties.Resource.DemographicItemKey });
                fieldsToDisplay.Add(new FieldDefinitionBag() { FieldName = FieldHelper.Constants.GroupSeparator, FieldPrompt = FieldHelper.Constants.GroupSeparator });
                fieldsToDisplay.AddRange(demographicFields);
            }

            if (jobFields.Count > 0)
            {
                jobFields.Sort();
                fieldsToDisplay.Add(new FieldDefinitionBag() { FieldName = FieldHelper.Constants.GroupSeparator, FieldPrompt = FieldHelper.Constants.GroupSeparator });
                fieldsToDisplay.Add(new FieldDefinitionBag() { FieldName = FieldHelper.Constants.GroupSeparator, FieldPrompt = FieldHelper.Jobs.ToUpper() });
                fieldsToDisplay.Add(new FieldDefinitionBag() { FieldName = FieldHelper.Constants.GroupSeparator, FieldPrompt = FieldHelper.Constants.GroupSeparator });
                fieldsToDisplay.AddRange(jobFields);
            }

            foreach (KeyValuePair<string, List<FieldDefinitionBag>> pair in otherFields)
            {
                pair.Value.Sort();

                if (pair.Value.Count > 0)
                {
                    fieldsToDisplay.Add(new FieldDefinitionBag() { FieldName = FieldHelper.Constants.GroupSeparator, FieldPrompt = FieldHelper.Constants.GroupSeparator });
                    fieldsToDisplay.Add(new FieldDefinitionBag() { FieldName = FieldHelper.Constants.GroupSeparator, FieldPrompt = pair.Key.ToUpper() });
                    fieldsToDisplay.Add(new FieldDefinitionBag() { FieldName = FieldHelper.Constants.GroupSeparator, FieldPrompt = FieldHelper.Constants.GroupSeparator });
                    fieldsToDisplay.AddRange(pair.Value);
                }
            }

            return fieldsToDisplay;
        }

        #region private helpers

        /// <summary>
        /// Gets a dictionary of all the properties that have the SourceFieldAttribute, mapping into a dictionary of property information.
        /// </summary>
        /// <returns>Returns a dictionary of the resulting objects.</returns>
        private static Dictionary<int, PropertyInfo> GetProperties()
        {
            Dictionary<int, PropertyInfo> allProperties = new Dictionary<int, PropertyInfo>();
            SetPropertiesWithSourceFieldAttribute(typeof(JobBag).GetProperties().Where(x => x.IsDefined(typeof(SourceFieldAttribute), false)).ToList(), allProperties);
            SetPropertiesWithSourceFieldAttribute(typeof(SubjectBag).GetProperties().Where(x => x.IsDefined(typeof(SourceFieldAttribute), false)).ToList(), allProperties);
            return allProperties;
        }

        /// <summary>
        /// Sets the properties with a source field attribute into our dictionary.
        /// </summary>
        /// <param name="properties">The list of properties to search.</param>
        /// <param name="allProperties">The properties we are populating.</param>
        private static void SetPropertiesWithSourceFieldAttribute(List<PropertyInfo> properties, Dictionary<int, PropertyInfo> allProperties)
        {
            foreach (var item in properties)
            {
                // The list holds only properties that carry the attribute, so the cast result is
                // not null here.
                var info = Attribute.GetCustomAttribute(item, typeof(SourceFieldAttribute)) as SourceFieldAttribute;
                // Definition ID -1 marks a property with no field definition and is skipped. For a
                // duplicate ID the first property wins, and JobBag is scanned before SubjectBag,
                // so a job property takes priority.
                if (!allProperties.ContainsKey(info.PkFieldDefID) && info.PkFieldDefID != -1)
                {
                    allProperties.Add(info.PkFieldDefID, item);
                }
            }
        }

        #endregion 

        /// <summary>
        /// Gets the field replacements for a specific field, including replacements if it is an author field.
        /// </summary>
        /// <param name="field">The field to check.</param>
        /// <param name="mode">The dialog mode currently rendering the fields.</param>
        /// <returns>Returns a list of FieldDefinitionBag objects containing the fields to include in the dialog.</returns>
        public static List<FieldDefinitionBag> GetFieldOptions(FieldDefinitionBag field, FieldHelper.FieldDefinitionDialogMode mode)
        {
            List<FieldDefinitionBag> returnBags = new List<FieldDefinitionBag>();
            string tagDelimiter = GetAuthorTag(field);
            // A name field adds full, first and last name options with the field's author suffix.
            // The table name then decides the extra options: author details, a subject home phone,
            // or transcript phone and email.
            if (field.IsNameField)
            {
                var fieldFullName = new FieldDefinitionBag() { DatabaseFieldName = FieldHelper.cFullName + tagDelimiter, FieldName = field.FieldName, FieldPrompt = Fennorio.CommonComponents.CommonDomain.Properties.Resource.cFullName, DatabaseTableName = field.DatabaseTableName, Tag = field.Tag };
                var fieldFirstName = new FieldDefinitionBag() { DatabaseFieldName = FieldHelper.cFirstName + tagDelimiter, FieldPrompt = Fennorio.CommonComponents.CommonDomain.Properties.Resource.cFirstName, FieldName = "FirstName", DatabaseTableName = field.DatabaseTableName, Tag = field.Tag };
                var fieldLastName = new FieldDefinitionBag() { DatabaseFieldName = FieldHelper.cLastName + tagDelimiter, FieldPrompt = Fennorio.CommonComponents.CommonDomain.Properties.Resource.cLastName, FieldName = "LastName", DatabaseTableName = field.DatabaseTableName, Tag = field.Tag };

                returnBags.Add(fieldFullName);
                returnBags.Add(fieldFirstName);
                returnBags.Add(fieldLastName);

                if (field.DatabaseTableName == FieldHelper.AuthorTableName)
                {
                    var fieldTitle = new FieldDefinitionBag() { DatabaseFieldName = FieldHelper.cTitle + tagDelimiter, FieldName = FieldHelper.cTitle + tagDelimiter, FieldPrompt = Fennorio.CommonComponents.CommonDomain.Properties.Resource.cTitle, DatabaseTableName = field.DatabaseTableName, Tag = field.Tag };
                    var fieldInitial = new FieldDefinitionBag() { DatabaseFieldName = FieldHelper.cAuthorInitial + tagDelimiter, FieldName = FieldHelper.cAuthorInitial + tagDelimiter, FieldPrompt = Fennorio.CommonComponents.CommonDomain.Properties.Resource.cAuthorInitial, DatabaseTableName = field.DatabaseTableName, Tag = field.Tag };
                    var fieldSpecialty = new FieldDefinitionBag() { DatabaseFieldName = FieldHelper.cSpecialty + tagDelimiter, FieldName = FieldHelper.cSpecialty + tagDelimiter, FieldPrompt = Fennorio.CommonComponents.CommonDomain.Properties.Resource.cSpecialty, DatabaseTableName = field.DatabaseTableName, Tag = field.Tag };
                    var fieldPhone = new FieldDefinitionBag() { DatabaseFieldName = FieldHelper.cPhoneHome + tagDelimiter, FieldName = FieldHelper.cPhoneHome + tagDelimiter, FieldPrompt = Fennorio.CommonComponents.CommonDomain.Properties.Resource.cPhoneHome, DatabaseTableName = field.DatabaseTableName, Tag = field.Tag };
                    var fieldEmail = new FieldDefinitionBag() { DatabaseFieldName = FieldHelper.InternetAddress + tagDelimiter, FieldName = FieldHelper.InternetAddress + tagDelimiter, FieldPrompt = Fennorio.CommonComponents.CommonDomain.Properties.Resource.InternetAddress, DatabaseTableName = field.DatabaseTableName, Tag = field.Tag };

                    returnBags.Add(fieldTitle);
                    returnBags.Add(fieldInitial);
                    returnBags.Add(fieldSpecialty);
                    returnBags.Add(fieldPhone);
                    returnBags.Add(fieldEmail);
                }
                else if (field.DatabaseTableName == FieldHelper.Demographic)
                {
                    PropertyInfo info = typeof(SubjectBag).GetProperty(FieldHelper.HomePhoneNumber);
                    // This option carries the SubjectBag HomePhoneNumber property as its Tag, not
                    // the source field's Tag, so it is converted like a subject property.
                    var fieldPhone = new FieldDefinitionBag() { FieldName = FieldHelper.HomePhoneNumber + tagDelimiter, FieldPrompt = Fennorio.CommonComponents.CommonDomain.Properties.Resource.HomePhoneNumber1, DatabaseTableName = field.DatabaseTableName, Tag = info };

                    returnBags.Add(fieldPhone);
                }
                else if (field.DatabaseTableName == FieldHelper.TranscriptTableName)
                {
                    var fieldPhone = new FieldDefinitionBag() { DatabaseFieldName = field.DatabaseFieldName + tagDelimiter, FieldName = FieldHelper.cPhoneHome, FieldPrompt = Fennorio.CommonComponents.CommonDomain.Properties.Resource.cPhoneHome, DatabaseTableName = field.DatabaseTableName, Tag = field.Tag };
                    var fieldEmail = new FieldDefinitionBag() { DatabaseFieldName = field.DatabaseFieldName + tagDelimiter, FieldName = FieldHelper.cEMail, FieldPrompt = Fennorio.CommonComponents.CommonDomain.Properties.Resource.cEMail, DatabaseTableName = field.DatabaseTableName, Tag = field.Tag };

                    returnBags.Add(fieldPhone);
                    returnBags.Add(fieldEmail);
                }
            }

            // A DataTable in Tag lists related table columns; the field itself comes first, then a
            // separator, then one "Prompt.Column" entry per row, with the row stored as its Tag.
            if (field.Tag != null && field.Tag is DataTable)
            {
                returnBags.Add(field);
                returnBags.Add(new FieldDefinitionBag() { FieldName = FieldHelper.Constants.GroupSeparator, FieldPrompt = FieldHelper.Constants.GroupSeparator });
                foreach (DataRow row in ((DataTable)field.Tag).Rows)
                {
                    returnBags.Add(new FieldDefinitionBag()
                    {
                        FieldName = string.Format("{0}.{1}", row[DataTableColumnNames.TABLE_PROMPT].ToString(), row["COLUMN_NAME"].ToString()),
                        DatabaseFieldName = string.Format("{0}.{1}", row[DataTableColumnNames.TABLE_PROMPT].ToString(), row["COLUMN_NAME"].ToString()),
                        FieldPrompt = string.Format("{0}.{1}", row[DataTableColumnNames.TABLE_PROMPT].ToString(), row["COLUMN_NAME"].ToString()),
                        DatabaseTableName = row["TABLE_NAME"].ToString(),
                        Tag = row
                    });
                }
            }
            return returnBags;
        }

        /// <summary>
        /// This method returns the correct author tag based on the author name or form mode. 
        /// </summary>
        /// <param name="field">The FieldDefinitionBag object we are gathering a tag for. </param>
        /// <returns>The correct tag based on the author name or form mode.</returns>
        public static string GetAuthorTag(FieldDefinitionBag field)
        {
            if (field == null)
            {
                throw new ArgumentNullException("Field data shouldn't be NULL. ");
            }

            string returnValue = string.Empty;
            if (field.DemographicField == null)
            {
                return returnValue;
            }

            // Checks use Contains and run in this order, so the first match wins; the numbered
            // consulting doctors are told apart by their digit.
            if (field.DemographicField.Contains("AdmittingDoctor"))
            {
                return ":" + AuthorTypeTags.ADD;
            }
            else if (field.DemographicField.Contains("AttendingDoctor"))
            {
                return ":" + AuthorTypeTags.ATD;
            }
            else if (field.DemographicField.Contains("ConsultingDoctor1"))
            {
                return ":" + AuthorTypeTags.CD1;
            }
            else if (field.DemographicField.Contains("ConsultingDoctor2"))
            {
                return ":" + AuthorTypeTags.CD2;
            }
            else if (field.DemographicField.Contains("ConsultingDoctor3"))
            {
                return ":" + AuthorTypeTags.CD3;
            }
            else if (field.DemographicField.Contains("ConsultingDoctor4"))
            {
                return ":" + AuthorTypeTags.CD4;
            }
            else if (field.DemographicField.Contains("ConsultingDoctor5"))
            {
                return ":" + AuthorTypeTags.CD5;
            }
            else if (field.DemographicField.Contains("DictatingAuthor") || field.DemographicField.Contains(FieldHelper.cAuthorInitial) || field.DemographicField.Contains("HomePhoneNumber1"))
            {
                return ":" + AuthorTypeTags.DA;
            }
            else if (field.DemographicField.Contains("Transcriptionist"))
            {
                return ":" + AuthorTypeTags.TR;
            }
            else if (field.DemographicField.Contains("ReferringDoctor"))
            {
                return ":" + AuthorTypeTags.RD;
            }

            // An empty suffix means the field is not tied to an author type.
            return returnValue;
        }

        /// <summary>
        /// This method returns the author name search parameters based on the author type. 
        /// </summary>
        /// <param name="AuthorType">The author type of choice. </param>
        /// <param name="BagObject">The BagBase object this method will gather a type from.</param>
        /// <returns>A Dictionary containing the author name search parameters.</returns>
        public static Dictionary<string, string> GetAuthorSearchParameters(string AuthorType, BagBase BagObject)
        {
            Dictionary<string, string> authorSearchParameters = new Dictionary<string, string>();
            JobBag job = null;
            SubjectBag subject = null;
            if (BagObject is SubjectBag)
            {
                subject = BagObject as SubjectBag;
            }
            else if (BagObject is JobBag)
            {
                job = BagObject as JobBag;
                subject = job.Subject;
            }

            // Without a subject or an author type there is nothing to search by, so null is
            // returned and callers render empty text.
            if (subject == null)
            {
                return null;
            }

            if (AuthorType == null)
            {
                return null;
            }

            if (job != null)
            {
                // The report key is added only when a job is given, so a search from a bare
                // subject carries no report.
                authorSearchParameters.Add("pkReport", job.ReportKey);
            }

            // An unknown author type of two or more letters, such as "TR", adds no name or ID; the
            // dictionary may then hold only the report key or be empty.
            if (AuthorType != null && AuthorType.Length >= 2)
            {
                switch (AuthorType)
                {
                    case "ADD":
                        // Gets the name of the AdmittingPerson for the current subject. 
                        authorSearchParameters.Add("AuthorName", subject.AdmittingPerson);
                        authorSearchParameters.Add("ID", subject.AdmittingPersonID);
                        authorSearchParameters.Add("AlternateID", subject.AdmittingPersonAlternateID);
                        authorSearchParameters.Add("pkField", "57");
                        break;
                    case "ATD":
                        // Gets the name of the AttendingDoctor for the current subject. 
                        authorSearchParameters.Add("AuthorName", subject.AttendingName); 
                        authorSearchParameters.Add("ID", subject.AttendingID);
                        authorSearchParameters.Add("AlternateID", subject.AttendingAlternateID);
                        authorSearchParameters.Add("pkField", "54");
                        break;
                    case "CD1":
                        // Gets the name of the ConsultingDoctor1 for the current subject.
                        authorSearchParameters.Add("AuthorName", subject.Consulting1Name); 
                        authorSearchParameters.Add("ID", subject.Consulting1ID);
                        authorSearchParameters.Add("AlternateID", subject.Consulting1AlternateID);
                        authorSearchParameters.Add("pkField", "63");
                        break;
                    case "CD2":
                        // Gets the name of the ConsultingDoctor2 for the current subject.
                        authorSearchParameters.Add("AuthorName", subject.Consulting2Name); 
                        authorSearchParameters.Add("ID", subject.Consulting2ID);
                        authorSearchParameters.Add("AlternateID", subject.Consulting2AlternateID);
                        authorSearchParameters.Add("pkField", "66");
                        break;
                    case "CD3":
                        // Gets the name of the ConsultingDoctor3 for the current subject.
                        authorSearchParameters.Add("AuthorName", subject.Consulting3Name); 
                        authorSearchParameters.Add("ID", subject.Consulting3ID);
                        authorSearchParameters.Add("AlternateID", subject.Consulting3AlternateID);
                        authorSearchParameters.Add("pkField", "69");
                        break;
                    case "CD4":
                        // Gets the name of the ConsultingDoctor4 for the current subject.
                        authorSearchParameters.Add("AuthorName", subject.Consulting4Name); 
                        authorSearchParameters.Add("ID", subject.Consulting4ID);
                        authorSearchParameters.Add("AlternateID", subject.Consulting4AlternateID);
                        authorSearchParameters.Add("pkField", "72");
                        break;
                    case "CD5":
                        // Gets the name of the ConsultingDoctor5 for the current subject.
                        authorSearchParameters.Add("AuthorName", subject.Consulting5Name); 
                        authorSearchParameters.Add("ID", subject.Consulting5ID);
                        authorSearchParameters.Add("AlternateID", subject.Consulting5AlternateID);
                        authorSearchParameters.Add("pkField", "75");
                        break;
                    case "DA":
                        // Gets the name of the DictatingAuthor for the current subject.
                        authorSearchParameters.Add("AuthorName", job.AuthorName); 
                        authorSearchParameters.Add("ID", job.AuthorID);
                        authorSearchParameters.Add("AlternateID", null);
                        authorSearchParameters.Add("pkField", "4");
                        break;
                    case "RD":
                        // Gets the name of the ReferringDoctor for the current subject.
                        authorSearchParameters.Add("AuthorName", subject.ReferringName);
                        authorSearchParameters.Add("ID", subject.ReferringID);
                        authorSearchParameters.Add("AlternateID", subject.ReferringAlternateID);
                        authorSearchParameters.Add("pkField", "60");
                        break;
                }
            }
            return authorSearchParameters;
        }

        /// <summary>
        /// Returns the correct field delimetered field name no matter what the case format it in. 
        /// <example>Converts '1' to <!1!></example>
        /// </summary>
        /// <param name="displayText">The case sensitive field name of the field in this format the field name is the index value from the AuthoredItemBuilder</param>
        /// <returns>The field name with delimiters.</returns>
        public static string AddFieldDelimiters(string displayText)
        {
            // No caption or section sign is added, so GetFieldData returns null for this form and
            // FormatTextWithFields leaves it in place.
            return string.Format("{0}{1}{2}", FieldHelper.Constants.StartFieldDelimiter, displayText, FieldHelper.Constants.EndFieldDelimiter);
        }

        /// <summary>
        /// Returns the correct Format typefor the field based on the tags in the field.
        /// </summary>
        /// <param name="theTag">the field tag/value</param>
        /// <returns>A string containing the field's format type (uppercase, lowercase, camel case, none etc..)</returns>
        public static FieldFormat ExtractFormatFromTag(ref string theTag)
        {
            string formatTag = "";
            if (theTag.ToLower().Contains(FieldHelper.Constants.FormatUppercase.ToLower()))
            {
                int startIndex = theTag.IndexOf(FieldHelper.Constants.FormatUppercase, StringComparison.OrdinalIgnoreCase);
                formatTag = theTag.Substring(startIndex, FieldHelper.Constants.FormatUppercase.Length);
                theTag = theTag.Remove(startIndex, formatTag.Length);
            }
            if (theTag.ToLower().Contains(FieldHelper.Constants.FormatLowercase.ToLower()))
            {
                int startIndex = theTag.IndexOf(FieldHelper.Constants.FormatLowercase, StringComparison.OrdinalIgnoreCase);
                // All three cuts use the upper-case marker length, which matches the other two
                // markers since each is four characters long.
                formatTag = theTag.Substring(startIndex, FieldHelper.Constants.FormatUppercase.Length);
                theTag = theTag.Remove(startIndex, formatTag.Length);
            }

            // All markers present are removed from the tag; when more than one is present, the
            // last one found sets the format, and title case is checked last.
            if (theTag.ToLower().Contains(FieldHelper.Constants.FormatTitlecase.ToLower()))
            {
                int startIndex = theTag.IndexOf(FieldHelper.Constants.FormatTitlecase, StringComparison.OrdinalIgnoreCase);
                formatTag = theTag.Substring(startIndex, FieldHelper.Constants.FormatUppercase.Length);
                theTag = theTag.Remove(startIndex, formatTag.Length);
            }

            // For "<![U:]NAME§{S:LastName}!>" the tag becomes "<!NAME§{S:LastName}!>" and the
            // result is UpperCase.
            if (formatTag.ToLower().Contains(FieldHelper.Constants.FormatUppercase.ToLower()))
            {
                return FieldFormat.UpperCase;
            }
            else if (formatTag.ToLower().Contains(FieldHelper.Constants.FormatTitlecase.ToLower()))
            {
                return FieldFormat.TitleCase;
            }
            else if (formatTag.ToLower().Contains(FieldHelper.Constants.FormatLowercase.ToLower()))
            {
                return FieldFormat.LowerCase;
            }

            return FieldFormat.None;
        }

        /// <summary>
        /// Converts the supplied string representation to the format the enumerated type supplied.
        /// </summary>
        /// <param name="value">The string value to convert to the specified type.</param>
        /// <param name="format">The type which indicates which case you want the value returned as.</param>
        /// <returns>Returns a string version of the value that was passed.</returns>
        public static string FormatValue(string value, FieldFormat format)
        {
            switch (format)
            {
                case FieldFormat.UpperCase:
                    // value must not be null for any format other than None.
                    return value.ToUpper();

                case FieldFormat.LowerCase:
                    return value.ToLower();

                case FieldFormat.TitleCase:
                    {
                        // Title case follows the current UI culture, while dates elsewhere use the
                        // current culture.
                        TextInfo cultInfo = Thread.CurrentThread.CurrentUICulture.TextInfo;
                        // Words are split on single spaces and rejoined with one space, so runs of
                        // spaces collapse and leading and trailing spaces are lost. Each word is
                        // lowered first, so "mcDONALD" becomes "Mcdonald".
                        string[] rawValues = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        value = "";
                        foreach (string rawValue in rawValues)
                        {
                            string tempValue = cultInfo.ToTitleCase(rawValue.ToLower());
                            value += tempValue + " ";
                        }
                        value = value.TrimEnd();
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            return value;
        }

        /// <summary>
        /// Indexes the "<!" and "!>" string tags in a provided RTF and then uses the supplied Job bag object
        /// to extract the value of the field associated for each tag in the rtf string.  
        /// </summary>
        /// <param name="RTFText">String containing RTF including "dynamic tags".</param>
        /// <returns>An RTF string with the metatabs replaced.</returns>
        public static string FormatTextWithFields(string RTFText, JobBag Job)
        {
            string returnString = string.Empty;
            // The RichTextBox is used only to turn RTF into plain text; the result holds no RTF
            // formatting, so tags are found in the visible text and not across RTF control words.
            RichTextBox rtb = new RichTextBox();

            rtb.Rtf = RTFText;
            returnString = rtb.Text;
            rtb.Dispose();
            FieldFormat fieldFormat = FieldFormat.None;
            // Tags before this position could not be parsed and stay in the text.
            int searchStart = 0;

            try
            {
                // Find the start tag
                int startTag = returnString.IndexOf(Constants.StartFieldDelimiter);
                // find the end tag
                int endTag = returnString.IndexOf(Constants.EndFieldDelimiter);

                // The outer check only decides whether any tag exists; the loop re-reads both
                // positions from the rewritten text after each pass, so each pass sees the text as
                // changed by the previous replacement.
                if (startTag >= 0 && endTag > startTag)
                {
                    while (startTag >= 0 && endTag > startTag)
                    {
                        // get the entire tag
                        string fieldTag = returnString.Substring(startTag, endTag + Constants.EndFieldDelimiter.Length - startTag);
                        // origTag keeps the exact text as found, format marker included, because
                        // ExtractFormatFromTag strips the marker from fieldTag and the replacement
                        // must match the text still present.
                        string origTag = returnString.Substring(startTag, endTag + Constants.EndFieldDelimiter.Length - startTag);
                        // The test runs on the whole text, not on the cut tag, so within this loop
                        // it is reached only if no start delimiter remains; in that case the
                        // window is shifted left by one character.
                        if (returnString.IndexOf(Constants.StartFieldDelimiter) == -1)
                        {
                            startTag--;
                            endTag--;

                            if (startTag >= 0 && endTag > startTag)
                            {
                                fieldTag = returnString.Substring(startTag, endTag + Constants.EndFieldDelimiter.Length - startTag);
                            }
                        }

                        fieldFormat = ExtractFormatFromTag(ref fieldTag);

                        FieldData field = FieldHelper.GetFieldData(fieldTag);

                        if (field != null)
                        {
                            // A field with no value merges as empty text, whatever its format.
                            var fieldValue = FieldHelper.GetFieldValue(field, Job);
                            if (fieldValue == null)
                            {
                                fieldValue = string.Empty;
                            }
                            fieldValue = FormatValue(fieldValue, fieldFormat);

                            // Replace swaps every copy of the same tag at once, so repeated tags
                            // are filled in a single pass with one lookup.
                            returnString = returnString.Replace(origTag, fieldValue);
                        }
                        else
                        {
                            // A tag whose FieldData cannot be built is left in place and the
                            // search goes on after it.
                            searchStart = endTag + Constants.EndFieldDelimiter.Length;
                        }

                        // The loop ends when no start delimiter precedes an end delimiter.
                        startTag = returnString.IndexOf(Constants.StartFieldDelimiter, searchStart);
                        endTag = returnString.IndexOf(Constants.EndFieldDelimiter, searchStart);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString(), new object[] { ex });
            }

            return returnString;
        }

        /// <summary>
        /// Remove the field-protection from the data-tag fields.
        /// </summary>
        /// <param name="rtfText">The actual Rtf data string.</param>
        /// <returns>rtf text with the field protect codes removed.</returns>
        public static string RemoveFieldProtectedBackgroundColor(string rtfText)
        {
            // Find the tag background color and then remove the background color
            RichTextBox rtb = new RichTextBox();
            rtb.Rtf = rtfText;
            string startTag = Constants.StartFieldDelimiter;
            string endTag = Constants.EndFieldDelimiter;
            try
            {
                // The selection is reset to the start before the search so later Select calls are
                // the only thing setting the range.
                rtb.Select(0, 0);
                // Find the start tag
                int start = rtb.Text.IndexOf(startTag);
                // find the end tag
                int end = rtb.Text.IndexOf(endTag);

                if (start >= 0 && end > start)
                {
                    while (start >= 0 && end > start)
                    {
                        // get the entire tag
                        rtb.Select(start, end + endTag.Length - start);

                        // A selection that does not hold the start delimiter is widened one
                        // character to the left and tried again, once only.
                        if (rtb.SelectedText.IndexOf(Constants.StartFieldDelimiter) == -1)
                        {
                            start--;
                            end--;
                            if (start >= 0 && end > start)
                            {
                                rtb.Select(start, end + endTag.Length - start);
                            }
                        }

                        // Protection is turned off so the background colour can be changed, then
                        // set back, so the tag stays protected and only its highlight is removed.
                        rtb.SelectionProtected = false;
                        rtb.SelectionBackColor = SystemColors.Window;
                        rtb.SelectionProtected = true;
                        // Unlike FormatTextWithFields, the search continues after the current end,
                        // since the text itself is not changed here and restarting at 0 would find
                        // the same tag again.
                        start = rtb.Text.IndexOf(startTag, end + endTag.Length);
                        // Both searches start from the old end, so start and end advance as a
                        // pair; a stray end delimiter with no start before it makes end less than
                        // or equal to start and stops the loop.
                        end = rtb.Text.IndexOf(endTag, end + endTag.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
                rtb.Dispose();
                // On failure the untouched input RTF is returned, not a partly changed one.
                return rtfText;
            }

            string resultRtf = rtb.Rtf;
            rtb.Dispose();
            return resultRtf;
        }

        /// <summary>
        /// Converts a birthdate into a string representing an age.
        /// </summary>
        /// <param name="dateOfBirth">The subject's birthdate.</param>
        /// <returns>The age as text.</returns>
        public static string ToAgeString(DateTime dateOfBirth)
        {
            string returnValue = string.Empty;
            // DateTime.MinValue means no date of birth, and empty text is returned.
            if (dateOfBirth > DateTime.MinValue)
            {
                DateTime currentDate = DateTime.Now;
                int months = currentDate.Month - dateOfBirth.Month;
                int years = currentDate.Year - dateOfBirth.Year;
                // A month is counted only once the day of month is reached. Born 20 January, on 10
                // March: 2 months minus 1 gives 1 month.
                if (currentDate.Day < dateOfBirth.Day)
                {
                    months--;
                }

                if (months < 0)
                {
                    years--;
                    months += 12;
                }

                // The days left over after the whole months. Born 20 January, on 10 March: 20
                // January plus 1 month is 20 February, so 18 days.
                int days = (currentDate - (dateOfBirth.AddMonths((years * 12) + months))).Days;

                switch (years)
                {
                    case 0:
                        // Under one year the age is shown in days below one month, and as months
                        // and weeks from one month on. Born 20 January, on 10 March this gives 1
                        // month and 2 weeks.
                        if (months < 1)
                        {
                            returnValue = string.Format("{0} {1}", days, Resource.DaysAbbr);
                            break;
                        }
                        else
                        {
                            int weeks = 0;
                            if (days >= 7)
                            {
                                weeks = days / 7;
                            }

                            if (weeks > 0)
                            {
                                returnValue = string.Format("{0} {1} {2} {3}", months, Resource.MonthsAbbr, weeks, Resource.WeeksAbbr);
                                break;
                            }

                            returnValue = string.Format("{0} {1}", months, Resource.MonthsAbbr);
                            break;
                        }
                    // From one to four years, whole months are also shown. Born 15 May 2018 and
                    // seen on 20 August 2020, the age is 2 years 3 months.
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        if (months > 0)
                        {
                            returnValue = string.Format("{0} {1} {2} {3}", years, Resource.YearsAbbr, months, Resource.MonthsAbbr);
                            break;
                        }

                        returnValue = string.Format("{0} {1}", years, Resource.YearsAbbr);
                        break;
                    // From five years on, only whole years are shown.
                    default:
                        returnValue = string.Format("{0} {1}", years, Resource.YearsAbbr);
                        break;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// This Method converts the specific TableItem into the correct value
        /// </summary>
        /// <param name="displayText">The display Text.</param>
        /// <param name="style">The rendering style.</param>
        /// <param name="period">The period.</param>
        /// <param name="deactivate">If the item should be deactivated.</param>
        /// <param name="mandatoryCustomSelection">If this item requires custom selection.</param>
        /// <returns>The correct format for a table item.</returns>
        public static string ConvertTableItem(string displayText, SectionBag.TableRenderingStyles style, int period, bool deactivate, bool mandatoryCustomSelection)
        {
            // The style is written as its integer value and the bools as True or False. For a
            // displayText of "Vitals", style 1, period 7 and two false flags this gives
            // "{T:Vitals(1,7,False,False)}".
            return '{' + "T" + ":" + displayText + "(" + Convert.ToInt32(style) + "," + period + "," + deactivate + "," + mandatoryCustomSelection + ")" + '}';
        }

        /// <summary>
        /// This Method converts the specific TableColumnItem into the correct value
        /// </summary>
        /// <param name="displayText">The display Text.</param>
        /// <param name="style">The rendering style.</param>
        /// <param name="period">The period.</param>
        /// <param name="deactivate">If the item should be deactivated.</param>
        /// <param name="mandatoryCustomSelection">If this item requires custom selection.</param>
        /// <returns>The correct format for a table item.</returns>
        public static string ConvertTableColumnItem(string displayText, SectionBag.ColumnRenderingStyles style, int period, bool deactivate, bool mandatoryCustomSelection)
        {
            // displayText must be "Table.Column"; only the column part is kept, and text with no
            // dot throws.
            return '{' + "D" + ":" + displayText.Split('.')[1] + "(" + Convert.ToInt32(style) + "," + period + "," + deactivate + "," + mandatoryCustomSelection + ")" + '}';
        }


        /// <summary>
        /// This method converts all the items in the order selecting value to the specified format.
        /// </summary>
        /// <param name="itemValue">The item value.</param>
        /// <returns>A delimited value for the field giving the class and property comprising the field. </returns>
        public static string ConvertFieldItem(object itemValue)
        {
            PropertyInfo propertyInfo = null;
            propertyInfo = itemValue as PropertyInfo;
            // The class letter is the first letter of the reflected type name. itemValue must be a
            // PropertyInfo; any other object gives null here and throws.
            return "{" + propertyInfo.ReflectedType.Name[0] + Constants.TypePropertySplitterDelimiter + propertyInfo.Name + '}';
        }

        /// <summary>
        /// This method converts all the author field values to the specified format.
        /// </summary>
        /// <param name="field">The fieldDefinitionBag object.</param>
        /// <returns>A delimited value for the field giving the class and property comprising the field. </returns>
        public static string ConvertAuthorColumnItem(FieldDefinitionBag field)
        {
            // DatabaseFieldName already holds the ":TAG" author suffix, so the result reads like
            // "{A:cTitle:ATD}", which GetFieldData splits into class, property and author type.
            return '{' + FieldHelper.Constants.AuthorPrefix + Constants.TypePropertySplitterDelimiter + field.DatabaseFieldName + '}';
        }

        /// <summary>
        /// This method converts all the transcript field values to the specified format.
        /// </summary>
        /// <param name="field">The fieldDefinitionBag object.</param>
        /// <returns>A delimited value for the field giving the class and property comprising the field. </returns>
        public static string ConvertTranscriptColumnItem(FieldDefinitionBag field)
        {
            return '{' + FieldHelper.Constants.TranscriptPrefix + Constants.TypePropertySplitterDelimiter + field.DatabaseFieldName + '}';
        }

        /// <summary>
        /// This method converts all the items in outside the norm of Demographic, Jobs, and author fields values.
        /// </summary>
        /// <param name="otherField">A metatag value.</param>
        /// <returns>A delimited value for the field giving the class and property comprising the field. </returns>
        public static string ConvertOtherFieldItem(string otherField)
        {
            // Only the column part after the dot is kept; the table name is not stored in the tag.
            return "{" + 'O' + Constants.TypePropertySplitterDelimiter + otherField.Split('.')[1] + '}';
        }

        /// <summary>
        /// This method converts all the items in Fields that contain a date.
        /// </summary>
        /// <param name="dateTimeField">A metatag value.</param>
        /// <returns>A delimited value for the field giving the class and property comprising the field. </returns>
        public static string ConvertDataTimeFieldItem(string dateTimeField)
        {
            return "{" + 'J' + Constants.TypePropertySplitterDelimiter + dateTimeField + '}';
        }

        /// <summary>
        /// Converts the display name and the tag into the correct form to include for the language files
        /// </summary>
        /// <param name="displayText">The displayed value.</param>
        /// <param name="tag">The unique tag.</param>
        /// <returns>A secured caption, tag to insert into text.</returns>
        public static string ConvertToMetatag(string displayText, string tag)
        {
            // The caption is upper-cased before the section sign; GetFieldData uses it as
            // FieldName, which counter fields look up as a SubjectBag property name.
            return string.Format("{0}{1}{2}{3}{4}", FieldHelper.Constants.StartFieldDelimiter, displayText.ToUpper(), FieldHelper.Constants.CaptionTagSplitterDelimiter, tag, FieldHelper.Constants.EndFieldDelimiter);
        }
    }
}
