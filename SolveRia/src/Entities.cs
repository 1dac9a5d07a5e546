/*
 * Holds plain data for the settings screens: LanguageModel pairs a language id with its display
 * name, and MainSettings keeps static values for the language, mode flag, preview path, the MRU
 * and test string collections, and an encrypted connection string.
 */
using System.Collections.Specialized;
using CECommonUI;

namespace SolveRia
{
    public class LanguageModel
    {
        public LanguageModel(string id, string name)
        {
            this.LanguageID = id;
            this.LanguageName = name;
        }

        public string LanguageName { get; set; }

        public string LanguageID { get; set; }
    }

    /// <summary>
    /// Every member is static, so one set of values is shared across the process, and the
    /// collections stay null until something assigns them.
    /// </summary>
    public static class MainSettings
    {

        #region Properties
        public static string Language {get;set;}
        public static bool IsAdvancedMode {get;set;}
        public static string ValidationPreviewPath {get;set;}
        public static StringCollection MRU { get; set; }
        public static StringCollection TestDocumentSet { get; set; }
        public static StringCollection TestSuiteFiles { get; set; }
        public static string MainConnStringEncrypted { get; set; }
        #endregion

    }
}
