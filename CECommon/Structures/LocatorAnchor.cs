using System;
using System.Collections.Generic;

namespace CECommon.Structures
{
    /// <summary>
    /// A text searched near a value: a value in one of the positions, within the distance
    /// (percent of the page), gains the anchor's weight. A pattern "§§" stands for the entries of
    /// the dictionary.
    /// </summary>
    [Serializable]
    public class LocatorAnchor : Interfaces.ILocatorAnchor
    {
        public string SearchPattern { get; set; } = "";

        public bool Enabled { get; set; } = true;

        public int Weight { get; set; }

        public double AnchorDistanceX { get; set; }

        public double AnchorDistanceY { get; set; }

        public AnchorDistanceLogic AnchorDistanceLogic { get; set; }

        public List<AnchorPositions> AnchorPositions { get; set; } = new List<AnchorPositions>();

        public Guid DictionaryId { get; set; }

        public Dictionary Dictionary { get; set; }

        /// <summary>
        /// Checks that the anchor's pattern is a regular expression.
        /// </summary>
        public List<Interfaces.ValidateResult> Validate(List<Guid> parentIds)
        {
            List<Interfaces.ValidateResult> results = new List<Interfaces.ValidateResult>();
            try
            {
                _ = new System.Text.RegularExpressions.Regex(SearchPattern ?? "");
            }
            catch (ArgumentException ex)
            {
                results.Add(new Interfaces.ValidateResult("Anchor '" + SearchPattern + "' is no regular expression: " + ex.Message));
            }
            return results;
        }
    }
}
