using CECommon.Interfaces;
using CECommon.Structures;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;

namespace CEImport
{
    /// <summary>
    /// Fills the fields of an extraction profile for the documents of a batch: each field's result
    /// slot in the document's ExtractionResults gets the values its locator (or fixed or imported
    /// value) gives.
    /// </summary>
    public class Extractor
    {
        private readonly IProgress<ProgressMessage> progress;
        private readonly int processId;
        private readonly CancellationToken ct;

        public Extractor(IProgress<ProgressMessage> progress, int processId, CancellationToken ct)
        {
            this.progress = progress;
            this.processId = processId;
            this.ct = ct;
        }

        /// <summary>
        /// The extraction script (named after the profile) of the configuration.
        /// </summary>
        public string ScriptName { get; private set; }

        public Guid ConfigId { get; private set; }

        /// <summary>
        /// Names the script of the extraction and the configuration it belongs to.
        /// </summary>
        public void InitializeScript(string scriptName, object scriptObject, Guid configId)
        {
            ScriptName = scriptName;
            ConfigId = configId;
        }

        /// <summary>
        /// Fills the document's result slots of the profile's fields (all but zone fields, which
        /// ExtractZoneFieldsDocuments fills). Locators run once a document when the profile
        /// retains executed locators.
        /// </summary>
        public void ExtractFieldsDocument(BaseDocumentProcess batch, WorkflowDocument doc, ExtractionSettings settings)
        {
            progress?.Report(new ProgressMessage("Extracting fields of " + doc.OriginalFileName + " with " + settings.Name, processId, ProgressTypes.Verbose));
            Dictionary<Guid, List<IAlternative>> executed = new Dictionary<Guid, List<IAlternative>>();
            foreach (ExtractionResult result in doc.ExtractionResults.Results.OfType<ExtractionResult>().Where(p => !(p.ExtractionField.Locator is ZoneLocator)))
            {
                ct.ThrowIfCancellationRequested();
                Extract(doc, settings, result, settings.IsRetainExecutedLocators ? executed : new Dictionary<Guid, List<IAlternative>>());
            }
        }

        /// <summary>
        /// Fills the result slots of the fields read by zone locators, for every document of the
        /// batch.
        /// </summary>
        public void ExtractZoneFieldsDocuments(BaseDocumentProcess batch, ExtractionSettings settings)
        {
            foreach (WorkflowDocument doc in batch.Attachments)
            {
                Dictionary<Guid, List<IAlternative>> executed = new Dictionary<Guid, List<IAlternative>>();
                foreach (ExtractionResult result in doc.ExtractionResults.Results.OfType<ExtractionResult>().Where(p => p.ExtractionField.Locator is ZoneLocator))
                {
                    ct.ThrowIfCancellationRequested();
                    Extract(doc, settings, result, executed);
                }
            }
        }

        /// <summary>
        /// Gives the result the field's value: the fixed value, the imported field of its name, the
        /// inherited field's value, or the values of its locator (or of the locator's field) from
        /// AlternativeIndex on, at most MaxAlternatives, joined when MergeAlternatives; the
        /// default value when none is found.
        /// </summary>
        private void Extract(WorkflowDocument doc, ExtractionSettings settings, ExtractionResult result, Dictionary<Guid, List<IAlternative>> executed)
        {
            IExtractionField field = result.ExtractionField;
            if (field.SearchType == SearchTypes.Inherited)
                field = settings.ParentProfile?.LoadAllExtractionFields().FirstOrDefault(p => p.Name.Equals(field.Name, StringComparison.InvariantCultureIgnoreCase)) ?? field;
            List<IAlternative> values = new List<IAlternative>();
            if (field.SearchType == SearchTypes.Fixed)
                values.Add(new Alternative { Value = field.FixedValue });
            else if (field.SearchType == SearchTypes.ExternalData)
                values.AddRange(doc.ImportFields.Where(p => p.Name.Equals(field.Name, StringComparison.InvariantCultureIgnoreCase)).Select(p => new Alternative { Value = p.Value }));
            else if (field.Locator is BaseLocator locator)
            {
                if (!executed.ContainsKey(locator.Id))
                    executed[locator.Id] = locator.Execute(null, new List<WorkflowDocument> { doc }, processId, progress, ct) ?? new List<IAlternative>();
                values.AddRange(field.LocatorField == null ? executed[locator.Id] : locator.FieldResults(field.LocatorField.Id));
            }
            if (field.DistinctValues)
                values = values.GroupBy(p => p.Value).Select(p => p.First()).ToList();
            values = values.Where(p => !string.IsNullOrEmpty(p.Value)).Skip(Math.Max(field.AlternativeIndex, 1) - 1).Take(Math.Max(field.MaxAlternatives, 1)).ToList();
            result.Alternatives = values;
            result.Value = !values.Any() ? field.DefaultValue : field.MergeAlternatives ? string.Join(" ", values.Select(p => Target(p, field.TargetType))) : Target(values[0], field.TargetType);
            if (field.IsRequired && string.IsNullOrEmpty(result.Value))
                progress?.Report(new ProgressMessage("Required field '" + field.Name + "' not found in " + doc.OriginalFileName, processId, ProgressTypes.Warning));
        }

        /// <summary>
        /// What the field takes of a value: its position, size or confidence for those targets,
        /// else the value.
        /// </summary>
        private static string Target(IAlternative value, TargetTypes targetType)
        {
            return targetType switch
            {
                TargetTypes.XValue or TargetTypes.OX => value.Line?.Left.ToString(),
                TargetTypes.YValue or TargetTypes.OY => value.Line?.Top.ToString(),
                TargetTypes.Width => value.Line?.Width.ToString(),
                TargetTypes.Height => value.Line?.Height.ToString(),
                TargetTypes.Confidence => value.Confidence.ToString(),
                _ => value.Value
            };
        }
    }
}
