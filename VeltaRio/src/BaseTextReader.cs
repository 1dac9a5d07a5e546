using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CECommon.Interfaces;
using CECommon.Structures;
using VeltaRio.Settings.ExtractionTypes;

namespace VeltaRio
{
    /// <summary>
    /// Searches the text of documents with regular expressions and database records.
    /// </summary>
    public abstract class BaseTextReader
    {
        /// <summary>
        /// Searches a file and returns what was found with the recognition result it was found in.
        /// </summary>
        public abstract (List<IAlternative> Alternatives, OcrResult OcrResult) SearchRegex(string fileName, List<IExtractionPattern> patterns, Region region, bool ignoreEmptyAlternatives, bool stopOnFirst);

        /// <summary>
        /// Searches plain text; null when nothing is found.
        /// </summary>
        public abstract List<IAlternative> SearchRegex(string text, List<IExtractionPattern> patterns, bool ignoreEmptyAlternatives, bool stopOnFirst);

        /// <summary>
        /// Matches the enabled patterns in the text and returns a line for each match, or null when
        /// nothing matched. A pattern's IgnoreChars (and with IgnoreSpaces the spaces) are left out
        /// of the text before matching, so the value is the match without them. Given the line the
        /// text is from, a match takes the words of the line it covers that lie in the region (a
        /// match with none is dropped) and the line's page; without a line it is text only.
        /// </summary>
        public List<OcrLine> ProcessRegex(List<IExtractionPattern> patterns, string text, bool ignoreEmptyAlternatives, OcrLine line, Region region, bool stopOnFirst = false)
        {
            if (patterns == null || string.IsNullOrEmpty(text))
                return null;

            List<OcrLine> lines = new List<OcrLine>();
            List<(int Start, int End, OcrWord Word)> words = WordPositions(line, text);
            foreach (IExtractionPattern pattern in patterns.Where(p => p.Enabled && !string.IsNullOrEmpty(p.SearchPattern)))
            {
                // Positions in the text of the characters kept, so that a match leads back to the
                // words it covers.
                List<int> kept = new List<int>();
                StringBuilder filtered = new StringBuilder();
                for (int i = 0; i < text.Length; i++)
                {
                    if ((pattern.IgnoreChars ?? "").IndexOf(text[i]) >= 0 || (pattern.IgnoreSpaces && char.IsWhiteSpace(text[i])))
                        continue;
                    kept.Add(i);
                    filtered.Append(text[i]);
                }

                Regex regex = new Regex(pattern.SearchPattern, pattern.IgnoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
                foreach (Match match in regex.Matches(filtered.ToString()))
                {
                    if (ignoreEmptyAlternatives && string.IsNullOrWhiteSpace(match.Value))
                        continue;

                    OcrLine found = new OcrLine { Text = match.Value, BaseWeight = pattern.Weight, Anchor = pattern.Anchor };
                    if (line != null)
                    {
                        int start = match.Length == 0 ? -1 : kept[match.Index];
                        int end = match.Length == 0 ? -1 : kept[match.Index + match.Length - 1] + 1;
                        found.PageIndex = line.PageIndex;
                        found.Words.AddRange(words.Where(p => p.Start < end && p.End > start && InRegion(p.Word, region)).Select(p => p.Word));
                        if (!found.Words.Any())
                            continue;
                    }
                    lines.Add(found);
                    if (stopOnFirst)
                        return lines;
                }
            }
            return lines.Any() ? lines : null;
        }

        /// <summary>
        /// Looks the records of the locator's database up in the text: a value of a record counts
        /// as found when the text holds it (ignoring case), and the record's confidence is the
        /// share of its values found, in percent. The locator's Results get the records with a
        /// value found, best first, at most MaxResults of them (0 keeps all).
        /// </summary>
        protected void ProcessRecords(DatabaseLocator locator, string text)
        {
            List<LocalDbData> results = new List<LocalDbData>();
            foreach (List<KeyValuePair<string, string>> record in locator.Database.ReadRecords(locator.ProjectId))
            {
                LocalDbData data = new LocalDbData();
                data.Fields.AddRange(record.Select(p => new LocalDbDataField
                {
                    Name = p.Key,
                    ResultValue = p.Value,
                    IsFound = !string.IsNullOrWhiteSpace(p.Value) && text.Contains(p.Value.Trim(), StringComparison.OrdinalIgnoreCase)
                }));
                // With fields, only the searched ones count, each with its weight.
                List<(LocalDbDataField Value, double Weight)> searched = data.Fields.Select(p => (p, locator.Fields.OfType<DatabaseLocatorField>().FirstOrDefault(q => string.Equals(q.Name, p.Name, StringComparison.OrdinalIgnoreCase))))
                    .Where(p => !locator.Fields.Any() || (p.Item2?.IsSearch ?? false)).Select(p => (p.Item1, p.Item2?.Weight ?? 1)).ToList();
                data.Confidence = searched.Sum(p => p.Weight) > 0 ? (int)(searched.Where(p => p.Value.IsFound).Sum(p => p.Weight) * 100 / searched.Sum(p => p.Weight)) : 0;
                if (data.Confidence > 0)
                    results.Add(data);
            }
            results = results.OrderByDescending(p => p.Confidence).ToList();
            locator.Results = locator.MaxResults > 0 ? results.Take(locator.MaxResults).ToList() : results;
        }

        /// <summary>
        /// Where each word of the line stands in the text; none without a line.
        /// </summary>
        private static List<(int Start, int End, OcrWord Word)> WordPositions(OcrLine line, string text)
        {
            List<(int Start, int End, OcrWord Word)> positions = new List<(int Start, int End, OcrWord Word)>();
            int position = 0;
            foreach (OcrWord word in line?.Words ?? new List<OcrWord>())
            {
                int start = text.IndexOf(word.Text ?? "", position, StringComparison.Ordinal);
                if (start < 0)
                    continue;
                position = start + (word.Text ?? "").Length;
                positions.Add((start, position, word));
            }
            return positions;
        }

        private static bool InRegion(OcrWord word, Region region)
        {
            return region == null || new Rect(region.LocX / 100, region.LocY / 100, region.Width / 100, region.Height / 100).Contains(new Rect(word.Left, word.Top, word.Width, word.Height));
        }
    }
}
