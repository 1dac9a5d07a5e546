namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// A dictionary of the configuration: the data set that patterns and anchors name as "§§".
    /// Members come with the parts that use them.
    /// </summary>
    [Serializable]
    public class Dictionary : CECommon.Structures.Dictionary
    {
    }
}
