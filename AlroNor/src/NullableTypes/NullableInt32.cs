using System;
using System.Data.SqlTypes;
namespace AlroNor.NullableTypes {
    /// <summary>
    /// Provides a method of passing around fields with the ability to have a Null value, this is useful to avoid use of the commands implicitly for 
    /// value types, (e.g passing in an int value of 0  for the equivelent of null can cause unintended consequences.
    /// Nullable class for Value Type - Int32
    /// </summary>
    [Serializable]
    public class NullableInt32 
    {
        /// <summary>
        /// Wraps a non-nullable Int32. A missing value is a null reference to this class, not zero.
        /// </summary>
        private Int32 value;

		/// <summary>
		/// Constructor method, preferred over the object initializer.
		/// </summary>
		/// <param name="value"></param>
        public NullableInt32(Int32 value){
            this.value = value;
        }
        
        /// <summary>
        /// Converts an Int32 to the NullableInt32 type.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static implicit operator NullableInt32(Int32 x) 
        {
            return new NullableInt32(x);
        }

        /// <summary>
        /// Casts an instance of NullableInt32 to its natural datatype - Int32.
        /// Throws an exception if attempting to cast from null to non-null value.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static implicit operator Int32(NullableInt32 x) 
        {
            //Cannot implicitly convert a null NullableInt32 into a Int32 (because Int32 does not allow nulls) so an exception must be thrown.
            if ( x == null )
                throw new ArgumentNullException("Implicit conversion cannot be made from a null " + (typeof(NullableInt32)).Name + " to the corresponding base type");
            else
                return x.value;
        }		

        /// <summary>
        /// Casts a SqlInt32 to a NullableInt32; a null SqlInt32 gives null.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static implicit operator NullableInt32(SqlInt32 x) 
        {
            // A database null becomes a null reference. Any other value goes through the implicit
            // Int32 conversion.
            return x.IsNull ? null : (NullableInt32)x.Value;
        }

        /// <summary>
        /// Casts an instance of NullableInt32 to its corrisponding equivelent value type SqlInt32.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static explicit operator SqlInt32(NullableInt32 x)
        {
            // ReferenceEquals is used rather than == so the check cannot reach the overloaded
            // operator. A null reference maps to SqlInt32.Null.
            return ReferenceEquals(x,null) ? SqlInt32.Null : new SqlInt32(x.value);
        }
		 
        /// <summary>
        /// Determines if an instance of NullableInt32 is equal to another instance of NullableInt32.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator ==(NullableInt32 x, NullableInt32 y) 
        {
            // Two null references compare equal, and a null compared with any instance compares
            // unequal. Otherwise only the wrapped values are compared.
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                return ReferenceEquals(x, y);
            else
                return x.value == y.value;
        }

        /// <summary>
        /// Determines if an instance of NullableInt32 is not equal to another instance of NullableInt32.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator !=(NullableInt32 x, NullableInt32 y) 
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
            return obj is NullableInt32 ? this == (NullableInt32)obj : false;
        }

        public override int GetHashCode() 
        {
            // Equal Int32 values hash the same, which matches ==.
            return value.GetHashCode();
        }

        public override string ToString() 
        {
            // Formatting is always that of the wrapped Int32.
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
    }
}
