using System;
using System.Collections.Generic;

namespace CECommon.Structures
{
    /// <summary>
    /// The recognition result of one file: its pages, what kind of run made it and the settings
    /// profile it was made with (an empty id for text that was already in the file).
    /// </summary>
    public class OcrResult
    {
        public RecogResultTypes ResultType { get; set; }

        public Guid ProfileId { get; set; }

        public List<OcrPage> Pages { get; set; } = new List<OcrPage>();
    }
}
