namespace CEActRecognition.Settings
{
    /// <summary>
    /// The engines an ICR (handprint) profile can use.
    /// </summary>
    public enum IcrEngineTypes
    {
        Abbyy
    }
}
