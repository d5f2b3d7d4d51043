/*
 * Builds and reads a fixed-layout header of thirty text fields. Each field is stored as
 * single-byte characters, padded with NUL to its size, plus one more NUL for fields marked as
 * padded. The constructor sorts the field table by field identifier, which fixes both the byte
 * order and the list index the indexer relies on; it then computes the total length and sets the
 * version to "1.5". Values enter through the typed indexer or through SetStringValue, which parses
 * text into the field's type. Serialize writes every field in order, and Deserialize reads them
 * back through SetStringValue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Fennorio.CommonComponents.CommonDomain.WindowsMultimediaServices
{
	public class CSCWaveHeader1_5
	{
		public static class KnownConstants
		{
			/// <summary>
			/// Used to write DateTime fields and as the first parse attempt when reading them; it
			/// always yields 19 characters, the Date field size.
			/// </summary>
			public const string DateTimeFormat = "MM/dd/yyyy HH:mm:ss";
		}

		/// <summary>
		/// These sizes leave out the extra NUL byte that padded fields carry.
		/// </summary>
		private static class KnownFieldSizes
		{
			public const byte Version = 5;
			public const byte JobNumber = 6;
			public const byte SubjectId = 15;
			public const byte AuthorId = 6;
			public const byte AuthorName = 102;
			public const byte Date = 19;
			public const byte JobLength = 5;
			public const byte Priority = 1;
			public const byte ReportId = 5;
			public const byte ReportName = 50;
			public const byte DeptId = 3;
			public const byte DeptName = 50;
			public const byte FacilityId = 5;
			public const byte FacilityName = 50;
			public const byte TranId = 6;
			public const byte TranName = 42;
			public const byte AccessNumber = 16;
			public const byte AccountNumber = 16;
			public const byte RequisNumber = 16;
			public const byte Status = 1;
			public const byte StatusChar = 1;
			public const byte Comments = 64;
			public const byte SubjectName = 32;
			public const byte RouteId = 5;
			public const byte SubjectKey = 10;
		}

		//Per the latest 1.5 SIL spec, the field sizes are as follows:
		private List<FieldDefinition> headerDef = new List<FieldDefinition> {
			new FieldDefinition(KnownHeaderFields.Version, KnownFieldSizes.Version, true, typeof(string)),
			new FieldDefinition(KnownHeaderFields.JobNumber, KnownFieldSizes.JobNumber, true, typeof(int)),
			new FieldDefinition(KnownHeaderFields.SubjectId, KnownFieldSizes.SubjectId, true, typeof(string)),
			new FieldDefinition(KnownHeaderFields.AuthorId, KnownFieldSizes.AuthorId, true, typeof(string)),
			new FieldDefinition(KnownHeaderFields.AuthorName, KnownFieldSizes.AuthorName, true, typeof(string)),
			new FieldDefinition(KnownHeaderFields.SubjectName, KnownFieldSizes.SubjectName, true, typeof(string)),
			new FieldDefinition(KnownHeaderFields.DictStart, KnownFieldSizes.Date, true, typeof(DateTime)),
			new FieldDefinition(KnownHeaderFields.DictEnd, KnownFieldSizes.Date, true, typeof(DateTime)),
			new FieldDefinition(KnownHeaderFields.JobLength, KnownFieldSizes.JobLength, true, typeof(int)),
			new FieldDefinition(KnownHeaderFields.Priority, KnownFieldSizes.Priority, false, typeof(int)),
			new FieldDefinition(KnownHeaderFields.ReportId, KnownFieldSizes.ReportId, true, typeof(string)),
			new FieldDefinition(KnownHeaderFields.ReportName, KnownFieldSizes.ReportName, true, typeof(string)),
			new FieldDefinition(KnownHeaderFields.DeptId, KnownFieldSizes.DeptId, true, typeof(string)),
			new FieldDefinition(KnownHeaderFields.DeptName, KnownFieldSizes.DeptName, true, typeof(string)),
			new FieldDefinition(KnownHeaderFields.FacilityId, KnownFieldSizes.FacilityId, true, typeof(string)),
			new FieldDefinition(KnownHeaderFields.FacilityName, KnownFieldSizes.FacilityName, true, typeof(string)),
			new FieldDefinition(KnownHeaderFields.TranId, KnownFieldSizes.TranId, true, typeof(string)),
			new FieldDefinition(KnownHeaderFields.TranName, KnownFieldSizes.TranName, true, typeof(string)),
			new FieldDefinition(KnownHeaderFields.TranStart, KnownFieldSizes.Date, true, typeof(DateTime)),
			new FieldDefinition(KnownHeaderFields.TranEnd, KnownFieldSizes.Date, true, typeof(DateTime)),
			new FieldDefinition(KnownHeaderFields.VisitDate, KnownFieldSizes.Date, true, typeof(DateTime)),
			new FieldDefinition(KnownHeaderFields.AccessNumber, KnownFieldSizes.AccessNumber, true, typeof(string)),
			new FieldDefinition(KnownHeaderFields.AccountNumber, KnownFieldSizes.AccountNumber, true, typeof(string)),
			new FieldDefinition(KnownHeaderFields.RequisNumber, KnownFieldSizes.RequisNumber, true, typeof(string)),
			new FieldDefinition(KnownHeaderFields.Status, KnownFieldSizes.Status, false, typeof(int)),
			new FieldDefinition(KnownHeaderFields.StatusChar, KnownFieldSizes.StatusChar, false, typeof(string)),
			new FieldDefinition(KnownHeaderFields.Comments, KnownFieldSizes.Comments, true, typeof(string)),
			new FieldDefinition(KnownHeaderFields.DueBy, KnownFieldSizes.Date, true, typeof(DateTime)), 
			new FieldDefinition(KnownHeaderFields.RouteId, KnownFieldSizes.RouteId, true, typeof(string)),
			new FieldDefinition(KnownHeaderFields.SubjectKey, KnownFieldSizes.SubjectKey, true, typeof(int))
		};

		public readonly int Length;

		public CSCWaveHeader1_5()
		{
			// After sorting, headerDef[(byte)id] is the entry for id, and Serialize and
			// Deserialize walk the fields in identifier order.
			this.headerDef.Sort(new FieldDefinitionComparer());
			foreach (FieldDefinition f in this.headerDef)
			{
				// Length counts the extra byte of padded fields and, below, the final even-length
				// byte, as Serialize writes them from position 0.
				this.Length += f.size + (f.isPadded ? 1 : 0);
			}
			// Rounds up to even: the padded sizes of this table sum to 653, so Length becomes 654.
			this.Length += this.Length % 2;

			// Goes through the indexer, so it is type-checked and truncated like any other value.
			this[KnownHeaderFields.Version] = "1.5";
		}

		public bool Deserialize(BinaryReader reader)
		{
			bool retVal = true;

			// The single element defaults to '\0', so TrimEnd strips only NUL padding and keeps
			// trailing spaces.
			char[] trimChars = new char[1];
			try
			{
				string stringFieldValue;
				foreach (FieldDefinition fieldDef in this.headerDef)
				{
					stringFieldValue = new String(reader.ReadChars(fieldDef.size + (fieldDef.isPadded ? 1 : 0))).TrimEnd(trimChars);
					// All-NUL fields are skipped, so they keep the value already held, such as the
					// version set by the constructor.
					if (stringFieldValue.Length > 0)
					{
						SetStringValue(fieldDef.fieldId, stringFieldValue);
					}
				}
			}
			catch
			{
				// Any read or parse failure, including the ArgumentException from SetStringValue,
				// stops reading and yields false; fields read before the failure keep their new
				// values.
				retVal = false;
			}

			return retVal;
		}

		public int GetMaximumFieldLength(KnownHeaderFields field)
		{
			// Returns the size without the padded byte, the same limit GetValidSize enforces.
			return this.headerDef[(byte)field].size;
		}

		/// <summary>
		/// Strings are cut to the field size, and ints are cut by their decimal digits, so 1234567
		/// in a 6-byte field becomes 123456. DateTime values pass through unchanged.
		/// </summary>
		private static object GetValidSize(object genericValue, FieldDefinition fieldDef)
		{
			if (genericValue != null)
			{
				Type valType = genericValue.GetType();
				int actualLength = Math.Min(fieldDef.size, genericValue.ToString().Length);
				if (valType == typeof(string))
				{
					genericValue = ((string)genericValue).Substring(0, actualLength);
				}
				else if (valType == typeof(int))
				{
					genericValue = int.Parse(genericValue.ToString().Substring(0, actualLength));
				}
			}
			return genericValue;
		}

		private sealed class FieldDefinition
		{
			public readonly KnownHeaderFields fieldId;
			public readonly bool isPadded;
			public readonly byte size;
			public readonly Type type;
			/// <summary>
			/// Null until set; a null value is written as an all-NUL field.
			/// </summary>
			public object value;

			internal FieldDefinition(KnownHeaderFields fieldId,
										byte size,
										bool isPadded,
										Type type)
			{
				this.fieldId = fieldId;
				this.isPadded = isPadded;
				this.size = size;
				this.type = type;
				this.value = null;
			}
		}

		private sealed class FieldDefinitionComparer : System.Collections.Generic.IComparer<FieldDefinition>
		{
			#region IComparer<FieldDefinition> Members

			public int Compare(FieldDefinition fd1, FieldDefinition fd2)
			{
				// The difference of two byte values lies in -255..255, which is enough to order
				// them.
				return (byte)fd1.fieldId - (byte)fd2.fieldId;
			}

			#endregion
		}

		private static string MakeString(FieldDefinition fieldDef)
		{
			string retVal;
			if (fieldDef.value != null)
			{
				if (fieldDef.type == typeof(string))
				{
					retVal = ((string)fieldDef.value).ToString();
				}
				else if (fieldDef.type == typeof(DateTime))
				{
					retVal = ((DateTime)fieldDef.value).ToString(KnownConstants.DateTimeFormat, CultureInfo.InvariantCulture);
				}
				else if (fieldDef.type == typeof(int))
				{
					retVal = ((int)fieldDef.value).ToString();
				}
				else
				{
					throw new ArgumentException();
				}
			}
			else
			{
				retVal = string.Empty;
			}
			// Pads with NUL to the full slot, so "1.5" in the padded 5-byte Version field becomes
			// 3 characters plus 3 NULs.
			retVal = retVal.PadRight(fieldDef.size + (fieldDef.isPadded ? 1 : 0), '\0');

			return retVal;
		}

		public void Serialize(BinaryWriter writer)
		{
			string fieldValue;
			foreach (FieldDefinition fieldDef in this.headerDef)
			{
				fieldValue = MakeString(fieldDef) ?? string.Empty;

				// A value longer than its slot would shift every later field, so the write is
				// refused.
				if (fieldValue.Length <= fieldDef.size + (fieldDef.isPadded ? 1 : 0))
				{
					// ISO-8859-1 maps each char to one byte, so the byte count equals the padded
					// length.
					byte[] bytes = Encoding.GetEncoding("iso-8859-1").GetBytes(fieldValue);
					writer.Write(bytes);
				}
				else
				{
					throw new System.InvalidOperationException("Invalid field size encountered.");
				}
			}
			// Parity is taken from the stream's absolute position, so it counts everything already
			// written to the stream, not just this header.
			if (writer.BaseStream.Position % 2 != 0)
			{
				writer.Write((byte)0);
			}
		}

		public byte[] Serialize()
		{
			MemoryStream ms = new MemoryStream();
			byte[] retVal;
			BinaryWriter writer = new BinaryWriter(ms);

			this.Serialize(writer);

			// Setting Capacity to the written length reallocates the buffer to exactly that size,
			// so GetBuffer returns no unused trailing bytes.
			ms.Capacity = (int)ms.Position;
			retVal = ms.GetBuffer();
			writer.Close();
			ms.Close();

			return retVal;
		}

		public object this[KnownHeaderFields fieldId]
		{
			get
			{
				// The list index is the field's numeric value; an identifier outside the list
				// surfaces as ArgumentException.
				try { return this.headerDef[(byte)fieldId].value; }
				catch { throw new ArgumentException("Unknown field identifier."); }
			}

			set
			{
				FieldDefinition fieldDef;
				try { fieldDef = this.headerDef[(byte)fieldId]; }
				catch { throw new ArgumentException("Unknown field identifier."); }

				// The type must match exactly, so an int field rejects a long and any mismatch
				// throws through ThrowValidationError.
				if (value == null || fieldDef.type.Equals(value.GetType()))
				{
					fieldDef.value = GetValidSize(value, fieldDef);
					return;
				}

				ThrowValidationError(fieldId, fieldDef, value);

			}
		}

		public bool SetStringValue(KnownHeaderFields fieldId, string value)
		{
			bool retVal;
			FieldDefinition fieldDef;
			try { fieldDef = this.headerDef[(byte)fieldId]; }
			catch { throw new ArgumentException("Unknown field identifier."); }
			try
			{
				object actualValue;
				if (fieldDef.type == typeof(string))
				{
					actualValue = value;
				}
				else if (fieldDef.type == typeof(DateTime))
				{
					if (String.IsNullOrEmpty(value))
					{
						actualValue = null;
					}
					else
					{
						try
						{
							actualValue = DateTime.ParseExact(value, KnownConstants.DateTimeFormat, CultureInfo.InvariantCulture);
						}
						catch
						{
							// Falls back to DateTime.Parse with the current culture when the fixed
							// format does not match.
							actualValue = DateTime.Parse(value);
						}
					}
				}
				else if (fieldDef.type == typeof(int))
				{
					// Empty text becomes 0 rather than null for int fields.
					actualValue = string.IsNullOrEmpty(value) ? 0 : int.Parse(value);
				}
				else
				{
					throw new ApplicationException("Unexpected internal error");
				}
				this[fieldId] = actualValue;
				retVal = true;

			}

			catch
			{
				// Any parse or indexer error is rethrown as an ArgumentException naming the field,
				// the value and the expected type.
				ThrowValidationError(fieldId, fieldDef, value);
				retVal = false;
			}

			return retVal;
		}

		private static void ThrowValidationError(KnownHeaderFields fieldId, FieldDefinition fieldDef, object value)
		{
			throw new ArgumentException("Incompatible value for field " + fieldId.ToString() + " : " + (value != null ? value : "<null>").ToString() + " received for type " + fieldDef.type.ToString());
		}
	}
}
