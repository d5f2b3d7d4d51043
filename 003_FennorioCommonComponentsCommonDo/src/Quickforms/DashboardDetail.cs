/*
 * Describes a dashboard detail entry that is edited in a property grid. It holds a column picked
 * from a shared list of names and a value whose localized yes/no words are stored as boolean
 * strings. ColumnNamesConverter supplies the column drop-down from a static list that must be
 * filled before editing. The Localizable attributes turn XmlAttributeName members into resource
 * keys for display names and descriptions. LocalizableEnumConverter maps enum members to and from
 * their localized descriptions and falls back to member names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using Fennorio.CommonComponents.CommonDomain.Properties;


namespace Fennorio.CommonComponents.CommonDomain.Quickforms
{
	[Serializable]
	public class DashboardDetail
	{
		private string column;
		private string columnValue;
		private string value;

		public DashboardDetail()
		{
		}

		/// <summary>
		/// The drop-down comes from ColumnNamesConverter, so the names last placed in its static
		/// list are the ones offered here.
		/// </summary>
		[TypeConverter(typeof(ColumnNamesConverter))]
		[LocalizableDisplayName(XmlAttributeName.Column)]
		[LocalizableDescription(XmlAttributeName.Column)]
		public string Column
		{
			get { return column; }
			set { column = value; }
		}

		[Browsable(false)]
		public string ColumnValue
		{
			get { return columnValue; }
			set { columnValue = value; }
		}

		[LocalizableDisplayName(XmlAttributeName.Value)]
		[LocalizableDescription(XmlAttributeName.Value)]
		public string Value
		{
			get { return value; }
			// The comparison trims and lowercases, so " OUI " sets ColumnValue to "True" while
			// Value keeps " OUI "; unmatched text such as "Maybe" is copied to ColumnValue
			// unchanged.
			set
			{
				//Needed to store the correct boolean string value inside the XML file
				if (value.ToLower().Trim() == "Yes".ToLower() || value.ToLower().Trim() == "Oui".ToLower() || value.ToLower().Trim() == "Ja".ToLower())
				{
					columnValue = bool.TrueString;
				}
				else if (value.ToLower().Trim() == "No".ToLower() || value.ToLower().Trim() == "Non".ToLower() || value.ToLower().Trim() == "Nein".ToLower())
				{
					columnValue = bool.FalseString;
				}
				else
				{
					columnValue = value;
				}
				this.value = value;
			}
		}

		/// <summary>
		/// Both overrides keep the inherited reference semantics, so two details with equal fields
		/// still count as different objects.
		/// </summary>
		public override bool Equals(object obj)
		{
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return Resource.DashboardDetail;
		}
	}

	public class ColumnNamesConverter : StringConverter
	{
		/// <summary>
		/// Static, so every converter instance shares one list, and replacing it through
		/// ColumnNames affects every later drop-down.
		/// </summary>
		static List<string> columnNames = new List<string>();

		public ColumnNamesConverter()
		{
		}

		public static List<string> ColumnNames
		{
			get { return columnNames; }
			set { columnNames = value; }
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(columnNames);
		}

		/// <summary>
		/// False lets the user type a column name that is not in the list.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return false;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
	}

	public class LocalizableDisplayNameAttribute : DisplayNameAttribute
	{
		/// <summary>
		/// The resource key is the enum member name, so XmlAttributeName.Column gives the key
		/// "Column"; a missing key makes DisplayName return null.
		/// </summary>
		public LocalizableDisplayNameAttribute(XmlAttributeName propertyName)
			: base(propertyName.ToString())
		{
		}

		public override string DisplayName
		{
			get
			{
				return Resource.ResourceManager.GetString(base.DisplayName);
			}
		}
	}

	public class LocalizableDescriptionAttribute : DescriptionAttribute
	{
		const string suffix = "Description";

		/// <summary>
		/// The key is the member name plus the suffix, so Column looks up "ColumnDescription".
		/// </summary>
		public LocalizableDescriptionAttribute(XmlAttributeName propertyName)
			: base(propertyName.ToString() + suffix)
		{
		}

		public override string Description
		{
			get
			{
				return Resource.ResourceManager.GetString(base.Description);
			}
		}
	}

	public class LocalizableEnumAttribute : DescriptionAttribute
	{
		public LocalizableEnumAttribute(string resourceKey) : base(resourceKey) {}

		/// <summary>
		/// Unlike the two attributes above, a missing or empty resource falls back to the raw key.
		/// </summary>
		public override String Description
		{
			get
			{
				String displayName = Resource.ResourceManager.GetString(base.Description);

                return string.IsNullOrEmpty(displayName)
                    ? base.Description
                    : displayName;
			}
		}
	}

	public class LocalizableEnumConverter<T> : EnumConverter
		where T: struct, IConvertible
	{
		public LocalizableEnumConverter() : base(typeof(T)) {}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value,
										 Type destType)
		{
		    try
		    {
                // A value that is not a defined member makes GetName return null, and the
                // exception that follows lands in the catch, which returns ToString.
                LocalizableEnumAttribute attribute = (LocalizableEnumAttribute)Attribute.GetCustomAttribute(typeof(T).GetField(Enum.GetName(typeof(T), value)), typeof(LocalizableEnumAttribute));

                return attribute != null ? attribute.Description : value.ToString();
		    }
		    catch
		    {
                return value.ToString();
		    }
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(string);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			object result = null;

			try
			{
				foreach (var field in typeof(T).GetFields())
				{
					LocalizableEnumAttribute attribute = (LocalizableEnumAttribute)Attribute.GetCustomAttribute(field, typeof(LocalizableEnumAttribute));
					// The first field found whose localized description equals the text exactly
					// wins; fields without the attribute are skipped.
					if (attribute != null && (string)value == attribute.Description)
					{
						result = Enum.Parse(typeof(T), field.Name);
						break;
					}
				}

				if (result == null)
				{
					// Otherwise the text is parsed as a member name; a failure here is swallowed
					// and null is returned.
					result = Enum.Parse(typeof(T), (string)value);
				}
			}
			catch { }

			return result;
		}
	}
}
