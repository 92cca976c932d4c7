using System;
using System.Data.SqlTypes;

namespace AlroNor.NullableTypes 
{
    /// <summary>
    /// Provides a method of passing around fields with the ability to have a Null value, this is useful to avoid use of the commands implicitly for 
    /// value types, (e.g passing in an int value of 0  for the equivelent of null can cause unintended consequences.
    /// Nullable class for Value Type - Double
    /// </summary>
    [Serializable]
    public class NullableDouble : IConvertible 
    {
        /// <summary>
        /// Wraps a non-nullable double. A missing value is a null reference to this class, not NaN
        /// or zero.
        /// </summary>
        private Double value;

        /// <summary>
        /// Constructor method, preferred over the object initializer.
        /// </summary>
        /// <param name="value"></param>
        public NullableDouble(Double value){
            this.value = value;
        }
        
        /// <summary>
        /// Converts a Double to the NullableDouble type.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static implicit operator NullableDouble(Double x) 
        {
            return new NullableDouble(x);
        }

        /// <summary>
        /// Casts an instance of NullableDouble to its natural datatype - Double.
        /// Throws an exception if attempting to cast from null to non-null value.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static implicit operator Double(NullableDouble x) 
        {
            //Cannot implicitly convert a null NullableDouble into a Double (because Double does not allow nulls) so an exception must be thrown.
            if ( x == null )
                throw new ArgumentNullException("Implicit conversion cannot be made from a null " + (typeof(NullableDouble)).Name + " to the corresponding base type");
            else
                return x.value;
        }

        /// <summary>
        /// Casts a SqlDouble to a NullableDouble; a null SqlDouble gives null.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static implicit operator NullableDouble(SqlDouble x) 
        {
            // x.Value is already a double. The cast selects the implicit double conversion defined
            // above.
            return x.IsNull ? null : (NullableDouble)((Double)x.Value);
        }

        /// <summary>
        /// Casts an instance of NullableDouble to its corrisponding equivelent value type SqlDouble.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static explicit operator SqlDouble(NullableDouble x)
        {
            // A null reference maps to SqlDouble.Null. SqlDouble rejects NaN and infinity, so such
            // values throw here.
            return ReferenceEquals(x,null) ? SqlDouble.Null : new SqlDouble(x.value);
        }

        /// <summary>
        /// Determines if an instance of NullableDouble is equal to another instance of NullableDouble.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator ==(NullableDouble x, NullableDouble y) 
        {
            // Two nulls compare equal. Otherwise double == is used, so 0.0 and -0.0 compare equal.
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                return ReferenceEquals(x, y);
            else
                return x.value == y.value;
        }

        /// <summary>
        /// Determines if an instance of NullableDouble is not equal to another instance of NullableDouble.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator !=(NullableDouble x, NullableDouble y) 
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
            return obj is NullableDouble ? this == (NullableDouble)obj : false;
        }

        public override int GetHashCode() 
        {
            // This delegates to double's own hash for the wrapped value.
            return value.GetHashCode();
        }

        public override string ToString() 
        {
            // The parameterless form uses the current culture, so the decimal separator follows
            // machine settings. For example, 1.5 may print as "1,5".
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
            // All IConvertible members forward to double. Integer targets round to the nearest
            // value and throw OverflowException when out of range. For example, ToByte on 300.0
            // overflows.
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
            // A double does not convert to DateTime, so this throws InvalidCastException.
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
            // The type code reported is Double, not Object.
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
