using CECommon.Interfaces;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// A field a classification locator fills (the class and its confidence).
    /// </summary>
    [Serializable]
    public class ClassLocatorField : ILocatorField
    {
        public Guid Id { get; set; }

        public string? Name { get; set; }
    }
}
