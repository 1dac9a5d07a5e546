using System.Text.RegularExpressions;

namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// Which test documents a run takes: with a golden set and a type filter, those whose golden
    /// row's expected process key the filter (a regular expression, ignoring case) matches; else
    /// all.
    /// </summary>
    public sealed class SelectionListTestFilter
    {
        private readonly SelectionListGoldenSet goldenSet;
        private readonly Regex filter;

        public SelectionListTestFilter(SelectionListGoldenSet goldenSet, string typeFilterRegex)
        {
            this.goldenSet = goldenSet;
            filter = goldenSet == null || string.IsNullOrWhiteSpace(typeFilterRegex) ? null : new Regex(typeFilterRegex, RegexOptions.IgnoreCase);
        }

        public bool IsEnabled => filter != null;

        public bool Includes(string fileName, string relativePath)
        {
            return filter == null || filter.IsMatch(goldenSet.Find(fileName, relativePath)?.ExpectedProcessKey ?? "");
        }
    }
}
