using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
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

        public bool WholeWord { get; set; }

        /// <summary>
        /// Characters read one way that stand for another (key read, value meant), e.g. 0 for O.
        /// </summary>
        public List<KeyValuePair<string, string>> Substitutions { get; set; } = new List<KeyValuePair<string, string>>();

        public string Description { get; set; }

        /// <summary>
        /// Checks that the pattern is a regular expression and that a dictionary marker has its
        /// dictionary.
        /// </summary>
        public List<ValidateResult> Validate(List<Guid> parentIds)
        {
            List<ValidateResult> results = new List<ValidateResult>();
            try
            {
                _ = new Regex(SearchPattern ?? "");
            }
            catch (ArgumentException ex)
            {
                results.Add(new ValidateResult("Pattern '" + SearchPattern + "' is no regular expression: " + ex.Message));
            }
            if ((SearchPattern ?? "").Contains("§§") && Dictionary == null && DictionaryId == Guid.Empty)
                results.Add(new ValidateResult("Pattern '" + SearchPattern + "' names a dictionary but has none"));
            return results;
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
