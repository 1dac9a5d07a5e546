/*
 * Exception that carries only a message, plus the constructor that serialization calls to rebuild
 * an instance from stored data.
 */
using System;

namespace CEClassBuilder.Exceptions
{
    [Serializable]
    public class MergeLicenseException : Exception
    {
        public MergeLicenseException(string message)
            : base(message)
        {
        }

        public MergeLicenseException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
