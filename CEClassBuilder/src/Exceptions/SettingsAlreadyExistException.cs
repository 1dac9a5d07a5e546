/*
 * Message-only exception, marked serializable and given the SerializationInfo constructor so a
 * serialized instance can be rebuilt with its message and base fields.
 */
using System;

namespace CEClassBuilder.Exceptions
{
    [Serializable]
    public class SettingsAlreadyExistException : Exception
    {
        public SettingsAlreadyExistException(string message)
            : base(message)
        {
        }

        public SettingsAlreadyExistException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
