namespace CEActRecognition.Settings
{
    /// <summary>
    /// Whether the text a PDF already holds is used instead of recognising its pages.
    /// </summary>
    public enum PreferExistingTextLogic
    {
        Never,
        Always,
        IfPageHasText
    }
}
