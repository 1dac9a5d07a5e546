/*
 * An Nlp locator's field: a settable name, an enabled flag and its hits.
 */
using System.Collections.Generic;

namespace CECommon.Interfaces
{
    public interface INlpLocatorField : ILocatorField
    {
        new string Name { get; set; }

        bool IsEnabled { get; set; }

        List<IAlternative> Results { get; }
    }
}
