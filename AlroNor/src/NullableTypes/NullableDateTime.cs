using System;
using System.Data.SqlTypes;

namespace AlroNor.NullableTypes 
{
    /// <summary>
    /// Provides a method of passing around fields with the ability to have a Null value, this is useful to avoid use of the commands implicitly for 
    /// value types, (e.g passing in an int value of 0  for the equivelent of null can cause unintended consequences.
    /// Nullable class for Value Type - DateTime
    /// </summary>
    [Serializable]
    public class NullableDateTime : IConvertible 
    {
        /// <summary>
        /// Wraps a non-nullable DateTime. A missing value is a null reference to this class.
        /// </summary>
        private DateTime value;

		/// <summary>
		/// Constructor method, preferred over the object initializer.
		/// </summary>
		/// <param name="value"></param>
        public NullableDateTime(DateTime value){
            this.value = value;
        }
        
        /// <summary>
        /// Converts a DateTime to the NullableDateTime type.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static implicit operator NullableDateTime(DateTime x) 
        {
            return new NullableDateTime(x);
        }

        /// <summary>
        /// Casts an instance of NullableDateTime to its natural datatype - DateTime.
        /// Throws an exception if attempting to cast from null to non-null value.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static implicit operator DateTime(NullableDateTime x) 
        {
            //Cannot implicitly convert a null NullableDateTime into a DateTime (because DateTime does not allow nulls) so an exception must be thrown.
            if ( x == null )
                throw new ArgumentNullException("Implicit conversion cannot be made from a null " + (typeof(NullableDateTime)).Name + " to the corresponding base type. i.e. You can't convert a NullableDateTime with a value of null > DateTime");
            else
                return x.value;
        }

        /// <summary>
        /// Casts a SqlDateTime to a NullableDateTime; a null SqlDateTime gives null.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static implicit operator NullableDateTime(SqlDateTime x) 
        {
            // A database null becomes a null reference. Any other value goes through the implicit
            // DateTime conversion.
            return x.IsNull ? null : (NullableDateTime)x.Value;
        }

        /// <summary>
        /// Casts an instance of NullableDateTime to its corrisponding equivelent value type SqlDateTime.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static explicit operator SqlDateTime(NullableDateTime x)
        {
            // SqlDateTime accepts only its own date range, starting in the year 1753. An earlier
            // value, such as DateTime.MinValue, throws here instead of becoming null.
            return ReferenceEquals(x,null) ? SqlDateTime.Null : new SqlDateTime(x.value);
        }

        /// <summary>
        /// Determines if an instance of NullableDateTime is equal to another instance of NullableDateTime.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator ==(NullableDateTime x, NullableDateTime y) 
        {
            // Two nulls compare equal. Otherwise the DateTime values are compared by ticks only;
            // their Kind is not part of the comparison.
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                return ReferenceEquals(x, y);
            else
                return x.value == y.value;
        }

        /// <summary>
        /// Determines if an instance of NullableDateTime is not equal to another instance of NullableDateTime.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator !=(NullableDateTime x, NullableDateTime y) 
        {
            // This is kept as the exact inverse of ==, so two nulls are not unequal.
            if (ReferenceEquals(x,null) || ReferenceEquals(y,null))
                return !ReferenceEquals(x,y);
            else
                return x.value != y.value;
        }

        
        public override bool Equals(Object obj) 
        {
            // A null or a differently typed argument gives false. Otherwise the comparison is the
            // same as ==.
            return obj is NullableDateTime ? this == (NullableDateTime)obj : false;
        }

        public override int GetHashCode() 
        {
            // Equal DateTime values hash the same, which keeps hashing consistent with ==.
            return value.GetHashCode();
        }

        public override string ToString() 
        {
            // The parameterless form uses the current culture, so the text differs between
            // machines.
            return this.value.ToString();
        }

        public string ToString(IFormatProvider fp) 
        {
            return this.value.ToString(fp);
        }

        public string ToString(string format, IFormatProvider fp) 
        {
            return this.value.ToString(format, fp);
        }

        public string ToString(string format) 
        {
            return this.value.ToString(format);
        }

        #region IConvertible Members

        public ulong ToUInt64(IFormatProvider provider)
        {
            // All IConvertible members forward to DateTime. Only ToDateTime, ToString and
            // ToType(string or DateTime) succeed; the numeric, bool and char conversions throw
            // InvalidCastException.
            return ((IConvertible)(this.value)).ToUInt64(provider);
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            return ((IConvertible)(this.value)).ToSByte(provider);
        }

        public double ToDouble(IFormatProvider provider)
        {
            return ((IConvertible)(this.value)).ToDouble(provider);
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            return ((IConvertible)(this.value)).ToDateTime(provider);
        }

        public float ToSingle(IFormatProvider provider)
        {
            return ((IConvertible)(this.value)).ToSingle(provider);
        }

        public bool ToBoolean(IFormatProvider provider)
        {
            return ((IConvertible)(this.value)).ToBoolean(provider);
        }

        public int ToInt32(IFormatProvider provider)
        {
            return ((IConvertible)(this.value)).ToInt32(provider);
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            return ((IConvertible)(this.value)).ToUInt16(provider);
        }

        public short ToInt16(IFormatProvider provider)
        {
            return ((IConvertible)(this.value)).ToInt16(provider);
        }

        public byte ToByte(IFormatProvider provider)
        {
            return ((IConvertible)(this.value)).ToByte(provider);
        }

        public char ToChar(IFormatProvider provider)
        {
            return ((IConvertible)(this.value)).ToChar(provider);
        }

        public long ToInt64(IFormatProvider provider)
        {
            return ((IConvertible)(this.value)).ToInt64(provider);
        }

        public TypeCode GetTypeCode()
        {
            // The type code reported is DateTime, not Object.
            return ((IConvertible)(this.value)).GetTypeCode();
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            return ((IConvertible)(this.value)).ToDecimal(provider);
        }

        public Object ToType(Type conversionType, IFormatProvider provider)
        {
            return ((IConvertible)(this.value)).ToType(conversionType, provider);
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            return ((IConvertible)(this.value)).ToUInt32(provider);
        }
        #endregion
    }
}
