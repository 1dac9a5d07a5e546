/*
 * Exercises rule patterns, the conditions a rule checks against an ImportInfo describing an
 * imported file or mail. Match builds a leaf pattern the way the pattern tree does, IsMatch
 * evaluates a pattern, Pdf writes small test PDFs, and SaveAndOpen round-trips a rule through the
 * configuration file. The tests cover file and mail fields, locator, script and dictionary pattern
 * types, AND/OR/NOT combination, and what survives saving. Several tests replace static state
 * (rule profiles, dictionaries, locators, the scripts folder), which is why the class belongs to
 * the Configuration collection, whose tests run one at a time.
 */
using CECommon;
using CECommon.Settings;
using CECommon.Structures;
using CEImport.Settings;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using VeltaRio;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using VeltaRio.Settings.Patterns.PatternTypes;
using Xunit;
using static Brateria.Tests.VeltaRio.OcrText;

namespace Brateria.Tests.Designer.Rules
{
    [Collection("Configuration")]
    public class RulePatternTests
    {
        /// <summary>
        /// A match pattern of a type, as the pattern tree makes one (type name, then its settings).
        /// </summary>
        private static RulePattern Match(Applications application, RulePatternTypes type, string matchObject = "", MatchObjectTypes objectType = MatchObjectTypes.Regex, MatchComparators comparator = MatchComparators.Contains, Action<PatternTypeSimple> settings = null)
        {
            var pattern = new RulePattern(application);
            pattern.SetMatchLogic(MatchLogic.All);
            pattern.PatternTypeString = type.ToString();
            pattern.MatchObject = matchObject;
            pattern.MatchObjectType = objectType;
            pattern.MatchComparator = comparator;
            // The callback comes after the type string because the tests' lambdas cast
            // PatternTypeObject to the settings class of that type. A null callback is skipped.
            settings?.Invoke(pattern.PatternTypeObject);
            return pattern;
        }

        /// <summary>
        /// Only the pattern and the import info vary between tests; every other argument is fixed
        /// here.
        /// </summary>
        private static bool IsMatch(BasePattern pattern, ImportInfo info) =>
            pattern.IsMatch(info, false, null, CancellationToken.None, Guid.Empty, null, false);

        /// <summary>
        /// The rule as it comes back when the designer saves the configuration and opens it again.
        /// </summary>
        private static RuleSettings SaveAndOpen(RuleSettings rule)
        {
            string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "config.xml");
            // The rule list is replaced, not appended to, so the saved file holds just this rule
            // and Assert.Single can pick it out after loading.
            ProfilesCollection.RuleProfiles = new List<SettingsProfile> { rule };
            new CEBaseSettings().SaveToXml(file);
            new CEBaseSettings().LoadFromXml(file, true, false);
            var loaded = (RuleSettings)Assert.Single(ProfilesCollection.RuleProfiles);
            // Reset afterwards so that other tests start without rules. The temporary folder is
            // left in place.
            ProfilesCollection.RuleProfiles = new List<SettingsProfile>();
            return loaded;
        }

        private static string Pdf(string folder, string name, string text)
        {
            var builder = new PdfDocumentBuilder();
            PdfPageBuilder page = builder.AddPage(PageSize.A4);
            // A null text gives a blank page, which is how the tests make a PDF that has no text.
            if (text != null)
                page.AddText(text, 12, new PdfPoint(50, 700), builder.AddStandard14Font(Standard14Font.Helvetica));
            string file = Path.Combine(folder, name);
            File.WriteAllBytes(file, builder.Build());
            return file;
        }

        [Fact]
        public void FilePatternsMatchNameFoldersDateImportFieldsAndPdfs()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            string invoice = Pdf(folder, "Invoice_12.pdf", "Invoice 12");
            string scan = Pdf(folder, "scan.pdf", null);
            // FolderNameFull points to a subfolder 'in' of the temporary folder. Parent folder
            // level 1 is therefore 'in', level 2 is the temporary folder's own name, and level 3
            // is its parent's name.
            var info = new ImportInfo(ImportObjectTypes.File) { FileNameFull = invoice, FolderNameFull = Path.Combine(folder, "in"), DateReceived = new DateTime(2024, 5, 1) };
            // Of the two child documents, the invoice PDF carries text and the scan PDF does not.
            // Exactly one has text, and neither is protected or signed.
            info.Children.Add(new WorkflowDocument("Invoice_12.pdf", invoice));
            info.Children.Add(new WorkflowDocument("scan.pdf", scan));
            info.ImportFields.Add(new ImportField { Name = "Customer", Value = "C-100" });

            // Each of these must match. Together they show that comparisons ignore case: 'PDF'
            // against '.pdf', 'invoice_' against 'Invoice_12', and the field name 'customer'
            // against 'Customer'. They also show that the extension is compared without its dot.
            var matching = new[]
            {
                Match(Applications.File, RulePatternTypes.FileExtension, "PDF", MatchObjectTypes.Fixed, MatchComparators.Equals),
                Match(Applications.File, RulePatternTypes.FileName, @"^invoice_\d+"),
                Match(Applications.File, RulePatternTypes.ParentFolderLvl1, "in", MatchObjectTypes.Fixed, MatchComparators.Equals),
                Match(Applications.File, RulePatternTypes.ParentFolderLvl2, Path.GetFileName(folder), MatchObjectTypes.Fixed, MatchComparators.Equals),
                Match(Applications.File, RulePatternTypes.ParentFolderLvl3, Path.GetFileName(Path.GetDirectoryName(folder)), MatchObjectTypes.Fixed, MatchComparators.Equals),
                Match(Applications.File, RulePatternTypes.DatePeriod, settings: p => ((PatternTypePeriod)p).DateAfter = new DateTime(2024, 1, 1)),
                Match(Applications.File, RulePatternTypes.BatchImportField, "C-1", MatchObjectTypes.Fixed, MatchComparators.StartsWith, p => ((PatternTypeImportField)p).FieldName = "customer"),
                Match(Applications.File, RulePatternTypes.PdfText, settings: p => ((PatternTypePdfType)p).Count = 1),
                Match(Applications.File, RulePatternTypes.PdfProtected, settings: p => ((PatternTypePdfType)p).Count = 0),
                Match(Applications.File, RulePatternTypes.PdfSigned, settings: p => ((PatternTypePdfType)p).Count = 0)
            };
            // The pattern type name is passed as the failure message, so a failing case names
            // itself.
            Assert.All(matching, p => Assert.True(IsMatch(p, info), p.PatternTypeString));

            // Each of these must fail. 'pd' is only part of the extension, and the folder is 'in',
            // not 'out'. The received date lies after the DateBefore bound. No 'Supplier' field
            // exists, even for '.*'. Only one PDF, not two, has text.
            var failing = new[]
            {
                Match(Applications.File, RulePatternTypes.FileExtension, "pd", MatchObjectTypes.Fixed, MatchComparators.Equals),
                Match(Applications.File, RulePatternTypes.FolderName, "^out"),
                Match(Applications.File, RulePatternTypes.DatePeriod, settings: p => ((PatternTypePeriod)p).DateBefore = new DateTime(2024, 1, 1)),
                Match(Applications.File, RulePatternTypes.BatchImportField, ".*", settings: p => ((PatternTypeImportField)p).FieldName = "Supplier"),
                Match(Applications.File, RulePatternTypes.PdfText, settings: p => ((PatternTypePdfType)p).Count = 2)
            };
            Assert.All(failing, p => Assert.False(IsMatch(p, info), p.PatternTypeString));
        }

        [Fact]
        public void MailPatternsMatchHeaderBodyFolderAndAttachments()
        {
            // Only the fields the mail patterns read are set. The two children model one document
            // attachment and one inline image.
            var info = new ImportInfo(ImportObjectTypes.SingleMail) { From = "billing@supplier.test", To = "scan@example.test", Subject = "Invoice 42", Body = "Please pay", BodyHtml = "<p>Please pay</p>", ParentMailFolder = "Inbox/Invoices" };
            info.Children.Add(new WorkflowDocument("invoice.pdf", "invoice.pdf", MailAttachmentTypes.Document));
            info.Children.Add(new WorkflowDocument("logo.png", "logo.png", MailAttachmentTypes.Inline));

            Assert.True(IsMatch(Match(Applications.Mail, RulePatternTypes.From, @"@supplier\.test", comparator: MatchComparators.EndsWith), info));
            Assert.True(IsMatch(Match(Applications.Mail, RulePatternTypes.Subject, "invoice", MatchObjectTypes.Fixed), info));
            Assert.True(IsMatch(Match(Applications.Mail, RulePatternTypes.MailFolder, "Inbox/Invoices", MatchObjectTypes.Fixed, MatchComparators.Equals), info));
            // To holds only the scan address, so 'billing' is not found there.
            Assert.False(IsMatch(Match(Applications.Mail, RulePatternTypes.To, "billing"), info));
            // With Fixed, the dot in 'pay.' is literal, and the body has no full stop, so Contains
            // fails.
            Assert.False(IsMatch(Match(Applications.Mail, RulePatternTypes.Body, "pay.", MatchObjectTypes.Fixed), info));
            Assert.True(IsMatch(Match(Applications.Mail, RulePatternTypes.BodyHtml, "<p>", MatchObjectTypes.Fixed, MatchComparators.StartsWith), info));
            // Exactly one attachment is a document ending in .pdf, which meets the count of 1.
            Assert.True(IsMatch(Match(Applications.Mail, RulePatternTypes.AttCountInclude, @"\.pdf$", settings: p => { ((PatternTypeAttCount)p).AttachmentType = MailAttachmentTypes.Document; ((PatternTypeAttCount)p).Count = 1; }), info));
            // Of the two attachments, only logo.png falls outside the .pdf regex, which agrees
            // with the exclude count of 1.
            Assert.True(IsMatch(Match(Applications.Mail, RulePatternTypes.AttCountExclude, @"\.pdf$", settings: p => ((PatternTypeAttCount)p).Count = 1), info));
            // GreaterThan 1 would need two or more .pdf attachments, and there is only one.
            Assert.False(IsMatch(Match(Applications.Mail, RulePatternTypes.AttCountInclude, @"\.pdf$", settings: p => { ((PatternTypeAttCount)p).CompareLogic = CompareLogic.GreaterThan; ((PatternTypeAttCount)p).Count = 1; }), info));
        }

        [Fact]
        public void LocatorPatternMatchesWhatTheLocatorFinds()
        {
            var locator = new FormatLocator { Name = "invoice number", Patterns = { new Pattern(true) { SearchPattern = @"INV-\d+" } } };
            var info = new ImportInfo(ImportObjectTypes.File);
            // The document's OCR text holds the words 'Invoice' and 'INV-42', built with the
            // OcrText helpers.
            info.Children.Add(Doc(Result(Line(0, 0.1, (0.1, "Invoice"), (0.3, "INV-42")))));

            // The locator's regex INV-\d+ finds 'INV-42', so Equals against that value matches,
            // while 'INV-7' does not.
            Assert.True(IsMatch(Match(Applications.File, RulePatternTypes.Locator, "INV-42", MatchObjectTypes.Fixed, MatchComparators.Equals, p => ((PatternTypeLocator)p).Locator = locator), info));
            Assert.False(IsMatch(Match(Applications.File, RulePatternTypes.Locator, "INV-7", MatchObjectTypes.Fixed, MatchComparators.Equals, p => ((PatternTypeLocator)p).Locator = locator), info));
        }

        [Fact]
        public void LogicPatternsCombineTheirChildren()
        {
            // The file name a.pdf contains 'pdf' but not 'tif' under the default regex Contains
            // comparison.
            var info = new ImportInfo(ImportObjectTypes.File) { FileNameFull = "a.pdf" };
            RulePattern pdf = Match(Applications.File, RulePatternTypes.FileExtension, "pdf"), tif = Match(Applications.File, RulePatternTypes.FileExtension, "tif");
            // Builds a combining pattern with the given logic over the given children, with no
            // pattern type of its own.
            RulePattern Logic(MatchLogic logic, params RulePattern[] children)
            {
                var pattern = new RulePattern(Applications.File);
                pattern.SetMatchLogic(logic);
                pattern.Patterns.AddRange(children);
                return pattern;
            }

            // A new rule's root is an AND; its always-true child (type All) matches anything.
            RuleSettings rule = new RuleSettings();
            rule.Pattern.Patterns.Add(new RulePattern(Applications.File) { MatchLogic = MatchLogic.ALWAYSTRUE });
            Assert.True(IsMatch(rule.Pattern, info));
            // AND needs every child to match, and tif fails.
            Assert.False(IsMatch(Logic(MatchLogic.AND, pdf, tif), info));
            Assert.True(IsMatch(Logic(MatchLogic.OR, tif, pdf), info));
            // An OR with no children matches nothing.
            Assert.False(IsMatch(Logic(MatchLogic.OR), info));
            // NOT inverts its single child, so the failing tif gives true.
            Assert.True(IsMatch(Logic(MatchLogic.NOT, tif), info));
        }

        [Fact]
        public void ScriptPatternMatchesAsItsScriptSays()
        {
            // The templates are needed because the script is created from SampleRulePattern.
            string folder = Brateria.Tests.Designer.Scripting.ScriptingTests.NewSolution(true);
            // A new rule pattern script starts from its template; its method is then written.
            CEScripting.Scripting.DocumentLoadNoReturn("InvoiceFiles", "RulePatterns", "SampleRulePattern");
            string script = Path.Combine(folder, "RulePatterns", "InvoiceFiles.cs");
            // The edit relies on the template's method containing 'return true;'. Without that
            // text, Replace would change nothing, the scan file would match too, and the last
            // assert would fail.
            File.WriteAllText(script, File.ReadAllText(script).Replace("return true;", "return info.FileName.StartsWith(\"invoice\");"));
            var rule = new RuleSettings { Name = "Invoices" };
            rule.Pattern.Patterns.Add(Match(Applications.File, RulePatternTypes.Script, settings: p => ((PatternTypeScript)p).ScriptClass = "InvoiceFiles"));

            // The pattern is evaluated only after a save and open, which shows the script pattern
            // keeps its class name through the file.
            RuleSettings loaded = SaveAndOpen(rule);

            // The file name comes from FileNameFull, here 'invoice_12.pdf', which starts with
            // 'invoice'.
            Assert.True(IsMatch(loaded.Pattern, new ImportInfo(ImportObjectTypes.File) { FileNameFull = "/in/invoice_12.pdf" }));
            Assert.False(IsMatch(loaded.Pattern, new ImportInfo(ImportObjectTypes.File) { FileNameFull = "/in/scan.pdf" }));
        }

        [Fact]
        public void DictionaryPatternMatchesTheValuesOfItsDictionary()
        {
            string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "suppliers.txt");
            // The blank middle line is part of the test. Every text ends with an empty string, so
            // the failing From below shows that an empty entry matches nothing.
            File.WriteAllLines(file, new[] { "acme.test", "", "globex.test" });
            var suppliers = new global::VeltaRio.Settings.ExtractionTypes.Dictionary { Name = "Suppliers", ConnectionString = file };
            DatabasesCollection.Dictionaries = new List<BaseDataset> { suppliers };
            RulePattern from = Match(Applications.Mail, RulePatternTypes.From, objectType: MatchObjectTypes.Dictionary, comparator: MatchComparators.EndsWith);
            from.Dictionary = suppliers;
            var rule = new RuleSettings { Name = "Suppliers" };
            rule.Pattern.Patterns.Add(from);

            RuleSettings loaded = SaveAndOpen(rule);

            // Loading links the pattern to the same entry object held in DatabasesCollection, not
            // to a separate copy.
            Assert.Same(DatabasesCollection.Dictionaries[0], loaded.Pattern.Patterns[0].Dictionary);
            Assert.True(IsMatch(loaded.Pattern, new ImportInfo(ImportObjectTypes.SingleMail) { From = "billing@Globex.test" }));
            // 'acme.test' appears in the address, but not at the end, so EndsWith fails.
            Assert.False(IsMatch(loaded.Pattern, new ImportInfo(ImportObjectTypes.SingleMail) { From = "acme.test@initech.test" }));
        }

        [Fact]
        public void LocatorPatternReadsTheMailFoldersAndTheArchivesOfItsDocuments()
        {
            var locator = new FormatLocator { Name = "invoice number", Patterns = { new Pattern(true) { SearchPattern = @"INV-\d+" } } };
            // The mail folder holds 'INV-7', and the only document is an archive whose child holds
            // 'INV-42'.
            var info = new ImportInfo(ImportObjectTypes.SingleMail) { ParentMailFolder = "Inbox/INV-7" };
            var zip = new WorkflowDocument("invoices.zip", "invoices.zip");
            zip.Children.Add(Doc(Result(Line(0, 0.1, (0.3, "INV-42")))));
            info.Children.Add(zip);
            // Builds a locator pattern that uses the shared locator and reads from the given
            // target.
            RulePattern Target(PatternTypeLocator.TargetTypes target, string value) => Match(Applications.Mail, RulePatternTypes.Locator, value, MatchObjectTypes.Fixed, MatchComparators.Equals,
                p => { ((PatternTypeLocator)p).Locator = locator; ((PatternTypeLocator)p).TargetType = target; });

            // Folders reads the mail folder, so it finds INV-7 but not INV-42.
            Assert.True(IsMatch(Target(PatternTypeLocator.TargetTypes.Folders, "INV-7"), info));
            Assert.False(IsMatch(Target(PatternTypeLocator.TargetTypes.Folders, "INV-42"), info));
            // RelatedArchive reaches the document inside the zip and finds INV-42.
            Assert.True(IsMatch(Target(PatternTypeLocator.TargetTypes.RelatedArchive, "INV-42"), info));
            Assert.False(IsMatch(Target(PatternTypeLocator.TargetTypes.BrateriaArchive, "INV-7"), info));
        }

        [Fact]
        public void RuleKeepsItsLocatorWhenTheConfigurationIsSavedAndOpened()
        {
            var locator = new FormatLocator { Name = "invoice number", Patterns = { new Pattern(true) { SearchPattern = @"INV-\d+" } } };
            // The locator is put in the static collection so that loading can resolve the saved
            // locator id back to an object.
            LocatorsCollection.AllItems = new List<BaseLocator> { locator };
            var rule = new RuleSettings { Name = "Invoices", RuleApplication = Applications.Mail };
            rule.Pattern.Patterns.Add(Match(Applications.Mail, RulePatternTypes.Locator, "INV-42", MatchObjectTypes.Fixed, MatchComparators.Equals, p => ((PatternTypeLocator)p).Locator = locator));
            // A second pattern checks that the exclude count type, the count and the match object
            // also survive the file.
            rule.Pattern.Patterns.Add(Match(Applications.Mail, RulePatternTypes.AttCountExclude, "x", settings: p => ((PatternTypeAttCount)p).Count = 3));

            RuleSettings loaded = SaveAndOpen(rule);

            // The rule was saved with RuleApplication Mail, but the asserted value after loading
            // is Applications.Brateria. The root keeps its AND.
            Assert.Equal(("Invoices", Applications.Brateria, MatchLogic.AND), (loaded.Name, loaded.RuleApplication, loaded.Pattern.MatchLogic));
            var pattern = (PatternTypeLocator)loaded.Pattern.Patterns[0].PatternTypeObject;
            // The saved id equals the original locator's id, and the resolved object is the first
            // entry of LocatorsCollection.FormatLocators.
            Assert.Equal((locator.Id, LocatorsCollection.FormatLocators[0]), (pattern.LocatorId, pattern.Locator));
            var info = new ImportInfo(ImportObjectTypes.File);
            info.Children.Add(Doc(Result(Line(0, 0.1, (0.1, "Invoice"), (0.3, "INV-42")))));
            // The resolved locator still works: it finds INV-42 as it did before saving.
            Assert.True(IsMatch(loaded.Pattern.Patterns[0], info));
            var attCount = (PatternTypeAttCount)loaded.Pattern.Patterns[1].PatternTypeObject;
            Assert.Equal((PatternTypeAttCount.AttCountTypes.Exclude, 3, "x"), (attCount.AttCountType, attCount.Count, loaded.Pattern.Patterns[1].MatchObject));
            // Saving leaves the original rule's pattern pointing at the same locator instance.
            Assert.Same(locator, ((PatternTypeLocator)rule.Pattern.Patterns[0].PatternTypeObject).Locator);
        }
    }
}
