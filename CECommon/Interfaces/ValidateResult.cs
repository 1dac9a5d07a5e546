namespace CECommon.Interfaces
{
    /// <summary>
    /// One problem found when settings are validated.
    /// </summary>
    public class ValidateResult
    {
        public ValidateResult(string errString)
        {
            ErrString = errString;
        }

        public string ErrString { get; set; }

        public Weights Weight { get; set; }

        /// <summary>
        /// Name of the object the problem was found in.
        /// </summary>
        public string ObjectName { get; set; }

        public string ObjectType { get; set; }

        public string ObjectTypeString { get; set; }

        public enum Weights
        {
            Error,
            Warning
        }
    }
}
