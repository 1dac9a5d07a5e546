/*
 * Reads the address block from the first OCR page of each matching document and keeps one result
 * per document in Results. For each document the start and end locators are run on that document
 * alone to get a top and a bottom, and the non-blank lines whose top lies in that band are kept.
 * The first line with an address-like token becomes MailAddress, and the other lines become the
 * name parts, which can be capped, merged or replaced by the whole block. Execute rebuilds Results
 * on every call and returns only the addresses, while FieldResults reads the Results of the last
 * Execute.
 */
using System.Text.RegularExpressions;
using CECommon.Interfaces;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// Reads the address block of a letter: the lines between the start and end locators' values
    /// (else the first page's upper half), the line with a mail address and the name lines.
    /// </summary>
    [Serializable]
    public class MailHeaderLocator : FormatLocator
    {
        /// <summary>
        /// The order is meaningful: position 0 is the address and position n is NamePart n, both
        /// for the ids made in the constructor and for the index FieldResults looks up.
        /// </summary>
        private static readonly string[] FieldNames = { "MailAddress", "NamePart1", "NamePart2", "NamePart3", "NamePart4", "NamePart5" };

        public MailHeaderLocator()
        {
            // Ids come from positions, so every instance gets the same field ids: index 0 ends in
            // 000000000001 and index 5 ends in 000000000006.
            Fields = FieldNames.Select((name, index) => (ILocatorField)new LocatorField { Id = Guid.Parse($"7a11ead0-0000-4000-8000-{index + 1:000000000000}"), Name = name }).ToList();
        }

        public override LocatorTypes LocatorType => LocatorTypes.MailHeader;

        public bool ShowBlocksOnly { get; set; }

        public bool IgnoreAddressNoDot { get; set; }

        public bool IgnoreNameAllCaps { get; set; }

        public bool MergeNameParts { get; set; }

        public bool MergeMidParts { get; set; }

        public bool PartialAddressOnly { get; set; }

        public Guid LocatorTableStartId { get; set; }

        public Guid LocatorTableEndId { get; set; }

        public ILocator LocatorTableStart
        {
            get => LocatorsCollection.GetItem(LocatorTableStartId);
            // Assigning null stores Guid.Empty.
            set => LocatorTableStartId = value?.Id ?? Guid.Empty;
        }

        public ILocator LocatorTableEnd
        {
            get => LocatorsCollection.GetItem(LocatorTableEndId);
            set => LocatorTableEndId = value?.Id ?? Guid.Empty;
        }

        public List<ILocatorField> Fields { get; set; }

        public List<IMailHeaderLocatorResult> Results { get; set; } = new List<IMailHeaderLocatorResult>();

        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string? fileCriteria = ".*", IDocumentProcess? docProcess = null, bool stopOnFirst = false)
        {
            progress?.Report(new ProgressMessage("Executing mail header locator: " + Name, processId, ProgressTypes.Verbose));
            // Results from an earlier run are discarded here, so results never mix between runs.
            Results = new List<IMailHeaderLocatorResult>();
            foreach (WorkflowDocument doc in MatchingDocuments(docs, fileCriteria))
            {
                ct.ThrowIfCancellationRequested();
                // Only the page with the lowest PageIndex is read; a document with no OCR result
                // or no pages adds no result at all.
                OcrPage page = GetOcrResult(doc, processId, progress, ct, docProcess)?.Pages.OrderBy(p => p.PageIndex).FirstOrDefault();
                if (page == null)
                    continue;
                // Without a start locator, or when it finds nothing, the top is 0; without an end
                // locator the bottom is 0.5, the upper half, but with one that finds nothing it is
                // 1; e.g. with neither set, lines whose Top lies in 0..0.5 are kept.
                double top = Bound(LocatorTableStart, doc, processId, progress, ct, 0), bottom = Bound(LocatorTableEnd, doc, processId, progress, ct, LocatorTableEnd == null ? 0.5 : 1);
                List<OcrLine> lines = page.Lines.Where(p => p.Top >= top && p.Top <= bottom && !string.IsNullOrWhiteSpace(p.Text)).ToList();
                MailHeaderLocatorResult result = new MailHeaderLocatorResult { FileNameFull = doc.StoredFullName, Document = doc };
                // With IgnoreAddressNoDot a line counts only if a dot follows the part after @.
                OcrLine mail = lines.FirstOrDefault(p => Regex.IsMatch(p.Text, IgnoreAddressNoDot ? @"\S+@\S+\.\S+" : @"\S+@\S+"));
                // The value is the first whitespace-free token with an @ in that line, matched
                // with the pattern that needs no dot.
                result.MailAddress = mail == null ? null : Line(mail, Regex.Match(mail.Text, @"\S+@\S+").Value);
                // A line with no letters equals its upper-case form, so IgnoreNameAllCaps drops it
                // too; MergeNameParts keeps just the first candidate, otherwise up to five are
                // kept.
                List<OcrLine> names = lines.Where(p => p != mail && !(IgnoreNameAllCaps && p.Text == p.Text.ToUpperInvariant())).Take(MergeNameParts ? 1 : 5).ToList();
                // Blocks only: the header block is one part, not split into names; merged middle
                // parts: the names between the first and the last are one part.
                if (ShowBlocksOnly && lines.Any())
                    names = new List<OcrLine> { Merge(lines) };
                else if (MergeMidParts && names.Count > 2)
                    names = new List<OcrLine> { names[0], Merge(names.GetRange(1, names.Count - 2)), names[^1] };
                // Each name part's value is its whole line text.
                result.NameParts = names.Select(p => Line(p, p.Text)).ToList();
                // With PartialAddressOnly a document without an address yields no result;
                // otherwise every document with a page does.
                if (!PartialAddressOnly || result.MailAddress != null)
                    Results.Add(result);
            }
            // Documents without an address add nothing to the returned list.
            return Results.OfType<MailHeaderLocatorResult>().Where(p => p.MailAddress != null).Select(p => p.MailAddress).ToList();
        }

        public override List<IAlternative> FieldResults(Guid fieldId)
        {
            // An unknown id gives -1, so the position below is -2, ElementAtOrDefault yields null
            // and the list comes back empty.
            int index = Fields.FindIndex(p => p.Id.Equals(fieldId));
            // Index 0 takes the address and index k takes NameParts[k - 1]; documents lacking that
            // part are left out.
            return Results.OfType<MailHeaderLocatorResult>().Select(p => index == 0 ? p.MailAddress : p.NameParts.ElementAtOrDefault(index - 1)).Where(p => p != null).ToList();
        }

        /// <summary>
        /// The top of the first value of the bounding locator on the document, else the default.
        /// </summary>
        private double Bound(ILocator locator, WorkflowDocument doc, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, double defaultTop)
        {
            // The bounding locator runs with no target text on this one document, so its first
            // value comes from this document's own text.
            IAlternative found = locator?.Execute(null, new List<WorkflowDocument> { doc }, processId, progress, ct)?.FirstOrDefault();
            return found?.Line?.Top ?? defaultTop;
        }

        /// <summary>
        /// One line over the given lines: their words, their texts joined by spaces.
        /// </summary>
        private static OcrLine Merge(List<OcrLine> lines)
        {
            // Callers pass only non-empty lists (a non-empty block, or the middle of at least
            // three names); the page index is taken from the first line.
            return new OcrLine { PageIndex = lines[0].PageIndex, Words = lines.SelectMany(p => p.Words).ToList(), Text = string.Join(" ", lines.Select(p => p.Text)) };
        }

        private static IAlternative Line(OcrLine line, string value)
        {
            return new Alternative { Value = value, Line = line, Confidence = 100 };
        }

        public override bool HasLocatorId(Guid id)
        {
            // Either bounding locator, or both, can hold the id.
            return LocatorTableStartId.Equals(id) || LocatorTableEndId.Equals(id);
        }

        public override void ReplaceLocatorId(Guid oldId, Guid newId)
        {
            // Both references are checked, so a locator used as start and end is renamed in both.
            if (LocatorTableStartId.Equals(oldId)) LocatorTableStartId = newId;
            if (LocatorTableEndId.Equals(oldId)) LocatorTableEndId = newId;
        }
    }
}
