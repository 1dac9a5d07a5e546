using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CEActRecognition.Settings
{
    /// <summary>
    /// Engine part of an OCR settings profile.
    /// </summary>
    [XmlInclude(typeof(OcrEngineAbbyySettings))]
    public class OcrEngineSettings : BaseRecogEngineSettings
    {
        /// <summary>
        /// The languages the engine can recognise.
        /// </summary>
        [XmlIgnore]
        public virtual IEnumerable<OcrLanguages> SupportedLanguages => Enum.GetValues<OcrLanguages>();

        /// <summary>
        /// The languages recognised.
        /// </summary>
        public List<OcrLanguages> Languages { get; set; } = new List<OcrLanguages>();
    }
}
