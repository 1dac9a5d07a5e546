using System.Collections.Generic;

namespace CECommon.Interfaces
{
    /// <summary>
    /// The value an extraction gave a field.
    /// </summary>
    public interface IExtractionResult
    {
        IExtractionField ExtractionField { get; set; }

        string Value { get; set; }

        List<IAlternative> Alternatives { get; set; }
    }
}
