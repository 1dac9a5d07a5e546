/*
 * Runs each validation rule type on one value and reads IsValidAll from the result. The simple
 * rule checks lengths and character sets, and the regex rule uses only its enabled patterns. The
 * lookup rule searches a CSV file registered as a local database, and the script rule calls a
 * class written into the scripts folder. Dispose clears the registered databases and deletes the
 * temporary folder.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CEActValidation.Settings.ValidationRules;
using CEScripting;
using VeltaRio;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using Xunit;

namespace Brateria.Tests.Designer.Validation
{
    // The data sets and the scripts folder are shared: these tests run one at a time.
    [Collection("Validation")]
    public class ValidationRuleTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("validation").FullName;

        public void Dispose()
        {
            DatabasesCollection.LocalDatabases.Clear();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// ruleField picks the lookup column that the value is compared with. With null, the lookup
        /// in this file matches against the Code column.
        /// </summary>
        private static bool Valid(ValidationRuleBase rule, string value, IValidationRuleField ruleField = null)
        {
            return rule.Execute(new WorkflowDocument(), new ExtractionResult { Value = value }, 0, null, CancellationToken.None, SrcApplications.Undefined, null, ruleField).IsValidAll;
        }

        [Theory]
        [InlineData("AB12", true)]
        [InlineData("A", false)]
        [InlineData("AB1234", false)]
        [InlineData("AB-1", false)]
        [InlineData("AB1X", false)]
        public void SimpleRuleChecksLengthAndCharacters(string value, bool valid)
        {
            // Traced: AB12 meets every check. A is shorter than 2 and AB1234 is longer than 5.
            // AB-1 has '-', which is not in AllowedChars. AB1X has X, which is allowed but also
            // unallowed, and it fails.
            var rule = new ValidationRuleSimple
            {
                CheckMinLength = true, MinLength = 2, CheckMaxLength = true, MaxLength = 5,
                CheckAllowedChars = true, AllowedChars = "ABX0123456789", CheckUnallowedChars = true, UnallowedChars = "X"
            };

            Assert.Equal(valid, Valid(rule, value));
        }

        [Fact]
        public void RegexRuleNeedsAnEnabledPatternMatchingTheWholeValue()
        {
            var rule = new ValidationRuleRegex(false);
            // The disabled ".*" pattern would match anything; NL12345 still fails below, so
            // disabled patterns are not used.
            rule.Patterns.Add(new Pattern(false) { SearchPattern = ".*" });
            rule.Patterns.Add(new Pattern(true) { SearchPattern = @"[a-z]{2}\d{4}", IgnoreCase = true, IgnoreSpaces = true, IgnoreChars = "-" });

            // Spaces and '-' are dropped and case is ignored, so "NL 12-34" is checked as NL1234:
            // two letters and four digits.
            Assert.True(Valid(rule, "NL 12-34"));
            // NL12345 contains a match in its first six characters but still fails: the pattern
            // has to cover the whole value.
            Assert.False(Valid(rule, "NL12345"));
            // A pattern that cannot be parsed is reported by Validate with an error text that
            // starts with "Invalid pattern: ", which is 17 characters long.
            Assert.Equal("Invalid pattern: ", new Pattern(true) { SearchPattern = "(" }.Validate().Single().ErrString.Substring(0, 17));
        }

        [Fact]
        public void LookupRuleFindsTheValueInTheLocalDatabase()
        {
            // The file is semicolon-separated with a header row. SelectedColumns names the
            // columns, and GenerateFields makes rule fields from them, including City.
            File.WriteAllLines(Path.Combine(folder, "customers.csv"), new[] { "Code;City", "C1;Berlin", "C2;Paris", "C3;Berlin" });
            var database = new LocalDatabase { Name = "Customers", ConnectionString = Path.Combine(folder, "customers.csv"), SelectedColumns = { "Code", "City" } };
            DatabasesCollection.LocalDatabases.Add(database);
            var rule = new ValidationRuleLookup { Database = database };
            rule.GenerateFields();
            IValidationRuleField city = rule.Fields.Single(p => p.Name == "City");

            // Lowercase c2 finds C2, so this match ignores case.
            Assert.True(Valid(rule, "c2"));
            Assert.False(Valid(rule, "C4"));
            Assert.False(Valid(rule, "C1", city));
            // Berlin is in two rows and still counts as valid by default.
            // MultiRecordHandling.Invalid makes the same value fail.
            Assert.True(Valid(rule, "Berlin", city));
            rule.MultiRecordHandling = MultiRecordHandling.Invalid;
            Assert.False(Valid(rule, "Berlin", city));
            rule.IsRequireWildcard = true;
            // With IsRequireWildcard set, '*' in the value acts as a wildcard, so Par* matches
            // Paris.
            Assert.True(Valid(rule, "Par*", city));
        }

        [Fact]
        public void ScriptRuleAsksItsScript()
        {
            CEScripting.Scripting.ScriptsFolder = folder;
            Directory.CreateDirectory(Path.Combine(folder, "ValidationRules"));
            File.WriteAllText(Path.Combine(folder, "ValidationRules", "OrderNumberRule.cs"),
                "public class OrderNumberRule { public bool Validate(string value) { return value.StartsWith(\"ORD\"); } }");
            // The rule's Name, the file name and the class name are all OrderNumberRule. The
            // result of the script's Validate becomes the rule's result.
            var rule = new ValidationRuleScript { Name = "OrderNumberRule" };

            Assert.True(Valid(rule, "ORD-1"));
            Assert.False(Valid(rule, "INV-1"));
        }
    }
}
