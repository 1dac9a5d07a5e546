namespace CEActRecognition.Settings
{
    /// <summary>
    /// How the words of a line are separated.
    /// </summary>
    public enum WordSepLogic
    {
        Default,
        Spaces,
        SpacesAndExcludedChars
    }
}
