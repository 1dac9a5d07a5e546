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
    }
}
