/*
 * Round-trips the validation configuration through a file. Rules, field formatters and one
 * validation profile are placed in the static collections, and CEBaseSettings writes the whole
 * configuration. The sections are then read back: formatters and rules first, then the profile, so
 * that the profile's field can be tied to the very objects just loaded, which the Assert.Same
 * checks prove. A second test drives the form editor view model through its string context
 * commands.
 */
using System.Xml;
using CECommon.Interfaces;
using CEActValidation;
using CEActValidation.Settings;
using CEActValidation.Settings.FieldFormatters;
using CEActValidation.Settings.ValidationRules;
using CEImport.Settings;
using SolveRia.ViewModels.Dialogs.ValidationEditorViewModels;
using VeltaRio;
using Xunit;

namespace Brateria.Tests.Designer.Validation
{
    [Collection("Validation")]
    public class CollectionsSaveLoadTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own temporary subfolder, so runs never share a file.
        /// </summary>
        private readonly string file = Path.Combine(Directory.CreateTempSubdirectory("validation").FullName, "config.xml");

        /// <summary>
        /// Deletes the folder and calls LoadFromXml with null on both collections and clears the
        /// validation profiles, so the static state set by a test is not left as it was for the
        /// next test in the Validation collection.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(Path.GetDirectoryName(file), true);
            ValidationRulesCollection.LoadFromXml(null, true);
            FieldFormattersCollection.LoadFromXml(null, true);
            ProfilesCollection.ValidationSettingsProfiles.Clear();
        }

        [Fact]
        public void RulesFormattersAndValidationProfilesSaveAndLoadBack()
        {
            var regex = new ValidationRuleRegex(false) { Name = "Postcode", Description = "Dutch postcode" };
            regex.Patterns.Add(new Pattern(true) { SearchPattern = @"\d{4}[A-Z]{2}", IgnoreSpaces = true });
            var lookup = new ValidationRuleLookup { Name = "Customer", DatabaseId = Guid.NewGuid(), MultiRecordHandling = MultiRecordHandling.Invalid };
            lookup.Fields.Add(new ValidationRuleLookupField { Name = "Code" });
            ValidationRulesCollection.RegexValidationRules.Add(regex);
            ValidationRulesCollection.LookupValidationRules.Add(lookup);
            ValidationRulesCollection.SimpleValidationRules.Add(new ValidationRuleSimple { Name = "Short", CheckMaxLength = true, MaxLength = 3 });
            var date = new FieldFormatterDate { Name = "Date", DateFormatsList = { DateFormats.YYYYMMDD, DateFormats.DDMMYY }, AmbiguousDateLogic = AmbiguousDateLogic.Invalid };
            FieldFormattersCollection.DateFieldFormatters.Add(date);
            FieldFormattersCollection.SimpleFieldFormatters.Add(new FieldFormatterSimple { Name = "Clean", ReplaceChars = { "a=b", "c=" }, OutputFormat = "{UCASE()}" });
            var profile = new ValidationSettings { Id = Guid.NewGuid(), Name = "Invoices", ProfileType = ValidationProfileTypes.Single };
            // The field refers to the date formatter and the lookup rule by object, and to the
            // lookup's "Code" field by name. After loading, the assertions at the end show these
            // are resolved back to objects.
            profile.DocumentValFields.Add(new ValidationField { Name = "Customer", Formatter = date, ValidationRule = lookup, ValidationRuleFieldName = "Code", FieldType = FieldTypes.Document });
            profile.DocumentTemplate.Items.Add(new ValidationFormTabItem { Header = "Main", Items = { new ValidationFormTextBox { Name = "Customer", LabelText = "Customer" } } });
            ProfilesCollection.ValidationSettingsProfiles.Add(profile);
            // Captures the serialized formatters and rules before the file is written, so the same
            // text can be compared after the reload.
            string saved = Save();

            new CEBaseSettings().SaveToXml(file);
            XmlElement xnMain = Load(file);
            // Formatters and rules must be loaded before the profile, because the profile's field
            // is asserted to hold the loaded instances from these collections.
            FieldFormattersCollection.LoadFromXml(xnMain.SelectSingleNode("FieldFormatters"), false);
            ValidationRulesCollection.LoadFromXml(xnMain.SelectSingleNode("ValidationRules"), false);
            // Only the first ValidationSettings node under ValidationSettingsProfiles is read.
            var loaded = (ValidationSettings)new ValidationSettings().LoadFromXml(xnMain.SelectSingleNode("ValidationSettingsProfiles/ValidationSettings"), false);

            // Identical XML before and after the file shows every rule and formatter property came
            // back.
            Assert.Equal(saved, Save());
            // AllItems lists simple, regex and then lookup rules, not the order they were added in
            // (regex, lookup, simple).
            Assert.Equal(new[] { "Short", "Postcode", "Customer" }, ValidationRulesCollection.AllItems.Select(p => p.Name));
            Assert.Equal(@"\d{4}[A-Z]{2}", ((ValidationRuleRegex)ValidationRulesCollection.RegexValidationRules[0]).Patterns.Single().SearchPattern);
            ValidationField field = loaded.DocumentValFields.Single();
            // Assert.Same: the loaded field holds the formatter instance from the loaded
            // collection, not a copy of it.
            Assert.Same(FieldFormattersCollection.DateFieldFormatters[0], field.Formatter);
            Assert.Same(ValidationRulesCollection.LookupValidationRules[0], field.ValidationRule);
            // The rule field name "Code" saved on the field is turned back into the lookup rule's
            // field of that name.
            Assert.Equal("Code", field.ValidationRuleField.Name);
            Assert.True(loaded.HasValidationRuleId(lookup.Id) && loaded.HasFormatterId(date.Id));
            Assert.Equal("Main", ((ValidationFormTabItem)loaded.DocumentTemplate.Items.Single()).Header);
            Assert.Equal("Customer", loaded.DocumentTemplate.Items.OfType<ValidationFormContainer>().Single().Items.OfType<ValidationFormTextBox>().Single().LabelText);
        }

        [Fact]
        public void FormEditorAddsAndRenamesAButtonBesideACombineRow()
        {
            var editor = new SolveRia.ValidationEditorDialogViewModel(new ValidationSettings(), FieldTypes.Document);
            editor.RunContextCommand.Execute("ADDTAB");
            DesignTabItem tab = editor.Children.OfType<DesignTabItem>().Single();
            tab.RunContextCommand.Execute("ADDCOMBINE");
            // Adding a button after a combine row still leaves exactly one button among the tab's
            // children, and it is named Button1.
            tab.RunContextCommand.Execute("ADDBUTTON");

            DesignButton button = tab.Children.OfType<DesignButton>().Single();
            Assert.Equal("Button1", button.Name);
            button.Name = "Save";
            Assert.Equal("Save", button.Name);
        }

        /// <summary>
        /// Both elements are made in one XmlDocument. The result is the formatters' outer XML
        /// followed by the rules'.
        /// </summary>
        private static string Save()
        {
            var xml = new XmlDocument();
            return FieldFormattersCollection.SaveToXml(xml).OuterXml + ValidationRulesCollection.SaveToXml(xml).OuterXml;
        }

        private static XmlElement Load(string fileName)
        {
            var xml = new XmlDocument();
            xml.Load(fileName);
            return xml.DocumentElement;
        }
    }
}
