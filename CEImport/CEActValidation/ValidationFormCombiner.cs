namespace CEActValidation
{
    /// <summary>
    /// Form items shown on one row.
    /// </summary>
    [Serializable]
    public class ValidationFormCombiner : ValidationFormContainer
    {
    }
}
