/*
 * Runs each field formatter type on a single value through Execute, with an empty WorkflowDocument
 * and no further context, and checks the text returned. The cases cover a script formatter built
 * from its template, the simple formatter's cleaning and output template, date reading with
 * ambiguous dates and two-digit years, and amount parsing of decimal signs and negatives. Where a
 * value cannot be formatted, the input comes back unchanged unless DefaultEmptyField is set.
 */
using CECommon.Structures;
using CEActValidation.Settings.FieldFormatters;
using VeltaRio.Settings;
using Xunit;

namespace Brateria.Tests.Designer.Validation
{
    public class FieldFormatterTests
    {
        private static string Format(FieldFormatterBase formatter, string value)
        {
            return formatter.Execute(new WorkflowDocument(), new ExtractionResult { Value = value }, 0, null);
        }

        [Fact]
        public void NewScriptFormatterFormatsWithTheScriptOfItsTemplate()
        {
            // Sets up a new scripting solution before the formatter's script is generated;
            // GenerateEditor below uses the formatter's Name as the script name.
            Brateria.Tests.Designer.Scripting.ScriptingTests.NewSolution(true);
            var formatter = new FieldFormatterScript { Name = "CustomerNumber" };
            // The editor of a new script formatter creates its script from the template.
            CEScripting.Scripting.GenerateEditor(formatter.Name, "FieldFormatters", "SampleFieldFormatter");

            // The script from the template returns the value as it was given.
            Assert.Equal("C-100", Format(formatter, "C-100"));
        }

        [Fact]
        public void SimpleFormatterCleansAndWritesTheOutputFormat()
        {
            var formatter = new FieldFormatterSimple
            {
                RemoveSpaces = true, CheckRemoveChars = true, RemoveChars = ".", CheckReplaceChars = true, ReplaceChars = { "O=0" },
                OutputFormat = "{LEFT(2)}-{LEADINGZERO(8)}-{MID(3,2)}-{ucase()}"
            };

            // Traced: "ab 1.2O0" loses its space ("ab1.2O0"), then the dot ("ab12O0"), then O
            // becomes 0 ("ab1200"). LEFT(2) gives "ab", LEADINGZERO(8) gives "00ab1200", MID(3,2)
            // gives "12" and ucase() gives "AB1200".
            Assert.Equal("ab-00ab1200-12-AB1200", Format(formatter, "ab 1.2O0"));
        }

        [Fact]
        public void DateFormatterReadsItsFormatsAndHandlesAmbiguousDates()
        {
            var formatter = new FieldFormatterDate { DateFormatsList = { DateFormats.DDMMYYYY, DateFormats.MMDDYYYY, DateFormats.DDMONTHYYYY }, OutputFormat = "dd-MM-yyyy" };

            // 03.04.2020 fits both DDMMYYYY and MMDDYYYY. By default the first listed format is
            // used, so it reads as 3 April.
            Assert.Equal("03-04-2020", Format(formatter, "03.04.2020"));
            // 25 cannot be a month, so 12/25/2020 fits only MMDDYYYY and is not ambiguous.
            Assert.Equal("25-12-2020", Format(formatter, "12/25/2020"));
            Assert.Equal("05-03-2021", Format(formatter, "5 Mar 2021"));
            // Text that fits no format comes back unchanged.
            Assert.Equal("no date", Format(formatter, "no date"));
            formatter.AmbiguousDateLogic = AmbiguousDateLogic.Invalid;
            // With AmbiguousDateLogic.Invalid, the ambiguous date is left as it was, while the
            // unambiguous one below is still formatted.
            Assert.Equal("03.04.2020", Format(formatter, "03.04.2020"));
            Assert.Equal("25-12-2020", Format(formatter, "12/25/2020"));
        }

        [Fact]
        public void DateFormatterRoundsTwoDigitYearsAndKeepsToTheYearInterval()
        {
            var formatter = new FieldFormatterDate { DateFormatsList = { DateFormats.YYMMDD }, RoundUpYear = 40, MinYear = 1950, MaxYear = 2035 };
            // For example, in any year from 2000 to 2099 century is 2000.
            int century = DateTime.Today.Year / 100 * 100;

            // RoundUpYear 40: year 30 is below 40 and goes into this century (2030 in the
            // example). Year 60 goes into the previous one (1960), which is within MinYear 1950.
            // Year 39 becomes 2039, above MaxYear 2035, so 390131 comes back unchanged.
            Assert.Equal((century + 30) + "-01-31", Format(formatter, "300131"));
            Assert.Equal((century - 100 + 60) + "-01-31", Format(formatter, "60-01-31"));
            Assert.Equal("390131", Format(formatter, "390131"));
        }

        [Fact]
        public void AmountFormatterFindsTheDecimalSignAndWritesItsOwn()
        {
            var formatter = new FieldFormatterAmount { AllowNegativeAmounts = true, OutputDecimalCount = 2, OutputDecimalSign = "," };

            // In both spellings the last sign is read as the decimal sign and the other as the
            // thousands separator. The output has "," and two decimals.
            Assert.Equal("1234,56", Format(formatter, "1.234,56"));
            Assert.Equal("1234,56", Format(formatter, "1,234.56"));
            // A single dot followed by three digits is read as a thousands separator, giving 1234
            // and then 1234,00. With AllowThreeDecimals set, "1,234" below is read as 1.234
            // instead.
            Assert.Equal("1234,00", Format(formatter, "1.234"));
            Assert.Equal("-12,50", Format(formatter, "-12.5"));
            formatter.AllowThreeDecimals = true;
            formatter.OutputDecimalCount = 3;
            formatter.OutputDecimalSign = ".";
            Assert.Equal("1.234", Format(formatter, "1,234"));
            // An amount in parentheses is read as negative, so (7.5) becomes -7.500.
            Assert.Equal("-7.500", Format(formatter, "(7.5)"));
        }

        [Fact]
        public void AmountFormatterRefusesNegativeAmountsUnlessAllowed()
        {
            var formatter = new FieldFormatterAmount { AllowNegativeAmounts = false };

            // A trailing minus counts as negative. With negatives not allowed, the value comes
            // back unchanged, just like text that is no amount.
            Assert.Equal("12.50-", Format(formatter, "12.50-"));
            Assert.Equal("abc", Format(formatter, "abc"));
            formatter.DefaultEmptyField = true;
            // DefaultEmptyField turns both refused values into 0.00; the output sign is "." here.
            Assert.Equal("0.00", Format(formatter, "12.50-"));
            Assert.Equal("0.00", Format(formatter, "abc"));
        }
    }
}
