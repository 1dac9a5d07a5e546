namespace CECommon.Interfaces
{
    /// <summary>
    /// One finding of a settings validation.
    /// </summary>
    public class ValidateResult
    {
    }
}
