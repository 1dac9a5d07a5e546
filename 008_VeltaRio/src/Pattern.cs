using System;
using System.Text.RegularExpressions;
using CECommon.Interfaces;
using CECommon.Structures;
using VeltaRio.Settings;

namespace VeltaRio
{
    /// <summary>
    /// A regular expression a locator searches for, with how the text is matched.
    /// </summary>
    [Serializable]
    public class Pattern : IExtractionPattern
    {
        public Pattern(bool enabled)
        {
            Enabled = enabled;
        }

        public string SearchPattern { get; set; } = "";

        public bool Enabled { get; set; }

        public bool IgnoreCase { get; set; }

        public string IgnoreChars { get; set; }

        public bool IgnoreSpaces { get; set; }

        public int Weight { get; set; }

        public Guid DictionaryId { get; set; }

        /// <summary>
        /// The dictionary of the configuration with DictionaryId; setting it sets DictionaryId.
        /// </summary>
        public Dictionary? Dictionary
        {
            get => DatabasesCollection.Dictionaries.FirstOrDefault(p => p.Id.Equals(DictionaryId)) as Dictionary;
            set => DictionaryId = value?.Id ?? Guid.Empty;
        }

        public LocatorAnchor Anchor { get; set; }

        /// <summary>
        /// The pattern must be a regular expression.
        /// </summary>
        public List<ValidateResult> Validate()
        {
            List<ValidateResult> results = new List<ValidateResult>();
            try
            {
                _ = new Regex(SearchPattern);
            }
            catch (ArgumentException ex)
            {
                results.Add(new ValidateResult("Invalid pattern: " + ex.Message));
            }
            return results;
        }
    }
}
