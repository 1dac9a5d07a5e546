using System;
using CECommon.Exceptions;

using System.Runtime.Serialization;

namespace CEClassBuilder.Exceptions
{
    [Serializable]
    public class ServiceNotInstalledException : System.Exception
    {
        public ServiceNotInstalledException() { }
        public ServiceNotInstalledException(string message) : base(message) { }
        public ServiceNotInstalledException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

        [Serializable]
    public class ArchiveImportedException : System.Exception
    {
        public ArchiveImportedException() { }
        public ArchiveImportedException(string message) : base(message) { }
        public ArchiveImportedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class NotificationFailedException : System.Exception
    {
        public NotificationFailedException() { }
        public NotificationFailedException(string message) : base(message) { }
        public NotificationFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class MoveObjectFailedException : System.Exception
    {
        public MoveObjectFailedException() { }
        public MoveObjectFailedException(string message) : base(message) { }
        public MoveObjectFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Derives from StopApplicationException, so when caught by the polling loop it stops the
    /// service instead of retrying.
    /// </summary>
    [Serializable]
    public class InvalidLicenseException : StopApplicationException
    {
        public InvalidLicenseException() { }
        public InvalidLicenseException(string message) : base(message) { }
        public InvalidLicenseException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class InvalidDatabaseConnectionException : StopApplicationException
    {
        public InvalidDatabaseConnectionException() { }
        public InvalidDatabaseConnectionException(string message) : base(message) { }
        public InvalidDatabaseConnectionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Plain Exception: the polling loop logs it and retries after the polling interval.
    /// </summary>
    [Serializable]
    public class FailedDatabaseConnectionException : System.Exception
    {
        public FailedDatabaseConnectionException() { }
        public FailedDatabaseConnectionException(string message) : base(message) { }
        public FailedDatabaseConnectionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
    [Serializable]
    public class InvalidAccountException : StopApplicationException
    {
        public InvalidAccountException() { }
        public InvalidAccountException(string message) : base(message) { }
        public InvalidAccountException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class OutOfVolumeException : StopApplicationException
    {
        public OutOfVolumeException() { }
        public OutOfVolumeException(string message) : base(message) { }
        public OutOfVolumeException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class UpdateDbException : System.Exception
    {
        public UpdateDbException() { }
        public UpdateDbException(string message) : base(message) { }
        public UpdateDbException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class InvalidTriggerException : System.Exception
    {
        public InvalidTriggerException() { }
        public InvalidTriggerException(string message) : base(message) { }
        public InvalidTriggerException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Exception thrown when the system is not able to create a temp folder to store intermediate ocr process files.
    /// </summary>
    [Serializable]
    public class TempFolderCreateException : System.Exception
    {
        /// <summary>
        /// Overridden constructor with the exception message as parameter
        /// </summary>
        /// <param name="message">string with the exception message</param>
        public TempFolderCreateException(string message) : base(message) { }

        /// <summary>
        /// Overridden constructor with the exception message and <see cref="SerializationInfo">SerializationInfo</see> and 
        /// <see cref="StreamingContext">StreamingContext</see> objects as parameters.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo">SerializationInfo</see> object with the serialization information for this exception.</param>
        /// <param name="context"><see cref="StreamingContext">StreamingContext</see> object with serialization and deserialization information.</param>
        public TempFolderCreateException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Exception thrown when the system is not able to delete a temp folder to store intermediate ocr process files.
    /// </summary>
    [Serializable]
    public class TempFolderDeleteException : System.Exception
    {
        /// <summary>
        /// Overridden constructor with the exception message as parameter
        /// </summary>
        /// <param name="message">string with the exception message</param>
        public TempFolderDeleteException(string message) : base(message) { }

        /// <summary>
        /// Overridden constructor with the exception message and <see cref="SerializationInfo">SerializationInfo</see> and 
        /// <see cref="StreamingContext">StreamingContext</see> objects as parameters.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo">SerializationInfo</see> object with the serialization information for this exception.</param>
        /// <param name="context"><see cref="StreamingContext">StreamingContext</see> object with serialization and deserialization information.</param>
        public TempFolderDeleteException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
