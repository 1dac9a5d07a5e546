using System;

namespace CECommon.Exceptions
{
    /// <summary>
    /// A fault that a restart of the service resolves: the polling loop rethrows it when running
    /// as a service.
    /// </summary>
    [Serializable]
    public class RestartRequiredException : Exception
    {
    }
}
