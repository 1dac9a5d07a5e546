namespace CEActValidation
{
    /// <summary>
    /// An empty place on a form.
    /// </summary>
    [Serializable]
    public class ValidationFormPlaceHolder : ValidationFormBaseItem
    {
    }
}
