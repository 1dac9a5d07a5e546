using System;

namespace CEConnectorKC.Exceptions
{
    /// <summary>
    /// Kofax Capture is not installed in a version the connector works with.
    /// </summary>
    [Serializable]
    public class InvalidKofaxCaptureVersionException : Exception
    {
        public InvalidKofaxCaptureVersionException(string message) : base(message)
        {
        }
    }
}
