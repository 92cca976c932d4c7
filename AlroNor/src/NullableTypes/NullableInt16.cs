using System;
using System.Data.SqlTypes;
namespace AlroNor.NullableTypes {
    /// <summary>
    /// Provides a method of passing around fields with the ability to have a Null value, this is useful to avoid use of the commands implicitly for 
    /// value types, (e.g passing in an int value of 0  for the equivelent of null can cause unintended consequences.
    /// Nullable class for Value Type - Int16
    /// </summary>
    [Serializable]
    public class NullableInt16 : IConvertible 
    {
        /// <summary>
        /// Wraps a non-nullable Int16. A missing value is a null reference to this class, not zero.
        /// </summary>
        private Int16 value;

		/// <summary>
		/// Constructor method, preferred over the object initializer.
		/// </summary>
		/// <param name="value"></param>
        public NullableInt16(Int16 value){
            this.value = value;
        }
        
        /// <summary>
        /// Converts an Int16 to the NullableInt16 type.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static implicit operator NullableInt16(Int16 x) 
        {
            return new NullableInt16(x);
        }

        /// <summary>
        /// Casts an instance of NullableInt16 to its natural datatype - Int16.
        /// Throws an exception if attempting to cast from null to non-null value.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static implicit operator Int16(NullableInt16 x) 
        {
            //Cannot implicitly convert a null NullableInt16 into a Int16 (because Int16 does not allow nulls) so an exception must be thrown.
            if ( x == null )
                throw new ArgumentNullException("Implicit conversion cannot be made from a null " + (typeof(NullableInt16)).Name + " to the corresponding base type");
            else
                return x.value;
        }		

        /// <summary>
        /// Casts a SqlInt16 to a NullableInt16; a null SqlInt16 gives null.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static implicit operator NullableInt16(SqlInt16 x) 
        {
            // A database null becomes a null reference. Any other value goes through the implicit
            // Int16 conversion.
            return x.IsNull ? null : (NullableInt16)x.Value;
        }

        /// <summary>
        /// Casts an instance of NullableInt16 to its corrisponding equivelent value type SqlInt16.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static explicit operator SqlInt16(NullableInt16 x)
        {
            // ReferenceEquals is used rather than == so the check cannot reach the overloaded
            // operator. A null reference maps to SqlInt16.Null.
            return ReferenceEquals(x,null) ? SqlInt16.Null : new SqlInt16(x.value);
        }
		 
        /// <summary>
        /// Determines if an instance of NullableInt16 is equal to another instance of NullableInt16.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator ==(NullableInt16 x, NullableInt16 y) 
        {
            // Two null references compare equal, and a null compared with any instance compares
            // unequal. Otherwise only the wrapped values are compared.
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                return ReferenceEquals(x, y);
            else
                return x.value == y.value;
        }

        /// <summary>
        /// Determines if an instance of NullableInt16 is not equal to another instance of NullableInt16.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator !=(NullableInt16 x, NullableInt16 y) 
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
            return obj is NullableInt16 ? this == (NullableInt16)obj : false;
        }

        public override int GetHashCode() 
        {
            // Equal Int16 values hash the same, which matches ==.
            return value.GetHashCode();
        }

        public override string ToString() 
        {
            // Formatting is always that of the wrapped Int16.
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
            // All IConvertible members forward to Int16. Narrower or unsigned targets throw
            // OverflowException when out of range. For example, ToUInt64 on -1 overflows, and so
            // does ToByte on 300.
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
            // An Int16 does not convert to DateTime, so this throws InvalidCastException.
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
            // The type code reported is Int16, not Object.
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
