using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CECommon.Structures;
using FREngine;

namespace CEActRecognition.Settings
{
    /// <summary>
    /// OCR settings of a zone of a zone template: what the zone holds and may hold.
    /// </summary>
    public class OcrZoneSettings : BaseRecognitionSettings
    {
        [XmlIgnore]
        public IEnumerable<OcrLanguages> SupportedLanguages => Enum.GetValues<OcrLanguages>();

        public List<OcrLanguages> Languages { get; set; } = new List<OcrLanguages>();

        public FieldMarkingTypeEnum FieldMarkingType { get; set; }

        /// <summary>
        /// The characters the zone may hold.
        /// </summary>
        public string CharSet { get; set; }

        public string Pattern { get; set; }

        public bool AllowWordsFromDictionaryOnly { get; set; }

        public BaseDataset Dictionary { get; set; }
    }
}
