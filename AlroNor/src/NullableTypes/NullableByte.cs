using System;
using System.Data.SqlTypes;

namespace AlroNor.NullableTypes 
{
    /// <summary>
    /// Provides a method of passing around fields with the ability to have a Null value, this is useful to avoid use of the commands implicitly for 
    /// value types, (e.g passing in an int value of 0  for the equivelent of null can cause unintended consequences.
    /// Nullable class for Value Type - byte
    /// </summary>
    [Serializable]
    public class NullableByte : IConvertible 
    {
        /// <summary>
        /// Wraps a non-nullable byte. A missing value is represented by a null reference to this
        /// class, not by a special byte.
        /// </summary>
        private byte value;

        /// <summary>
        /// Constructor method, preferred over the object initializer.
        /// </summary>
        /// <param name="value"></param>
        public NullableByte(byte value){
            this.value = value;
        }
        
        /// <summary>
        /// Converts a Byte to the NullableByte type.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static implicit operator NullableByte(byte x) 
        {
            return new NullableByte(x);
        }

        /// <summary>
        /// Casts an instance of NullableByte to its natural datatype - Byte.
        /// Throws an exception if attempting to cast from null to non-null value.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static implicit operator byte(NullableByte x) 
        {
            //Cannot implicitly convert a null NullableByte into a byte (because Byte does not allow nulls) so an exception must be thrown.
            if ( x == null )
                throw new ArgumentNullException("Implicit conversion cannot be made from a null " + (typeof(NullableByte)).Name + " to the corresponding base type");
            else
                return x.value;
        }

        /// <summary>
        /// Casts a SqlByte to a NullableByte; a null SqlByte gives null.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static implicit operator NullableByte(SqlByte x) 
        {
            // A database null becomes a null reference. Any other value goes through the implicit
            // byte conversion.
            return x.IsNull ? null : (NullableByte)x.Value;
        }

        /// <summary>
        /// Casts an instance of NullableByte to its corrisponding equivelent value type SqlByte.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static explicit operator SqlByte(NullableByte x)
        {
            // ReferenceEquals is used rather than == so the check cannot reach the overloaded
            // operator. A null reference maps to SqlByte.Null.
            return ReferenceEquals(x,null) ? SqlByte.Null : new SqlByte(x.value);
        }

        /// <summary>
        /// Determines if an instance of NullableByte is equal to another instance of NullableByte.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator ==(NullableByte x, NullableByte y) 
        {
            // Two null references compare equal, and a null compared with any instance compares
            // unequal. Otherwise only the wrapped bytes are compared.
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                return ReferenceEquals(x, y);
            else
                return x.value == y.value;
        }

        /// <summary>
        /// Determines if an instance of NullableByte is not equal to another instance of NullableByte.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator !=(NullableByte x, NullableByte y) 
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
            return obj is NullableByte ? this == (NullableByte)obj : false;
        }

        public override int GetHashCode() 
        {
            // Equal wrapped bytes give equal hashes, which matches the value comparison done by
            // ==.
            return value.GetHashCode();
        }

        public override string ToString() 
        {
            // Formatting is always that of the wrapped byte. A null reference cannot reach these
            // methods.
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
            // Every IConvertible member forwards to the byte's own conversion, so range and cast
            // errors come from byte. For example, ToSByte on 200 overflows.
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
            // A byte does not convert to DateTime, so this throws InvalidCastException.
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
            // The type code reported is Byte, not Object.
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
