/*
 * A trainable locator's field: hit choice and merging like the other locator fields, X and Y
 * margins, fixed-zone and auto-train flags, and its locator.
 */
using System.Collections.Generic;

namespace CECommon.Interfaces
{
    public interface ITrainableLocatorField : ILocatorField
    {
        new string Name { get; set; }

        int MaxAlternatives { get; set; }

        int AlternativeIndex { get; set; }

        string DefaultValue { get; set; }

        string MergeChars { get; set; }

        int MarginX { get; set; }

        int MarginY { get; set; }

        bool IsFixedZone { get; set; }

        bool IsAutoTrain { get; set; }

        ILocator Locator { get; set; }
    }
}
