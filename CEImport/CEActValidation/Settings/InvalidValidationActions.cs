namespace CEActValidation.Settings
{
    /// <summary>
    /// Where documents with invalid fields go: to the errors, or to the document (validation)
    /// module.
    /// </summary>
    public enum InvalidValidationActions
    {
        Error,
        DocumentModule
    }
}
