namespace CEActRecognition.Settings
{
    /// <summary>
    /// The engine's predefined export settings: size against quality.
    /// </summary>
    public enum AbbyyExportScenarios
    {
        Balanced,
        MaxQuality,
        MinSize,
        Custom
    }
}
