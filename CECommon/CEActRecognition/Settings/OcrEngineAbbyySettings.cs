using CECommon.Structures;

namespace CEActRecognition.Settings
{
    /// <summary>
    /// Settings of the OCR engine Abbyy.
    /// </summary>
    public class OcrEngineAbbyySettings : OcrEngineSettings
    {
        public AbbyyProfiles AbbyyProfile { get; set; }

        /// <summary>
        /// Characters that do not separate words.
        /// </summary>
        public string WordSepExcludedChars { get; set; }

        public WordSepLogic WordSepLogic { get; set; }

        /// <summary>
        /// Words are only recognised as words of Dictionary.
        /// </summary>
        public bool AllowWordsFromDictionaryOnly { get; set; }

        public Dictionary Dictionary { get; set; }

        /// <summary>
        /// Trained character patterns (.ptn) used beside the engine's own.
        /// </summary>
        public string OcrPatternsFile { get; set; } = "";

        public bool UseOcrPatternsFileOnly { get; set; }

        /// <summary>
        /// Each character's position and confidence are kept with the result.
        /// </summary>
        public bool StoreCharInfo { get; set; }

        public bool OptimizeAmounts { get; set; }

        /// <summary>
        /// Word boxes are equalised to the height of their line.
        /// </summary>
        public bool IsEnlargeWords { get; set; }

        /// <summary>
        /// Separator lines and barcodes do not split the text.
        /// </summary>
        public bool IgnoreSeparators { get; set; }

        public PreferExistingTextLogic PreferExistingText { get; set; }

        /// <summary>
        /// Files the product made itself are recognised too.
        /// </summary>
        public bool RecognizeGeneratedFiles { get; set; }

        /// <summary>
        /// The engine's own document is written beside the result.
        /// </summary>
        public bool IsExportFrDocument { get; set; }
    }
}
