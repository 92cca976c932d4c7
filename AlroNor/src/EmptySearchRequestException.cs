/*
 * An exception type that carries a caller-supplied message and can also be rebuilt from serialized
 * data.
 */
using System;

namespace AlroNor
{
    public class EmptySearchRequestException : Exception
    {
        public EmptySearchRequestException(string msg) : base(msg)
        {

        }

        /// <summary>
        /// Restores the exception from serialized state by passing info and context straight to the
        /// base Exception constructor.
        /// </summary>
        public EmptySearchRequestException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {

        }
    }
}
