using System;
using System.Xml.Serialization;
using System.Diagnostics;

using System.Globalization;
using System.Threading;

using System.Data;

namespace Fennorio.CommonComponents.CommonDomain
{
    using Fennorio.CommonComponents.CommonDomain.BusinessObjects;

    /// <summary>
    /// Contains various helper methods meant to operate on SectionColumnType enumeration.
    /// </summary>
    public static class SectionColumnTypeHelper
    {
        /// <summary>
        /// Returns the associated sql type based on a SectionColumnType enumeration.
        /// </summary>
        /// <param name="sectionType">SectionColumnType enumeration to obtain the sql type for.</param>
        /// <returns>A SqlDbType enumeration.</returns>
        public static SqlDbType GetSqlType(this SectionColumnType sectionType)
        {
            // Invalid and any value without its own case map to VarChar. A new enum member is
            // therefore stored as text until it gets a case.
            switch (sectionType)
            {
                case SectionColumnType.Number:              // Fall through as intended
                case SectionColumnType.Formula:
                    return SqlDbType.Float;

                case SectionColumnType.DateAndTime:         // Fall through as intended
                case SectionColumnType.DateShiftFormula:
                    return SqlDbType.DateTime;

                case SectionColumnType.Boolean:
                    return SqlDbType.Bit;

                case SectionColumnType.DateDiffFormula:
                    return SqlDbType.BigInt;

                case SectionColumnType.Image:
                    return SqlDbType.VarBinary;
                   
                case SectionColumnType.Invalid:             // Fall through as intended
                default:
                    return SqlDbType.VarChar;
            }
        }

		/// <summary>
		/// Returns true if the type is a numeric type.
		/// </summary>
		/// <param name="sectionType">SectionColumnType to check.</param>
		public static bool IsNumeric(this SectionColumnType sectionType)
		{
			// Matches the cases that GetSqlType maps to Float.
			return sectionType == SectionColumnType.Number || sectionType == SectionColumnType.Formula;
		}

        /// <summary>
        /// Converts a number string (as produced in Crystal Reports calculations & verification operations, which should be a 
        /// locale-dependent, user-independent format) to a numeric value.  No worries if the format is incorrect or the data is faulty.  
        /// Any error encountered simply returns a value of 0.0 in this method.
        /// </summary>
        /// <param name="number">The number string to convert to a numeric.</param>
        /// <param name="result">The result of the operation.</param>
        public static bool TryToNumeric(this string number, out double result)
        {
            // Separators are read from the UI culture, not the formatting culture, and that same
            // culture parses the final text.
            CultureInfo ci = Thread.CurrentThread.CurrentUICulture;

            result = 0d;
            bool success = false;
            
            try
            {
                string originalNumber = number;
                // Periods, commas and spaces all become '#', so at most the last separator can
                // survive.
                number = number.Replace(".", "#").Replace(",", "#").Replace(" ", "#");

                int replaceIndex = number.LastIndexOf("#");

                // The culture's group separator followed by three digits groups thousands, as in
                // "1,234" under en-US; any other last separator is the decimal point.
                if (replaceIndex >= 0 && !(originalNumber.Substring(replaceIndex, 1) == ci.NumberFormat.NumberGroupSeparator && number.Length - replaceIndex == 4))
                {
                    // Under en-US, "1.234,5" keeps its last comma as the decimal point and gives
                    // 1234.5. "1 234" gives 1.234, because a space is not the en-US group
                    // separator.
                    number = number.Remove(replaceIndex, 1);
                    number = number.Insert(replaceIndex, ci.NumberFormat.NumberDecimalSeparator);
                }
                number = number.Replace("#", string.Empty);

                // A null number throws in Replace, and empty or non-numeric text throws here.
                // Either way the method returns false with result 0.
                result = Convert.ToDouble(number, ci);
                success = true;
            }
            catch (System.Exception)
            {
            }

            return success;
        }

		/// <summary>
		/// Converts a number string (as produced in Crystal Reports calculations & verification operations, which should be a 
		/// locale-dependent, user-independent format) to a numeric value.  No worries if the format is incorrect or the data is faulty.  
		/// Any error encountered simply returns a value of 0.0 in this method.
		/// </summary>
		/// <param name="number">The number string to convert to a numeric.</param>
		public static double ToNumeric(this string number)
		{
			double retVal;
			// On failure the error is only traced and 0 is returned, so callers cannot tell a
			// failed parse from a real zero.
			if (!TryToNumeric(number, out retVal))
			{
				Trace.TraceError("SectionColumnTypeHelper.ToNumeric() failed.");
			}

			return retVal;
		}
    }
}
