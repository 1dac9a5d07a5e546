using System.Text.Json;

namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// The calibration a preselection carries: the model it was made with and its profiles.
    /// </summary>
    public sealed class SelectionListPreselectionCalibration
    {
        public string ModelId { get; set; }
        public string ModelVersion { get; set; }
        public List<JsonElement> Profiles { get; set; } = new();
    }
}
