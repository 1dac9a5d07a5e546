using System.Text.Json;

namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// A preselection read, with the SHA-256 of its file.
    /// </summary>
    public sealed class SelectionListPreselectionSnapshot
    {
        public SelectionListPreselection Catalog { get; init; }
        public string Sha256 { get; init; }
    }
}
