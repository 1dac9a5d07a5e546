/*
 * Runs OCR over workflow documents for a classification locator and holds the model file and
 * training folder settings that such a locator uses. Execute filters documents by file name, runs
 * OCR on each match and merges the results into the document's first media entry. It then passes
 * the gathered alternatives through the base class filter. The two settings paths are written to
 * and read from XML under fixed element names, and Validate checks them against the project.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using System.Text.RegularExpressions;

namespace VeltaRio.Settings.ExtractionTypes
{
    [Serializable]
    public class ClassLocator : FormatLocator, IClassLocator
    {
        public override LocatorTypes LocatorType => LocatorTypes.Classification;

        /// <summary>
        /// Seeds an empty result list and the two output fields, Type and Confidence, each with a
        /// fixed Guid.
        /// </summary>
        public ClassLocator() : base()
        {
            Results = new List<IClassLocatorResult>();

            Fields = new List<ILocatorField>()
            {   
                new ClassLocatorField { Id = new Guid("936FA57E-2DEC-4E16-81A3-89FB40C71BC0"), Name = "Type"},
                new ClassLocatorField { Id = new Guid("85A177F8-B14E-4133-AAC9-3F67FDA4CF62"), Name = "Confidence"},
            };
        }

        public string? ModelFileName { get; set; }
        public string? ModelTrainingFolder { get; set; }
        public List<ILocatorField> Fields { get; set; }
        public List<IClassLocatorResult> Results { get; set; }

	    public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string? fileCriteria = @".*", IDocumentProcess? docProcess = null, bool stopOnFirst = false)
        {
            progress?.Report(new ProgressMessage("Executing classification locator: " + Name, processId, ProgressTypes.Verbose));
            List<IAlternative> result = new List<IAlternative>();
            List<IAlternative> altPages = new List<IAlternative>();
            if (docs != null)
            {
                // The pattern is matched case-insensitively against the bare file name only. For
                // example, "/in/a.PDF" is tested as "a.PDF", and the default ".*" accepts every
                // name.
                Regex? fileMatcher = new Regex(fileCriteria!, RegexOptions.IgnoreCase);

                foreach (WorkflowDocument d in docs)
                {
                        if (!fileMatcher.IsMatch(System.IO.Path.GetFileName(d.StoredFullName)))
                            continue;
                        // A new recognizer is built for each document, sharing the caller's
                        // progress sink, process id and cancellation token.
                        var recognizer = new CEActRecognition.Recognizer(progress, processId, ct);
                        List<OcrResult> pageRes = recognizer.PerformOcr(d.StoredFullName, OcrSettings as CEActRecognition.Settings.OcrSettings, null, docProcess, d, true);

                        // Only the first media entry receives the OCR results, so each matched
                        // document needs at least one media entry.
                        d.Media[0].OcrResults.AddRange(pageRes);
                        // After appending, entries that compare equal are dropped, so repeated
                        // runs on the same document do not stack equal results.
                        d.Media[0].OcrResults = d.Media[0].OcrResults.Distinct().ToList();
                }
                result.AddRange(FilterAlternatives(altPages, progress, processId, ct, docProcess));
            }

            return result;
        }

        /// <summary>
        /// Base settings are written first, then the two paths as child elements whose names
        /// LoadFromXml reads back.
        /// </summary>
        public override System.Xml.XmlElement SaveToXml(System.Xml.XmlDocument xml)
        {
            System.Xml.XmlElement element = base.SaveToXml(xml);

            System.Xml.XmlElement e = xml.CreateElement("ModelFileName");
            e.InnerText = ModelFileName;
            element.AppendChild(e);
            e = xml.CreateElement("ModelTrainingFolder");
            e.InnerText = ModelTrainingFolder;
            element.AppendChild(e);

            return element;
        }
        public override ISettingsObject LoadFromXml(System.Xml.XmlNode xnMain, bool optional)
        {
            // The optional flag is passed through to the base load and to both string reads.
            base.LoadFromXml(xnMain, optional);

            ModelFileName = SettingsLoader.LoadString(xnMain, "ModelFileName", optional);
            ModelTrainingFolder = SettingsLoader.LoadString(xnMain, "ModelTrainingFolder", optional);
            return this;
        }

        public override List<ValidateResult> Validate()
        {
            List<ValidateResult> validateResults = base.Validate();

            // Each path is resolved against the project before the existence check. Both checks
            // always run, so one call can report both problems.
            var path = CEActRouting.Settings.ProjectsCollection.ParseRelativePath(ModelFileName, ProjectId);
            if (string.IsNullOrWhiteSpace(path) || !File.Exists(path))
                validateResults.Add(new ValidateResult("Model file path not set or cannot be accessed"));

            path = CEActRouting.Settings.ProjectsCollection.ParseRelativePath(ModelTrainingFolder, ProjectId);
            if (string.IsNullOrWhiteSpace(path) || !Directory.Exists(path))
                validateResults.Add(new ValidateResult("Training folder not set or cannot be accessed"));

            return validateResults;
        }
    }

    /// <summary>
    /// Holds one classification outcome for a document. FileName is derived from FileNameFull on
    /// each read, so "/in/a.pdf" yields "a.pdf".
    /// </summary>
    [Serializable]
    public class ClassLocatorResult : IClassLocatorResult
    {
        public string? Type { get; set; }
        public int Confidence { get; set; }
        public string FileNameFull { get; set; }
        public string FileName => System.IO.Path.GetFileName(FileNameFull);
        public WorkflowDocument Document { get; set; }

    }
}
