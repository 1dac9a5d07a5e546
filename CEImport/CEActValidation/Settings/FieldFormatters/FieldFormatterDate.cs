/*
 * Turns an extracted date text into one output form. Execute tries every entry of DateFormatsList
 * through Read and formats the first date found. Read builds match patterns from the name of the
 * format's enum value, then checks the parts against the month, day and year limits. Validate only
 * requires that at least one format is chosen.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using CECommon.Interfaces;
using CECommon.Structures;
using VeltaRio.Settings;

namespace CEActValidation.Settings.FieldFormatters
{
    /// <summary>
    /// A formatter of the Date kind: reads the value with its date formats in their order and
    /// writes the date in the output format (.NET date format, "yyyy-MM-dd" when empty). A
    /// two-digit year below RoundUpYear is of this century, otherwise of the last; a year outside
    /// MinYear..MaxYear (where set) is not read. A value no format reads, or that formats read as
    /// different dates with AmbiguousDateLogic Invalid, is left as it is.
    /// </summary>
    [Serializable]
    public class FieldFormatterDate : FieldFormatterBase
    {
        public List<DateFormats> DateFormatsList { get; set; } = new List<DateFormats>();

        /// <summary>
        /// Zero, the default, leaves this bound open; otherwise Read rejects any year below it.
        /// MaxYear works the same way for the upper bound.
        /// </summary>
        public int MinYear { get; set; }

        public int MaxYear { get; set; }

        public int RoundUpYear { get; set; } = 50;

        public string OutputFormat { get; set; }

        public AmbiguousDateLogic AmbiguousDateLogic { get; set; }

        public Guid DictionaryId { get; set; }

        /// <summary>
        /// Dictionary of month names; setting it sets DictionaryId.
        /// </summary>
        public BaseDataset Dictionary
        {
            // Searched again on every get; an Empty id, or an id not among the dictionaries, gives
            // null.
            get => DatabasesCollection.Dictionaries.FirstOrDefault(p => p.Id.Equals(DictionaryId));
            set => DictionaryId = value?.Id ?? Guid.Empty;
        }

        public override string Execute(WorkflowDocument doc, ExtractionResult result, int processId, IProgress<object> progress)
        {
            // A null value counts as empty; the untrimmed value is what comes back when no format
            // reads it.
            string value = result.Value ?? "";
            // Every format is tried so the ambiguity check can compare them; the list order
            // decides which date wins.
            List<DateTime> dates = DateFormatsList.Select(p => Read(value.Trim(), p)).Where(p => p.HasValue).Select(p => p.Value).ToList();
            // Example: "03/04/2021" read by a format with DD before MM and one with MM before DD
            // gives 3 April and 4 March. Invalid keeps the text, while any other logic outputs the
            // first format's date.
            if (!dates.Any() || (AmbiguousDateLogic == AmbiguousDateLogic.Invalid && dates.Distinct().Count() > 1))
                return value;
            return dates[0].ToString(string.IsNullOrEmpty(OutputFormat) ? "yyyy-MM-dd" : OutputFormat, CultureInfo.InvariantCulture);
        }

        public override List<ValidateResult> Validate()
        {
            List<ValidateResult> results = base.Validate();
            if (!DateFormatsList.Any())
                results.Add(new ValidateResult("No date formats selected"));
            return results;
        }

        private DateTime? Read(string value, DateFormats format)
        {
            string name = format.ToString();
            // YYYY is tried before YY, so a four-letter year stays one part; letters of the name
            // outside these tokens are ignored.
            List<string> parts = Regex.Matches(name, "DD|MONTH|MM|YYYY|YY").Select(p => p.Value).ToList();
            // Separated form: for a name with DD, MM and YYYY, "3.4.2021" matches.
            string separated = string.Join(@"[\s./,-]+", parts.Select(p => p == "YYYY" ? @"(\d{4})" : p == "MONTH" ? "([A-Za-z]+)" : p == "YY" ? @"(\d{2})" : @"(\d{1,2})"));
            // Compact form: day, month and short year need exactly two digits, so "03042021"
            // matches but "342021" does not.
            string compact = string.Join(@"\s*", parts.Select(p => p == "YYYY" ? @"(\d{4})" : p == "MONTH" ? "([A-Za-z]+)" : @"(\d{2})"));
            Match match = Regex.Match(value, "^(?:" + separated + ")$");
            if (!match.Success)
                match = Regex.Match(value, "^(?:" + compact + ")$");
            if (!match.Success)
                return null;

            // A part the format lacks stays 0, and the range check then rejects the date.
            int day = 0, month = 0, year = 0;
            for (int i = 0; i < parts.Count; i++)
            {
                // Each part is one capturing group, numbered in the order of parts.
                string text = match.Groups[i + 1].Value;
                switch (parts[i])
                {
                    case "DD":
                        day = int.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "MM":
                        month = int.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "MONTH":
                        // Matches the full English month name or its first three letters, in any
                        // case; "Sept" gives FindIndex -1, so month 0.
                        month = Array.FindIndex(CultureInfo.InvariantCulture.DateTimeFormat.MonthNames, p => p.Length > 0 && (p.Equals(text, StringComparison.OrdinalIgnoreCase) || p.Substring(0, 3).Equals(text, StringComparison.OrdinalIgnoreCase))) + 1;
                        break;
                    case "YYYY":
                        year = int.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    default:
                        int shortYear = int.Parse(text, CultureInfo.InvariantCulture);
                        int century = DateTime.Today.Year / 100 * 100;
                        // With RoundUpYear 50 in the 2000s, "49" reads as 2049 and "50" as 1950.
                        year = shortYear < RoundUpYear ? century + shortYear : century - 100 + shortYear;
                        break;
                }
            }
            // The month is checked before DaysInMonth is called, and Clamp keeps a year of 0 from
            // throwing before year < 1 rejects it; "31.04.2021" fails because April has 30 days.
            if (month < 1 || month > 12 || day < 1 || day > DateTime.DaysInMonth(Math.Clamp(year, 1, 9999), month)
                || (MinYear > 0 && year < MinYear) || (MaxYear > 0 && year > MaxYear) || year < 1)
                return null;
            return new DateTime(year, month, day);
        }
    }
}
