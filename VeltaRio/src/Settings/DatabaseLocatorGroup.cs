using CECommon.Interfaces;

namespace VeltaRio.Settings
{
    /// <summary>
    /// A group of a database locator's fields.
    /// </summary>
    [Serializable]
    public class DatabaseLocatorGroup : IDatabaseLocatorGroup
    {
        public int Index { get; set; }

        public string Name { get; set; }
    }
}
