namespace CECommon.Interfaces
{
    /// <summary>
    /// One problem found when settings are validated.
    /// </summary>
    public class ValidateResult
    {
        public enum Weights
        {
            Error,
            Warning,
            Info
        }

        public ValidateResult(string errString)
        {
            ErrString = errString;
        }

        public ValidateResult(string errString, Weights weight, string objectName, Type objectType)
            : this(errString)
        {
            Weight = weight;
            ObjectName = objectName;
            ObjectType = objectType;
        }

        public string ErrString { get; set; }

        public Weights Weight { get; set; }

        /// <summary>
        /// Name of the settings object the problem was found in.
        /// </summary>
        public string ObjectName { get; set; }

        /// <summary>
        /// Type of the settings object the problem was found in.
        /// </summary>
        public Type ObjectType { get; set; }

        public string ObjectTypeString => ObjectType?.Name;
    }
}
