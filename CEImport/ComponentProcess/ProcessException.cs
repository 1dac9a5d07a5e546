using System;
using CEImport.Settings;

namespace CEImport.ComponentProcess
{
    /// <summary>
    /// An error a document process met in one of its activities.
    /// </summary>
    public class ProcessException
    {
        public ProcessException(ActivityContainer activity, Exception exception)
        {
            Activity = activity;
            Exception = exception;
        }

        public ActivityContainer Activity { get; set; }

        public Exception Exception { get; set; }
    }
}
