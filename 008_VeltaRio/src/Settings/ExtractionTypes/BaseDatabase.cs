using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// A database of the configuration whose records locators and rules look values up in.
    /// Members come with the parts that use them.
    /// </summary>
    [Serializable]
    public abstract class BaseDatabase : BaseDataset
    {
        /// <summary>
        /// The columns used; empty uses all.
        /// </summary>
        public List<string> SelectedColumns { get; set; } = new List<string>();
    }
}
