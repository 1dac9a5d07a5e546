using CECommon.Interfaces;
using VeltaRio.Settings.ExtractionTypes;

namespace VeltaRio.Settings
{
    /// <summary>
    /// A field of an extraction or classification profile.
    /// </summary>
    [Serializable]
    public class ExtractionField : IExtractionField
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public FieldTypes FieldType { get; set; } = FieldTypes.Normal;

        public string Description { get; set; }

        public bool IsRequired { get; set; }

        public bool DistinctValues { get; set; }

        public int MaxAlternatives { get; set; } = 1;

        public int AlternativeIndex { get; set; } = 1;

        public bool MergeAlternatives { get; set; }

        public bool IsInherited { get; set; }

        public string DefaultValue { get; set; }

        public string FixedValue { get; set; }

        public SearchTypes SearchType { get; set; } = SearchTypes.Fixed;

        public TargetTypes TargetType { get; set; }

        public Guid LocatorId { get; set; }

        public Guid LocatorFieldId { get; set; }

        public ILocator Locator
        {
            get => LocatorsCollection.GetItem(LocatorId);
            set => LocatorId = value?.Id ?? Guid.Empty;
        }

        /// <summary>
        /// The field of the locator whose values the field takes (none: the locator's values).
        /// </summary>
        public ILocatorField LocatorField
        {
            get => (Locator as BaseLocator)?.LocatorFields().FirstOrDefault(p => p.Id.Equals(LocatorFieldId));
            set => LocatorFieldId = value?.Id ?? Guid.Empty;
        }

        /// <summary>
        /// Sets how the value is searched; a search without a locator forgets the locator.
        /// </summary>
        public void SetSearchType(SearchTypes searchType)
        {
            SearchType = searchType;
            if ((int)searchType < 0)
                Locator = null;
        }

        /// <summary>
        /// Whether the field is set up as the other one (apart from its id).
        /// </summary>
        public bool CompareField(IExtractionField field)
        {
            return field != null && Name == field.Name && FieldType == field.FieldType && Description == field.Description && IsRequired == field.IsRequired
                && DistinctValues == field.DistinctValues && MaxAlternatives == field.MaxAlternatives && AlternativeIndex == field.AlternativeIndex
                && MergeAlternatives == field.MergeAlternatives && DefaultValue == field.DefaultValue && FixedValue == field.FixedValue
                && SearchType == field.SearchType && TargetType == field.TargetType && Equals(Locator?.Id, field.Locator?.Id) && Equals(LocatorField?.Id, field.LocatorField?.Id);
        }
    }
}
