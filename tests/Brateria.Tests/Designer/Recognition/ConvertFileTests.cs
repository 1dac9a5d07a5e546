/*
 * Tests FileConverter.ConvertFile for each kind of input: text and images to PDF, formats left
 * unconverted, spreadsheets to separated text, conversion by script, and linked cleanup,
 * compression and PDF export profiles. Linked profiles are given only by id and looked up in the
 * static ProfilesCollection. Each test gets its own temp folder, and Dispose deletes it and
 * empties the three profile lists so no profile carries over to another test.
 */
using CEActFileConverter;
using CEActFileConverter.Settings;
using CEActImageCleanup.Settings;
using CEActRecognition.Settings;
using CECommon.Enums;
using CECommon.Structures;
using ProfilesCollection = CEImport.Settings.ProfilesCollection;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using ImageMagick;
using UglyToad.PdfPig;
using Xunit;

namespace Brateria.Tests.Designer.Recognition
{
    // The linked profiles are found in the loaded configuration's lists (ProfilesCollection).
    [Collection("Configuration")]
    public class ConvertFileTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("convert").FullName;
        private readonly FileConverter converter = new FileConverter(null);

        public void Dispose()
        {
            Directory.Delete(folder, true);
            ProfilesCollection.ImageCleanupSettingsProfiles.Clear();
            ProfilesCollection.TifCompressionSettingsProfiles.Clear();
            ProfilesCollection.PdfExportSettingsProfiles.Clear();
        }

        /// <summary>
        /// Builds settings that select the given input formats; the general target format stays at
        /// its default, which is PDF according to the check in the pass-through test.
        /// </summary>
        private static ConvertSettings Settings(params SupportedFileFormats[] formats)
        {
            var settings = new ConvertSettings { Name = "To PDF" };
            settings.SelectedFileFormats.AddRange(formats);
            return settings;
        }

        /// <summary>
        /// Same as the overload above, but also sets the general target format.
        /// </summary>
        private static ConvertSettings Settings(SupportedFileFormats format, ConversionFormats target)
        {
            ConvertSettings settings = Settings(format);
            settings.GeneralSettings.ConversionFormat = target;
            return settings;
        }

        /// <summary>
        /// Returns the produced files and whether a conversion took place, wrapping the input in a
        /// WorkflowDocument whose Medium is the file itself.
        /// </summary>
        private (List<string> Files, bool Converted) Convert(string fileName, ConvertSettings settings)
        {
            return converter.ConvertFile(fileName, settings, new WorkflowDocument(Path.GetFileName(fileName), new Medium(fileName)));
        }

        [Fact]
        public void TextFileIsConvertedToPdf()
        {
            string txt = Path.Combine(folder, "note.txt");
            // 70 lines do not fit on one page, so the PDF needs two pages. Each line also holds a
            // tab and a euro sign.
            File.WriteAllLines(txt, Enumerable.Range(1, 70).Select(i => "Line " + i + "\twith tab and €"));

            var (files, converted) = Convert(txt, Settings(SupportedFileFormats.TXT));

            Assert.True(converted);
            Assert.Equal(".pdf", Path.GetExtension(Assert.Single(files)));
            using PdfDocument pdf = PdfDocument.Open(files[0]);
            Assert.Equal(2, pdf.NumberOfPages);
            // The tab comes out as a run of spaces, hence the Replace, and the euro sign comes out
            // as "?".
            Assert.Contains("Line 1 with tab and ?", pdf.GetPage(1).Text.Replace("    ", " "));
            Assert.Contains("Line 70", pdf.GetPage(2).Text);
        }

        [Fact]
        public void ImageFileIsConvertedToPdfPageOfItsSize()
        {
            string png = Path.Combine(folder, "scan.png");
            using (var image = new MagickImage(MagickColors.Gray, 300, 150))
            {
                // A 300 x 150 pixel image at 150 dpi measures 2 x 1 inches, which is 144 x 72
                // points at 72 points per inch.
                image.Density = new Density(150, 150, DensityUnit.PixelsPerInch);
                image.Write(png);
            }

            var (files, _) = Convert(png, Settings(SupportedFileFormats.PNG));

            using PdfDocument pdf = PdfDocument.Open(files[0]);
            var page = Assert.Single(pdf.GetPages());
            Assert.Equal((144d, 72d), (Math.Round(page.Width), Math.Round(page.Height)));
            // The page carries the picture as one embedded image.
            Assert.Single(page.GetImages());
        }

        [Fact]
        public void FormatsThatAreNotConvertedComeBackAsTheyAre()
        {
            string txt = Path.Combine(folder, "note.txt");
            File.WriteAllText(txt, "text");
            var settings = Settings(SupportedFileFormats.TXT);
            // Type-specific settings for TXT with ConversionFormat NONE override the general
            // target for that type only.
            settings.AddSpecificSettings(SupportedFileFormats.TXT);
            settings.GetConvertTypeSettings(SupportedFileFormats.TXT).ConversionFormat = ConversionFormats.NONE;

            // With NONE, the original file comes back unchanged and Converted is false.
            Assert.Equal((txt, false), (Assert.Single(Convert(txt, settings).Files), Convert(txt, settings).Converted));
            // The type-specific override leaves the general target at PDF.
            Assert.Equal(ConversionFormats.PDF, settings.GeneralSettings.ConversionFormat);
            // Settings that select only PDF do not cover a .txt input, so the file is passed
            // through.
            Assert.False(Convert(txt, Settings(SupportedFileFormats.PDF)).Converted);
            var strict = Settings(SupportedFileFormats.PDF);
            // With the Error logic, an uncovered input throws NotSupportedException instead of
            // being passed through.
            strict.UnsupportedContentLogic = UnsupportedContentLogics.Error;
            Assert.Throws<NotSupportedException>(() => Convert(txt, strict));
        }

        [Fact]
        public void SheetsAreConvertedToSeparatedText()
        {
            string xlsx = Path.Combine(folder, "book.xlsx");
            using (SpreadsheetDocument book = SpreadsheetDocument.Create(xlsx, SpreadsheetDocumentType.Workbook))
            {
                book.AddWorkbookPart().Workbook = new Workbook(new Sheets());
                // Two sheets are built: "Invoices" holds a header row and a cell "A;1" that
                // contains the delimiter, and "Notes" holds text with double quotes.
                foreach (var (name, rows) in new[] { ("Invoices", new[] { new[] { "No", "Amount" }, new[] { "A;1", "12.5" } }), ("Notes", new[] { new[] { "say \"hi\"" } }) })
                {
                    WorksheetPart sheet = book.WorkbookPart.AddNewPart<WorksheetPart>();
                    // Cells that parse as invariant numbers are stored as numeric cells, and all
                    // other cells as inline strings.
                    sheet.Worksheet = new Worksheet(new SheetData(rows.Select(r => new Row(r.Select(c => double.TryParse(c, System.Globalization.CultureInfo.InvariantCulture, out double n)
                        ? new Cell { CellValue = new CellValue(n) } : new Cell { DataType = CellValues.InlineString, InlineString = new InlineString(new Text(c)) })))));
                    // SheetId counts up from 1 as each sheet is appended.
                    book.WorkbookPart.Workbook.Sheets.Append(new Sheet { Name = name, SheetId = (uint)book.WorkbookPart.Workbook.Sheets.Count() + 1, Id = book.WorkbookPart.GetIdOfPart(sheet) });
                }
            }
            ConvertSettings settings = Settings(SupportedFileFormats.XLSX, ConversionFormats.CSV);

            var (files, converted) = Convert(xlsx, settings);

            Assert.True(converted);
            // By default each sheet becomes its own file, named after the workbook and the sheet.
            Assert.Equal(new[] { "book_Invoices.csv", "book_Notes.csv" }, files.Select(Path.GetFileName));
            // Fields are separated by ";", and a value that contains ";" is quoted.
            Assert.Equal(new[] { "No;Amount", "\"A;1\";12.5" }, File.ReadAllLines(files[0]));
            // Merging the sheets with the TXT format gives one file: the Notes row is appended,
            // with its quotes doubled inside a quoted field, so say "hi" becomes "say ""hi""".
            settings.GeneralSettings.CsvSettings.ExcelMergeSheets = true;
            settings.GeneralSettings.CsvSettings.ExcelConversionFormat = ExcelConversionFormats.TXT;
            Assert.Equal(new[] { "No;Amount", "\"A;1\";12.5", "\"say \"\"hi\"\"\"" }, File.ReadAllLines(Assert.Single(Convert(xlsx, settings).Files)));
        }

        [Fact]
        public void ScriptConvertsWithItsConversionScript()
        {
            // ScriptsFolder is static. The conversion script is looked up in its Conversion
            // subfolder, and its Convert method gets the input file and an output folder and
            // returns the files it wrote.
            CEScripting.Scripting.ScriptsFolder = folder;
            Directory.CreateDirectory(Path.Combine(folder, "Conversion"));
            File.WriteAllText(Path.Combine(folder, "Conversion", "UpperCase.cs"), "using System.Collections.Generic; using System.IO;\n" +
                "public class UpperCase { public List<string> Convert(string fileName, string outputFolder) { string f = Path.Combine(outputFolder, \"upper.txt\"); File.WriteAllText(f, File.ReadAllText(fileName).ToUpper()); return new List<string> { f }; } }");
            string txt = Path.Combine(folder, "note.txt");
            File.WriteAllText(txt, "pay by friday");
            ConvertSettings settings = Settings(SupportedFileFormats.TXT, ConversionFormats.SCRIPT);
            // ScriptClass names the class in that script to run.
            settings.GeneralSettings.ScriptSettings.ScriptClass = "UpperCase";

            var (files, converted) = Convert(txt, settings);

            Assert.True(converted);
            Assert.Equal("PAY BY FRIDAY", File.ReadAllText(Assert.Single(files)));
        }

        [Fact]
        public void LinkedProfilesOfTheConfigurationAreApplied()
        {
            string tif = Path.Combine(folder, "scan.tif");
            // A 300 x 100 white page is written as a TIF.
            using (var page = new MagickImage(MagickColors.White, 300, 100))
                page.Write(tif);
            // A rotation of 90 turns the 300 x 100 page into one 100 wide and 300 high.
            var cleanup = new CleanupSettings { Id = Guid.NewGuid(), Rotation = 90 };
            var compression = new TifCompressionSettings { Id = Guid.NewGuid() };
            var export = new PdfExportSettings { Id = Guid.NewGuid() };
            ProfilesCollection.ImageCleanupSettingsProfiles.Add(cleanup);
            ProfilesCollection.TifCompressionSettingsProfiles.Add(compression);
            ProfilesCollection.PdfExportSettingsProfiles.Add(export);
            ConvertSettings settings = Settings(SupportedFileFormats.TIF, ConversionFormats.TIF);
            // The TIF settings refer to the profiles only by id; without the entries added to
            // ProfilesCollection above, nothing would be found.
            settings.GeneralSettings.TifSettings.ImageCleanupSettingsId = cleanup.Id;
            settings.GeneralSettings.TifSettings.CompressionSettingsId = compression.Id;

            using (var page = new MagickImage(Assert.Single(Convert(tif, settings).Files)))
                Assert.Equal((100u, 300u, CompressionMethod.Group4), (page.Width, page.Height, page.Compression));

            string txt = Path.Combine(folder, "note.txt");
            File.WriteAllText(txt, "DELIVERY NOTE");
            ConvertSettings toPdf = Settings(SupportedFileFormats.TXT);
            // With the PDF export profile linked, the page carries an image and still has
            // extractable text.
            toPdf.GeneralSettings.PdfSettings.PdfExportSettingsId = export.Id;
            using PdfDocument pdf = PdfDocument.Open(Convert(txt, toPdf).Files[0]);
            Assert.Single(pdf.GetPage(1).GetImages());
            Assert.Contains("DELIVERY", pdf.GetPage(1).Text);
        }
    }
}
