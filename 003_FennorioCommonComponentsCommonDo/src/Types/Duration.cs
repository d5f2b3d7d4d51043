namespace Fennorio.CommonComponents.CommonDomain.Types
{
    using System;

    /// <summary>
    /// Defines a struct that represents an amount of time, with timespan functionality.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    public struct Duration : IConvertible, IComparable, IComparable<Duration>, IEquatable<Duration>
    {
        /// <summary>
        /// Backing field for format specification.
        /// </summary>
        private static string format = "{0} {1} {2}";

        /// <summary>
        /// Timespan value.
        /// </summary>
        private TimeSpan timeSpan;

        /// <summary>
        /// Initializes a new instance of the <see cref="Duration"/> structure to a specified TimeSpan.
        /// </summary>
        /// <param name="ts">A time interval.</param>
        public Duration(TimeSpan ts)
        {
            timeSpan = ts;
        }

        /// <summary>
        /// Gets the TimeSpan object that represents the duration.
        /// </summary>
        public TimeSpan DurationTimeSpan
        {
            get { return timeSpan; }
        }

        /// <summary>
        /// Gets or sets the time span format string.
        /// </summary>
        public static string TimeSpanFormatString
        {
            get { return format; }
            // The format is static, so setting it changes ToString for every Duration in the
            // process.
            set { format = value; }
        }

        /// <summary>
        /// Converts the value of the current Duration object to its equivalent string representation using the specified format.
        /// </summary>
        /// <param name="format">A format specifier.</param>
        /// <returns>A string representation of value of the current Duration object.</returns>
        public string ToString(string format)
        {
            // A zero duration, or a null or empty format, gives an empty string. The placeholders
            // are {0} days, {1} hours (0 to 23) and {2} minutes (0 to 59). Seconds are dropped, so
            // 1 day 2 h 30 min 45 s formats as "1 2 30" with the default format.
            if (timeSpan != TimeSpan.Zero && !string.IsNullOrEmpty(format))
            {
                return string.Format(format, timeSpan.Days, timeSpan.Hours, timeSpan.Minutes);
            }

            return string.Empty;
        }

        /// <summary>
        /// Represents the value of the current Duration object to its equivalent string representation.
        /// </summary>
        /// <returns>A string representation of value of the current Duration object.</returns>
        public override string ToString()
        {
            if (timeSpan != TimeSpan.Zero)
            {
                // Uses the shared static format, so output depends on the last value assigned to
                // TimeSpanFormatString.
                return string.Format(format, timeSpan.Days, timeSpan.Hours, timeSpan.Minutes);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns a value indicating whether the value of this instance is equal to the value of the specified Object instance.
        /// </summary>
        /// <param name="obj">An object to compare to this instance, or null.</param>
        /// <returns>true if obj and this instance represent the same type and value; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // The type must match exactly, so a boxed TimeSpan never equals a Duration.
            if (obj == null || obj.GetType() != this.GetType())
            {
                return false;
            }

            Duration duration = (Duration)obj;

            return timeSpan.Equals(duration.timeSpan);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            // Hashes the same TimeSpan that Equals compares, so equal values hash equally.
            return timeSpan.GetHashCode();
        }

        #region IConvertible Members

        /// <summary>
        /// Returns the type code for this instance.
        /// </summary>
        /// <returns> Object.</returns>
        public TypeCode GetTypeCode()
        {
            return TypeCode.Object;
        }

        /// <summary>
        /// Converts the value of the current Duration object to its equivalent Boolean value.
        /// </summary>
        /// <param name="provider">A format provider.</param>
        /// <returns>A Boolean value equivalent to the value of this instance.</returns>
        public bool ToBoolean(IFormatProvider provider)
        {
            // This and the numeric and char conversions below convert the duration's ticks
            // (DateTime is not convertible from a number and still throws InvalidCastException).
            return Convert.ToBoolean(this.timeSpan.Ticks, provider);
        }

        /// <summary>
        /// Converts the value of the current Duration object to its equivalent 8-bit unsigned integer value.
        /// </summary>
        /// <param name="provider">A format provider.</param>
        /// <returns>An 8-bit unsigned integer equivalent to the value of this instance.</returns>
        public byte ToByte(IFormatProvider provider)
        {
            return Convert.ToByte(this.timeSpan.Ticks, provider);
        }

        /// <summary>
        /// Converts the value of the current Duration object to its equivalent Unicode character value.
        /// </summary>
        /// <param name="provider">A format provider.</param>
        /// <returns>A Unicode character equivalent to the value of this instance.</returns>
        public char ToChar(IFormatProvider provider)
        {
            return Convert.ToChar(this.timeSpan.Ticks, provider);
        }

        /// <summary>
        /// Converts the value of the current Duration object to its equivalent DateTime value.
        /// </summary>
        /// <param name="provider">A format provider.</param>
        /// <returns>A DateTime value equivalent to the value of the current Duration object.</returns>
        public DateTime ToDateTime(IFormatProvider provider)
        {
            return Convert.ToDateTime(this.timeSpan.Ticks, provider);
        }

        /// <summary>
        /// Converts the value of the current Duration object to its equivalent decimal number value.
        /// </summary>
        /// <param name="provider">A format provider.</param>
        /// <returns>A decimal number equivalent to the value of the current Duration object.</returns>
        public decimal ToDecimal(IFormatProvider provider)
        {
            return Convert.ToDecimal(this.timeSpan.Ticks, provider);
        }

        /// <summary>
        /// Converts the value of the current Duration object to its equivalent double-precision floating-point number value.
        /// </summary>
        /// <param name="provider">A format provider.</param>
        /// <returns>A double-precision floating-point number equivalent to the value of the current Duration object.</returns>
        public double ToDouble(IFormatProvider provider)
        {
            return Convert.ToDouble(this.timeSpan.Ticks, provider);
        }

        /// <summary>
        /// Converts the value of the current Duration object to its equivalent 16-bit signed integer value.
        /// </summary>
        /// <param name="provider">A format provider.</param>
        /// <returns>A 16-bit signed integer equivalent to the value of the current Duration object.</returns>
        public short ToInt16(IFormatProvider provider)
        {
            return Convert.ToInt16(this.timeSpan.Ticks, provider);
        }

        /// <summary>
        /// Converts the value of the current Duration object to its equivalent 32-bit signed integer value.
        /// </summary>
        /// <param name="provider">A format provider.</param>
        /// <returns>A 32-bit signed integer equivalent to the value of the current Duration object.</returns>
        public int ToInt32(IFormatProvider provider)
        {
            return Convert.ToInt32(this.timeSpan.Ticks, provider);
        }

        /// <summary>
        /// Converts the value of the current Duration object to its equivalent 64-bit signed integer value.
        /// </summary>
        /// <param name="provider">A format provider.</param>
        /// <returns>A 64-bit signed integer equivalent to the value of the current Duration object.</returns>
        public long ToInt64(IFormatProvider provider)
        {
            return Convert.ToInt64(this.timeSpan.Ticks, provider);
        }

        /// <summary>
        /// Converts the value of the current Duration object to its equivalent 8-bit signed integer value.
        /// </summary>
        /// <param name="provider">A format provider.</param>
        /// <returns>A 8-bit signed integer equivalent to the value of the current Duration object.</returns>
        public sbyte ToSByte(IFormatProvider provider)
        {
            return Convert.ToSByte(this.timeSpan.Ticks, provider);
        }

        /// <summary>
        /// Converts the value of the current Duration object to its equivalent single-precision floating-point number value.
        /// </summary>
        /// <param name="provider">A format provider.</param>
        /// <returns>A single-precision floating-point number equivalent to the value of the current Duration object.</returns>
        public float ToSingle(IFormatProvider provider)
        {
            return Convert.ToSingle(this.timeSpan.Ticks, provider);
        }

        /// <summary>
        /// Represents the value of the current Duration object to its equivalent string representation.
        /// </summary>
        /// <param name="provider">A format provider.</param>
        /// <returns>A string representation of value of the current Duration object.</returns>
        public string ToString(IFormatProvider provider)
        {
            // The provider is ignored and the static format is used.
            return this.ToString();
        }

        /// <summary>
        /// Converts the value of the current Duration object to an object of a specified type.
        /// </summary>
        /// <param name="conversionType">The desired type.</param>
        /// <param name="provider">A format provider.</param>
        /// <returns>An object of a specified type.</returns>
        public object ToType(Type conversionType, IFormatProvider provider)
        {
            // When the target type is Duration itself, the value is returned as is. Other types go
            // through the conversion of the duration's TimeSpan.
            if (conversionType == typeof(Duration))
                return this;
            return Convert.ChangeType(this.timeSpan, conversionType, provider);
        }

        /// <summary>
        /// Converts the value of the current Duration object to its equivalent 16-bit unsigned integer value.
        /// </summary>
        /// <param name="provider">A format provider.</param>
        /// <returns>A 16-bit unsigned integer equivalent to the value of the current Duration object.</returns>
        public ushort ToUInt16(IFormatProvider provider)
        {
            return Convert.ToUInt16(this.timeSpan.Ticks, provider);
        }

        /// <summary>
        /// Converts the value of the current Duration object to its equivalent 32-bit unsigned integer value.
        /// </summary>
        /// <param name="provider">A format provider.</param>
        /// <returns>A 32-bit unsigned integer equivalent to the value of the current Duration object.</returns>
        public uint ToUInt32(IFormatProvider provider)
        {
            return Convert.ToUInt32(this.timeSpan.Ticks, provider);
        }

        /// <summary>
        /// Converts the value of the current Duration object to its equivalent 64-bit unsigned integer value.
        /// </summary>
        /// <param name="provider">A format provider.</param>
        /// <returns>A 64-bit unsigned integer equivalent to the value of the current Duration object.</returns>
        public ulong ToUInt64(IFormatProvider provider)
        {
            return Convert.ToUInt64(this.timeSpan.Ticks, provider);
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Compares the value of this instance to a specified object that contains a specified value, and returns an integer that indicates whether this instance is earlier than, the same as, or later than the specified Duration value.
        /// </summary>
        /// <param name="obj">A Duration object.</param>
        /// <returns>A signed number indicating the relative order of this instance and the value parameter.</returns>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                // null sorts before any Duration.
                return 1;
            }

            if (obj.GetType() != this.GetType())
            {
                // The exception message is the name of the rejected type.
                throw new ArgumentException(obj.GetType().ToString());
            }

            Duration duration = (Duration)obj;

            return timeSpan.CompareTo(duration.timeSpan);
        }
        #endregion

        #region IComparable<Duration> Members

        /// <summary>
        /// Compares the value of this instance to a specified Duration value and returns an integer that indicates whether this instance is earlier than, the same as, or later than the specified Duration value.
        /// </summary>
        /// <param name="other">The Duration object to compare.</param>
        /// <returns>A signed number indicating the relative order of this instance and the value parameter.</returns>
        public int CompareTo(Duration other)
        {
            // The ordering follows the TimeSpan, so a negative duration sorts before zero.
            return timeSpan.CompareTo(other.timeSpan);
        }
        #endregion

        #region IEquatable<Duration> Members

        /// <summary>
        /// Indicates whether the value of this instance is equal to the value of the specified Duration object.
        /// </summary>
        /// <param name="other">A Duration object.</param>
        /// <returns>true if the value of the parameter is the same as the value of this instance; otherwise, false.</returns>
        public bool Equals(Duration other)
        {
            return timeSpan.Equals(other.timeSpan);
        }
        #endregion
    }
}
