using System;

namespace CECommon.Interfaces
{
    /// <summary>
    /// A field an extraction fills: how its value is searched (SearchType, Locator and its
    /// field) and how the values found become its value.
    /// </summary>
    public interface IExtractionField
    {
        Guid Id { get; set; }

        string Name { get; set; }

        FieldTypes FieldType { get; set; }

        string Description { get; set; }

        bool IsRequired { get; set; }

        bool DistinctValues { get; set; }

        int MaxAlternatives { get; set; }

        int AlternativeIndex { get; set; }

        bool MergeAlternatives { get; set; }

        bool IsInherited { get; set; }

        string DefaultValue { get; set; }

        string FixedValue { get; set; }

        SearchTypes SearchType { get; set; }

        TargetTypes TargetType { get; set; }

        ILocator Locator { get; set; }

        ILocatorField LocatorField { get; set; }

        void SetSearchType(SearchTypes searchType);

        bool CompareField(IExtractionField field);
    }
}
