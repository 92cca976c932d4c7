using System;
using System.Data.SqlTypes;
namespace AlroNor.NullableTypes {
    /// <summary>
    /// Provides a method of passing around fields with the ability to have a Null value, this is useful to avoid use of the commands implicitly for 
    /// value types, (e.g passing in an int value of 0  for the equivelent of null can cause unintended consequences.
    /// Nullable class for Value Type - Boolean
    /// </summary>
    [Serializable]
    public class NullableBool 
    {
        /// <summary>
        /// Wraps a non-nullable Boolean. A missing value is a null reference to this class, not false.
        /// </summary>
        private Boolean value;

		/// <summary>
		/// Constructor method, preferred over the object initializer.
		/// </summary>
		/// <param name="value"></param>
        public NullableBool(Boolean value){
            this.value = value;
        }
        
        /// <summary>
        /// Converts a Boolean to the NullableBool type.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static implicit operator NullableBool(Boolean x) 
        {
            return new NullableBool(x);
        }

        /// <summary>
        /// Casts an instance of NullableBool to its natural datatype - Boolean.
        /// Throws an exception if attempting to cast from null to non-null value.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static implicit operator Boolean(NullableBool x) 
        {
            //Cannot implicitly convert a null NullableBool into a Boolean (because Boolean does not allow nulls) so an exception must be thrown.
            if ( x == null )
                throw new ArgumentNullException("Implicit conversion cannot be made from a null " + (typeof(NullableBool)).Name + " to the corresponding base type");
            else
                return x.value;
        }		

        /// <summary>
        /// Casts a SqlBoolean to a NullableBool; a null SqlBoolean gives null.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static implicit operator NullableBool(SqlBoolean x) 
        {
            // A database null becomes a null reference. Any other value goes through the implicit
            // Boolean conversion.
            return x.IsNull ? null : (NullableBool)x.Value;
        }

        /// <summary>
        /// Casts an instance of NullableBool to its corrisponding equivelent value type SqlBoolean.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static explicit operator SqlBoolean(NullableBool x)
        {
            // ReferenceEquals is used rather than == so the check cannot reach the overloaded
            // operator. A null reference maps to SqlBoolean.Null.
            return ReferenceEquals(x,null) ? SqlBoolean.Null : new SqlBoolean(x.value);
        }
		 
        /// <summary>
        /// Determines if an instance of NullableBool is equal to another instance of NullableBool.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator ==(NullableBool x, NullableBool y) 
        {
            // Two null references compare equal, and a null compared with any instance compares
            // unequal. Otherwise only the wrapped values are compared.
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                return ReferenceEquals(x, y);
            else
                return x.value == y.value;
        }

        /// <summary>
        /// Determines if an instance of NullableBool is not equal to another instance of NullableBool.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator !=(NullableBool x, NullableBool y) 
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
            return obj is NullableBool ? this == (NullableBool)obj : false;
        }

        public override int GetHashCode() 
        {
            // Equal Boolean values hash the same, which matches ==.
            return value.GetHashCode();
        }

        public override string ToString() 
        {
            // Formatting is always that of the wrapped Boolean.
            return this.value.ToString();
        }
    }
}
