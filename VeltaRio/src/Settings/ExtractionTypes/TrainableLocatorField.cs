using CECommon.Interfaces;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// A field of a trainable locator: found by its locator, within the margins of the zone it
    /// was trained on.
    /// </summary>
    [Serializable]
    public class TrainableLocatorField : LocatorField, ITrainableLocatorField
    {
        public Guid LocatorId { get; set; }

        public ILocator Locator
        {
            get => LocatorsCollection.GetItem(LocatorId);
            set => LocatorId = value?.Id ?? Guid.Empty;
        }

        public int MarginX { get; set; }

        public int MarginY { get; set; }

        public bool IsFixedZone { get; set; }

        public bool IsAutoTrain { get; set; }
    }
}
