using System;
using System.Collections.Generic;
using System.Xml;

namespace CECommon.Interfaces
{
    /// <summary>
    /// A column of a table locator: the locator that finds its value in each row and the values
    /// found, one a row.
    /// </summary>
    public interface ITableLocatorField : ILocatorField
    {
        Guid LocatorId { get; set; }

        new string Name { get; set; }

        string DefaultValue { get; set; }

        ILocator Locator { get; set; }

        List<IAlternative> Results { get; }

        /// <summary>
        /// One-based index of the hit used in a row.
        /// </summary>
        int AlternativeIndex { get; set; }

        /// <summary>
        /// 1 takes one hit; 0 merges every hit from AlternativeIndex on; above 1 merges up to that
        /// many.
        /// </summary>
        int MaxAlternatives { get; set; }

        string MergeChars { get; set; }

        XmlElement SaveToXml(XmlDocument xml);

        List<ValidateResult> Validate(List<Guid> parentIds);
    }
}
