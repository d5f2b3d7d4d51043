using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Xml.Serialization;
using Fennorio.CommonComponents.CommonDomain.Helpers;
using Fennorio.CommonComponents.CommonDomain.Interfaces;
using System.Reflection;
using System.Data;
using System.IO;
using System.Diagnostics;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects     
{
    /// <summary>
    /// The base class for all BObject implementations
    /// </summary>
    [DataContract]
    [CLSCompliant(true)]

    public class BagBase : CustomPropertyDescriptor
    {
        #region Static Members

        /// <summary>
        /// Table and column names used by SerializeMappings and DeserializeMappings; both must
        /// agree for a saved mapping file to load again.
        /// </summary>
        private const string MappingsTable = "Mappings";
        private const string TypeColumn = "Type";
        private const string ColumnNameColumn = "ColumnName";
        private const string PropertyNameColumn = "PropertyName";

        /// <summary>
        /// Mappings between data columns and bag properties
        /// </summary>
        /// <remarks>
        /// Mappings are stored by type name. An example: MappingType BeingMapped and mapped properties.
        /// </remarks>
        private static Dictionary<string, TypeMapping> Mappings;

        /// <summary>
        /// True once any type has at least one mapping; this says nothing about whether a
        /// particular type is mapped.
        /// </summary>
        public static bool MappingsLoaded
        {
            get { return Mappings.Count > 0;}
        }

        /// <summary>
        /// Replaces the whole mapping store, dropping every mapping loaded so far.
        /// </summary>
        public static void Initialize()
        {
            Mappings = new Dictionary<string, TypeMapping>();
        }

        static BagBase()
        {
            Initialize();
        }

        /// <summary>
        /// Reverse lookup a DataColumn name using a type property name
        /// </summary>
        /// <param name="property"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string ReverseLookup(string property, Type type)
        {
            TypeMapping mapping;
            // Mappings are keyed by the short type name, so two types with the same name in
            // different namespaces share one mapping.
            if (Mappings.TryGetValue(type.Name, out mapping))
            {
                IEnumerable<KeyValuePair<string, string>> properties = (from m in mapping.Columns
                                                                        where m.Value == property
                                                                        select m);
                if (properties.Any())
                {
                    // Because AddColumnMapping rejects a second column for the same property, at
                    // most one match exists.
                    return properties.ElementAt(0).Key;
                }
            }
            // An empty string means there is no mapping, either because the type is unmapped or
            // because no column maps to the property.
            return string.Empty;
        }

        /// <summary>
        /// Returns the property mapped to a column of a type. If none exists it returns an empty string
        /// </summary>
        /// <param name="columnName">Name of the column</param>
        /// <param name="type">Type to check the mapping for</param>
        /// <returns></returns>
        public static string GetColumnMapping(string columnName, Type type)
        {
            string mappingValue = string.Empty;
            TypeMapping mapping;
            if (Mappings.TryGetValue(type.Name, out mapping))
            {
                string propertyValue;
                if (mapping.Columns.TryGetValue(columnName, out propertyValue))
                {
                    mappingValue = propertyValue;
                }
            }
            return mappingValue;
        }

        /// <summary>
        /// Allows a user to add a column name mapping
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="property"></param>
        /// <param name="type"></param>
        public static void AddColumnMapping(string columnName, string property, Type type)
        {
            AddColumnMapping(type.Name, columnName, property);
        }

        /// <summary>
        /// The first mapping wins: a repeated column, or a second column aimed at a property
        /// already taken, is traced and ignored. This keeps the column-to-property lookup
        /// one-to-one in both directions.
        /// </summary>
        public static void AddColumnMapping(string type, string columnName, string property)
        {
            if (!Mappings.ContainsKey(type))
            {
                Mappings.Add(type, new TypeMapping() { Type = type });
            }
            TypeMapping mapping = Mappings[type];
            if (!mapping.Columns.ContainsKey(columnName))
            {
                string propertyString = property.ToString();
                if (mapping.Columns.Values.Contains(propertyString))
                {
                    // Multiple column names mapped to the same property.
                    Trace.TraceError("There are multiple mappings on type {0} to property {2}. The mapping from column {1} has been ignored.", type, columnName, property);
                }
                else
                {
                    mapping.Columns.Add(columnName, propertyString);
                }
            }
            else
            {
                // Multiple mappings from a column to one or more properties.
                Trace.TraceError("There are multiple mappings on type {0} for column {1}. The mapping to property {2} has been ignored.", type, columnName, property);
            }
        }

        public static List<T> GetBags<T>(DataTable table) where T : BagBase
        {
            return ConvertTableToBags<T>(table);
        }

        public static T GetBag<T>(DataRow row) where T : BagBase
        {
            return ConvertRowToBag<T>(row);
        }

        #endregion

        /// <summary>
        /// The ability to make any bag a flexible bag with properties not defined by the class.
        /// </summary>
        [DataMember]
        [Category("Subject Information")]
        [Browsable(false)]
        [XmlIgnore()]
        public Dictionary<string,string> OtherInformation { get; set; }

        /// <summary>
        /// Converts a table into a List of Bags
        /// </summary>
        /// <typeparam name="T">Type of the Bag</typeparam>
        /// <param name="table">The DataTable containing the data</param>
        /// <returns>A list of BagBase T</returns>
        protected static List<T> ConvertTableToBags<T>(DataTable table) where T : BagBase
        {
            List<T> subjectBags = new List<T>();
            // With no mapping registered for T, every column goes to OtherInformation, as in the
            // single-row path.
            TypeMapping mapping;
            Mappings.TryGetValue(typeof(T).Name, out mapping);
            foreach (DataRow row in table.Rows)
            {
                subjectBags.Add(ConvertRowToBag<T>(row, mapping));               
            }
            return subjectBags;
        }

        /// <summary>
        /// Converts a Row into a Bag
        /// </summary>
        /// <typeparam name="T">Type of the Bag to be returned</typeparam>
        /// <param name="row">DataRow containing the values</param>
        /// <returns>Filled in BagBase T</returns>
        protected static T ConvertRowToBag<T>(DataRow row) where T : BagBase
        {
            return ConvertRowToBag<T>(row, null);
        }

        /// <summary>
        /// Converts a Row into a Bag
        /// </summary>
        /// <typeparam name="T">Type of the Bag to be returned</typeparam>
        /// <param name="row">DataRow containing the values</param>
        /// <returns>Filled in BagBase T</returns>
        protected static T ConvertRowToBag<T>(DataRow row, TypeMapping mapping) where T : BagBase
        {
            Type objectType = typeof(T);
            // T needs a public parameterless constructor for Activator.CreateInstance.
            T row_result = Activator.CreateInstance(objectType) as T; ;
            // Replace the stock column names with the
            // ones being used by the provider
            if (mapping == null)
            {
                Mappings.TryGetValue(objectType.Name, out mapping);
            }
            foreach (DataColumn column in row.Table.Columns)
            {
                string columnName;
                // A column with no mapping, or no mapping for the type at all, is stored as text
                // in OtherInformation instead.
                if (mapping != null && mapping.Columns.TryGetValue(column.ColumnName, out columnName))
                {
                    PropertyInfo property = objectType.GetProperty(columnName);
                    // A mapped property name that does not exist on the type is skipped silently,
                    // so its value is lost.
                    if (property != null)
                    {
                        if(!row.IsNull(column))
                        {
                            // A nullable property takes its underlying type, enums included.
                            Type propertyType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                            // Check if the data column is an enum type, the user may have defined
                            // a custom enum and it might be a valid enum value, needs to be converted to a
                            // valid integer value since you cannot cast an object type to an Enum (as is)
                            if (propertyType.BaseType != null && propertyType.BaseType == typeof(System.Enum))
                            {

								// This is required for some data providers, because some of the enums updates in the sp's are base on ints
								// but they read back a string, so as of now the only way to convert two characters to short is to using the
								// ToChart method.  If we need to add more datatypes for casting, we need to do a switch statement here.
								if (column.DataType != typeof(string))
								{
									// Non-string columns are converted straight to the enum's
									// underlying value, so the database holds the numeric value.
									property.SetValue(row_result, System.Enum.ToObject(propertyType, row[column]), null);
								}
								else
								{
									// String columns are expected to hold a single character; its
									// character code becomes the enum value. Convert.ToChar throws
									// on a longer string.
									property.SetValue(row_result, System.Enum.ToObject(propertyType, Convert.ToChar(row[column])), null);
								}
                            }
                            else if (property.PropertyType == typeof(DateTime?))
                            {
                                // Nullable types are cast directly because Convert.ChangeType does
                                // not handle Nullable<T>; the column must already hold the exact
                                // boxed type.
                                property.SetValue(row_result, (DateTime?)row[column], null);
                            }
                            else if (property.PropertyType == typeof(bool?))
                            {
                                property.SetValue(row_result, (bool?)row[column], null);
                            }
                            else
                            {
                                // Convert.ChangeType throws when the stored value cannot be
                                // converted to the property type.
                                property.SetValue(row_result, Convert.ChangeType(row[column], propertyType), null);
                            }
                        }
                        else
                        {
                            // Make sure the string properties dont get 0 assigned automatically...
                            if (property.PropertyType == typeof(string))
                            {
                                // Null string columns become an empty string, while other
                                // non-nullable types keep their default value.
                                property.SetValue(row_result, String.Empty, null);
                            }
                        }
                    }
                }
                else
                {
                    if ( row_result.OtherInformation == null )
                        row_result.OtherInformation = new Dictionary<string,string>();

                    // Dictionary.Add throws on a duplicate key; column names within one DataTable
                    // are unique, so this holds per row.
                    row_result.OtherInformation.Add( column.ColumnName ,!row.IsNull(column) ? row[column].ToString() : String.Empty);
                }
            }
            return row_result;
        }

        /// <summary>
        /// Copies values from an existing object
        /// </summary>
        /// <param name="original">The original object to copy from</param>
        public virtual void Copy(object original)
        {
            if (original == null)
            {
                return;
            }

            // Reads each property of this type from the original, so the original must have every
            // one of those properties, or GetValue throws.
            foreach (PropertyInfo pi in GetType().GetProperties())
            {
                // Only copy and load writable properties
                if (pi.CanWrite)
                {
                    // Copy the property
                    pi.SetValue(this, pi.GetValue(original, null), null);
                }
            }
        }

        /// <summary>
        /// Flags two objects as being the same if they are of the same type and have the same hash code
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != GetType())
            {
                return false;
            }
            // Relies on GetHashCode, which here is the inherited hash, so equality is only as
            // strong as that base hash.
            return this.GetHashCode() == obj.GetHashCode();
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Writes one row for each type, column and property triple, with the schema included so
        /// DeserializeMappings can read the table back.
        /// </summary>
        public static byte[] SerializeMappings()
        {
            byte[] serializedDescription = null;
            using (MemoryStream stream = new MemoryStream())
            {
                DataTable table = new DataTable(MappingsTable);
                table.Columns.Add(TypeColumn, typeof(string));
                table.Columns.Add(ColumnNameColumn, typeof(string));
                table.Columns.Add(PropertyNameColumn, typeof(string));
                foreach (TypeMapping mapping in Mappings.Values)
                {
                    foreach (KeyValuePair<string, string> columns in mapping.Columns)
                    {
                        table.Rows.Add(mapping.Type, columns.Key, columns.Value);
                    }
                }
                table.WriteXml(stream, XmlWriteMode.WriteSchema);
                serializedDescription = stream.ToArray();

            }
            return serializedDescription;
        }

        /// <summary>
        /// Rows are added through AddColumnMapping, so duplicates are ignored and existing mappings
        /// are kept. A bad row is traced and skipped without stopping the load.
        /// </summary>
        public static void DeserializeMappings(byte[] serializedMappings)
        {
            if (serializedMappings != null)
            {
                using (MemoryStream stream = new MemoryStream(serializedMappings))
                {
                    DataTable mappingTable = new DataTable(MappingsTable);
                    mappingTable.ReadXml(stream);
                    foreach (DataRow row in mappingTable.Rows)
                    {
                        try
                        {
                            string type = row[TypeColumn].ToString();
                            string columnName = row[ColumnNameColumn].ToString();
                            string property = row[PropertyNameColumn].ToString();
                            AddColumnMapping(type, columnName, property);
                        }
                        catch (Exception ex)
                        {

                            Trace.TraceError("There was a problem adding a mapping. Please verify that the mappings file is valid and complete: {0}", ex.ToString());
                        }
                    }
                }
            }
        }
    }
}
