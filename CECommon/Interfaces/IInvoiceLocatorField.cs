/*
 * An invoice locator's field that extraction fields take, redeclaring Name with a setter over
 * ILocatorField's read-only one.
 */
using System.Collections.Generic;

namespace CECommon.Interfaces
{
    public interface IInvoiceLocatorField : ILocatorField
    {
        new string Name { get; set; }

        int MaxAlternatives { get; set; }

        int AlternativeIndex { get; set; }

        string DefaultValue { get; set; }

        string MergeChars { get; set; }
    }
}
