using System;

namespace CECommon.Exceptions
{
    /// <summary>
    /// The activated configuration was changed or published again: the service must restart to
    /// load it.
    /// </summary>
    [Serializable]
    public class PublishRequiredException : Exception
    {
        public PublishRequiredException(string message) : base(message) { }
    }
}
