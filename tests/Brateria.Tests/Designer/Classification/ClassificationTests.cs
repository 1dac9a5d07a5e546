/*
 * Checks that classification profiles sort documents into document types by file name and by
 * locator. This holds both after the configuration is saved and loaded and when the profile is
 * built through the designer view models. Match builds a top-level pattern of one classification
 * type plus a child Result pattern that names the document type to return. The last two tests
 * check how moving a field in ClassificationFieldsViewModel changes the order of
 * DocumentTypeFields, both after saving and when the rows were rebuilt after selection.
 */
using CEActClassification.Settings;
using CECommon.Structures;
using CEImport.Settings;
using SolveRia;
using VeltaRio;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using Xunit;
using MatchLogic = CEActClassification.Settings.MatchLogic;
using static Brateria.Tests.VeltaRio.OcrText;

namespace Brateria.Tests.Designer.Classification
{
    // LocatorsCollection is shared by the tests that register locators.
    [Collection("Projects")]
    public class ClassificationTests
    {
        /// <summary>
        /// The caller's action fills the type object for the chosen type, so the cast the caller
        /// makes must agree with type.
        /// </summary>
        private static ClassificationPattern Match(ClassificationTypes type, Action<ClassificationPattern> set, DocumentType result)
        {
            ClassificationPattern pattern = new ClassificationPattern { ClassificationType = type };
            set(pattern);
            pattern.Patterns.Add(new ClassificationPattern { MatchLogic = MatchLogic.Result, ClassificationTypeObject = new ClassificationTypeResult { DocumentTypeId = result.Id } });
            return pattern;
        }

        [Fact]
        public void SavedProfileClassifiesDocumentsByFileNameAndLocator()
        {
            FormatLocator letterText = new FormatLocator { Name = "dear", Patterns = { new Pattern(true) { SearchPattern = "Dear" } } };
            // The locator is placed in the shared LocatorsCollection before saving, since the
            // locator pattern refers to it.
            LocatorsCollection.AllItems = new List<BaseLocator> { letterText };
            DocumentType invoice = new DocumentType("Invoice"), letter = new DocumentType("Letter");
            ClassificationSettings settings = new ClassificationSettings
            {
                Name = "mail",
                DocumentTypes = { invoice, letter },
                Patterns =
                {
                    Match(ClassificationTypes.FileName, p => ((ClassificationTypeFileName)p.ClassificationTypeObject).Pattern = "^inv", invoice),
                    Match(ClassificationTypes.Locator, p => ((ClassificationTypeLocator)p.ClassificationTypeObject).Locator = letterText, letter)
                }
            };
            ProfilesCollection.ClassificationSettingsProfiles = new() { settings };
            string file = Path.Combine(Directory.CreateTempSubdirectory("classification").FullName, "config.xml");
            new CEBaseSettings().SaveToXml(file);
            new CEBaseSettings().LoadFromXml(file, true, false);
            ClassificationSettings loaded = (ClassificationSettings)ProfilesCollection.ClassificationSettingsProfiles[0];

            WorkflowDocument scan = Doc(Result(Line(0, 0.1, (0.1, "Dear"), (0.2, "customer"))));
            scan.OriginalFileName = "scan1.pdf";
            WorkflowDocument inv = Doc(Result(Line(0, 0.1, (0.1, "Total"))));
            inv.OriginalFileName = "invoice7.pdf";

            // scan1.pdf fails ^inv, but its text holds Dear, so only the locator pattern applies
            // and gives Letter. invoice7.pdf matches ^inv while its text Total has no Dear, so
            // only Invoice comes back.
            Assert.Equal("Letter", Assert.Single(loaded.Classify(scan, 0, 2, null, CancellationToken.None)).Name);
            Assert.Equal("Invoice", Assert.Single(loaded.Classify(inv, 1, 2, null, CancellationToken.None)).Name);
        }

        [Fact]
        public void NewPatternSetToFileNameTypeClassifiesByFileName()
        {
            DocumentType invoice = new DocumentType("Invoice");
            ClassificationSettings settings = new ClassificationSettings { Name = "mail", DocumentTypes = { invoice } };
            // The view model works on settings.Patterns itself, so the edits below show up in the
            // profile that classifies.
            ClassificationPatternsViewModel patterns = new ClassificationPatternsViewModel(settings.Patterns, null);
            patterns.AddPattern();
            ClassificationPatternTreeViewModel pattern = patterns.PatternTreeViewItems[0];
            pattern.PatternType = ClassificationTypes.FileName;
            ((ClassificationTypeFileNameViewModel)pattern.PatternTypeVm).Pattern = "^inv";
            // The child added under the file name pattern comes with a result type view model, in
            // which the invoice type is picked by its Id.
            pattern.AddPattern();
            ((ClassificationTypeResultViewModel)((ClassificationPatternTreeViewModel)pattern.Children[0]).PatternTypeVm).SelectedDocumentType = new(invoice.Id, "Invoice");

            Assert.Equal("Invoice", Assert.Single(settings.Classify(new WorkflowDocument("invoice7.pdf", "invoice7.pdf"), 0, 2, null, CancellationToken.None)).Name);
            // scan1.pdf fails ^inv and there is no other pattern, so no document type is returned.
            Assert.Empty(settings.Classify(new WorkflowDocument("scan1.pdf", "scan1.pdf"), 1, 2, null, CancellationToken.None));
        }

        [Fact]
        public void FieldMovedUpKeepsItsPlaceAfterSaveAndOpen()
        {
            DocumentType invoice = new DocumentType("Invoice");
            foreach (string name in new[] { "Number", "Total" })
                invoice.DocumentTypeFields.Add(new DocumentTypeField(new ExtractionField(), new CEActValidation.Settings.ValidationField()) { Name = name });
            ProfilesCollection.ClassificationSettingsProfiles = new() { new ClassificationSettings { Name = "mail", DocumentTypes = { invoice } } };
            ClassificationFieldsViewModel fields = new ClassificationFieldsViewModel(invoice, null);
            // Fields[1] is Total, so moving it up gives the order Total, Number, which must
            // survive the save and load.
            fields.SelectedField = fields.Fields[1];
            fields.MoveUpFieldCommand.Execute(null);

            string file = Path.Combine(Directory.CreateTempSubdirectory("classification").FullName, "config.xml");
            new CEBaseSettings().SaveToXml(file);
            new CEBaseSettings().LoadFromXml(file, true, false);
            ClassificationSettings loaded = (ClassificationSettings)ProfilesCollection.ClassificationSettingsProfiles[0];
            Assert.Equal(new[] { "Total", "Number" }, loaded.DocumentTypes[0].DocumentTypeFields.Select(p => p.Name));
        }

        [Fact]
        public void MoveDownOfRowDroppedByRebuildLeavesFieldOrder()
        {
            DocumentType invoice = new DocumentType("Invoice");
            foreach (string name in new[] { "Number", "Total" })
                invoice.DocumentTypeFields.Add(new DocumentTypeField(new ExtractionField(), new CEActValidation.Settings.ValidationField()) { Name = name });
            ClassificationFieldsViewModel fields = new ClassificationFieldsViewModel(invoice, null);
            fields.SelectedField = fields.Fields[0];
            // The rows are rebuilt while the old selected row is kept.
            fields.Settings = invoice;
            // The selected row is no longer among the rebuilt rows, and moving it down is expected
            // to leave Number before Total.
            fields.MoveDownFieldCommand.Execute(null);

            Assert.Equal(new[] { "Number", "Total" }, invoice.DocumentTypeFields.Select(p => p.Name));
        }
    }
}
