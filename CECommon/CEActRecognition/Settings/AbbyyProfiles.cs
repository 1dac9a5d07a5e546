namespace CEActRecognition.Settings
{
    /// <summary>
    /// The engine's predefined recognition profiles: speed against accuracy per kind of use.
    /// </summary>
    public enum AbbyyProfiles
    {
        DocumentConversion_Accuracy,
        DocumentConversion_Speed,
        DocumentArchiving_Accuracy,
        DocumentArchiving_Speed,
        TextExtraction_Accuracy,
        TextExtraction_Speed,
        FieldLevelRecognition
    }
}
