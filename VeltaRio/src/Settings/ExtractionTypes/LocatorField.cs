using CECommon.Interfaces;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// A field of a locator that returns several values (invoice, NLP, database, trainable,
    /// mail header, function file): its values are kept in Results after a run.
    /// </summary>
    [Serializable]
    public class LocatorField : IInvoiceLocatorField, INlpLocatorField
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public bool IsEnabled { get; set; } = true;

        public int MaxAlternatives { get; set; } = 1;

        public int AlternativeIndex { get; set; } = 1;

        public string DefaultValue { get; set; }

        public string MergeChars { get; set; } = " ";

        /// <summary>
        /// The values found in the last run, best first.
        /// </summary>
        public List<IAlternative> Results { get; set; } = new List<IAlternative>();
    }
}
