namespace CEActValidation
{
    /// <summary>
    /// A field shown in a text box.
    /// </summary>
    [Serializable]
    public class ValidationFormTextBox : ValidationFormField
    {
    }
}
