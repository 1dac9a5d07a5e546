/*
 * Shape of a preselection file's JSON: CatalogId and CatalogSha256 tie it to one catalog and are
 * checked by the loader, while rules and calibration profiles are kept as raw JSON elements.
 */
using System.Text.Json;

namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// The contents of a preselection file.
    /// </summary>
    public sealed class SelectionListPreselection
    {
        public string PreselectionId { get; set; }
        public string PreselectionVersion { get; set; }
        public string CatalogId { get; set; }
        public string CatalogSha256 { get; set; }
        public List<JsonElement> Rules { get; set; } = new();
        public SelectionListPreselectionCalibration Calibration { get; set; }
    }
}
