using System;
using System.Runtime.Serialization;

namespace CECommon.Exceptions
{
    /// <summary>
    /// A fault after which the service cannot go on: the polling loop stops the service instead of
    /// retrying.
    /// </summary>
    [Serializable]
    public class StopApplicationException : Exception
    {
        public StopApplicationException() { }
        public StopApplicationException(string message) : base(message) { }
        public StopApplicationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
