using CECommon.Interfaces;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// A locator (or one field of it) whose values a combo locator returns.
    /// </summary>
    [Serializable]
    public class LocatorComboItem
    {
        public LocatorComboItem()
        {
        }

        public LocatorComboItem(BaseLocator locator, ILocatorField? field)
        {
            LocatorId = locator.Id;
            FieldId = field?.Id ?? Guid.Empty;
            Description = locator.Name + (field == null ? "" : "." + field.Name);
        }

        public Guid LocatorId { get; set; }

        public Guid FieldId { get; set; }

        public string Description { get; set; }
    }
}
