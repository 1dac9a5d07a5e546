using CEActFileConverter;
using CEActFileConverter.Settings;
using CECommon.Enums;
using CECommon.Structures;
using ImageMagick;
using UglyToad.PdfPig;
using Xunit;

namespace Brateria.Tests.Designer.Recognition
{
    public class ConvertFileTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("convert").FullName;
        private readonly FileConverter converter = new FileConverter(null);

        public void Dispose() => Directory.Delete(folder, true);

        private static ConvertSettings Settings(params SupportedFileFormats[] formats)
        {
            var settings = new ConvertSettings { Name = "To PDF" };
            settings.SelectedFileFormats.AddRange(formats);
            return settings;
        }

        private (List<string> Files, bool Converted) Convert(string fileName, ConvertSettings settings)
        {
            return converter.ConvertFile(fileName, settings, new WorkflowDocument(Path.GetFileName(fileName), new Medium(fileName)));
        }

        [Fact]
        public void TextFileIsConvertedToPdf()
        {
            string txt = Path.Combine(folder, "note.txt");
            File.WriteAllLines(txt, Enumerable.Range(1, 70).Select(i => "Line " + i + "\twith tab and €"));

            var (files, converted) = Convert(txt, Settings(SupportedFileFormats.TXT));

            Assert.True(converted);
            Assert.Equal(".pdf", Path.GetExtension(Assert.Single(files)));
            using PdfDocument pdf = PdfDocument.Open(files[0]);
            Assert.Equal(2, pdf.NumberOfPages);
            Assert.Contains("Line 1 with tab and ?", pdf.GetPage(1).Text.Replace("    ", " "));
            Assert.Contains("Line 70", pdf.GetPage(2).Text);
        }

        [Fact]
        public void ImageFileIsConvertedToPdfPageOfItsSize()
        {
            string png = Path.Combine(folder, "scan.png");
            using (var image = new MagickImage(MagickColors.Gray, 300, 150))
            {
                image.Density = new Density(150, 150, DensityUnit.PixelsPerInch);
                image.Write(png);
            }

            var (files, _) = Convert(png, Settings(SupportedFileFormats.PNG));

            using PdfDocument pdf = PdfDocument.Open(files[0]);
            var page = Assert.Single(pdf.GetPages());
            Assert.Equal((144d, 72d), (Math.Round(page.Width), Math.Round(page.Height)));
            Assert.Single(page.GetImages());
        }

        [Fact]
        public void FormatsThatAreNotConvertedComeBackAsTheyAre()
        {
            string txt = Path.Combine(folder, "note.txt");
            File.WriteAllText(txt, "text");
            var settings = Settings(SupportedFileFormats.TXT);
            settings.AddSpecificSettings(SupportedFileFormats.TXT);
            settings.GetConvertTypeSettings(SupportedFileFormats.TXT).ConversionFormat = ConversionFormats.NONE;

            Assert.Equal((txt, false), (Assert.Single(Convert(txt, settings).Files), Convert(txt, settings).Converted));
            Assert.Equal(ConversionFormats.PDF, settings.GeneralSettings.ConversionFormat);
            Assert.False(Convert(txt, Settings(SupportedFileFormats.PDF)).Converted);
            var strict = Settings(SupportedFileFormats.PDF);
            strict.UnsupportedContentLogic = UnsupportedContentLogics.Error;
            Assert.Throws<NotSupportedException>(() => Convert(txt, strict));
        }
    }
}
