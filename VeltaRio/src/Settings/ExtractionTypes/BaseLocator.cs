using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;
using CEActRecognition;
using CEActRecognition.Settings;
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// A locator: finds values in documents, from their recognition results or from text given.
    /// </summary>
    [Serializable]
    public abstract class BaseLocator : ILocator, ISettingsObject
    {
        private SettingsProfile ocrSettings;

        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Name of the OCR profile the locator reads with.
        /// </summary>
        public string RecogProfileName => OcrSettings?.Name;

        /// <summary>
        /// The project whose folder relative paths start from.
        /// </summary>
        public Guid ProjectId { get; set; }

        public abstract LocatorTypes LocatorType { get; }

        public Region Region { get; set; } = new Region();

        public List<IExtractionPattern> Patterns { get; set; } = new List<IExtractionPattern>();

        public List<LocatorAnchor> Anchors { get; set; } = new List<LocatorAnchor>();

        /// <summary>
        /// Characters left out of the text when anchors are matched.
        /// </summary>
        public string? AnchorIgnoreChars { get; set; }

        /// <summary>
        /// Anchors count only inside the region.
        /// </summary>
        public bool AnchorsInZone { get; set; }

        /// <summary>
        /// Values any of these patterns match are dropped.
        /// </summary>
        public List<IExtractionPattern> ExcludePatterns { get; set; } = new List<IExtractionPattern>();

        public bool IgnoreEmptyAlternatives { get; set; }

        /// <summary>
        /// Values of a lower confidence are dropped (FilterAlternatives).
        /// </summary>
        public int MinConfidence { get; set; }

        public bool AllowNegativeConfidence { get; set; }

        public AlternativeSortTypes AlternativeSortType { get; set; }

        public IFieldFormatter Formatter { get; set; }

        public IValidationRule ValidationRule { get; set; }

        public IValidationRuleField ValidationRuleField { get; set; }

        public LocatorOcrTypes LocatorOcrType { get; set; }

        /// <summary>
        /// Reads a document from any OCR result it has when there is none of this locator's
        /// profile.
        /// </summary>
        public bool UseFirstAvailableOcrResult { get; set; }

        /// <summary>
        /// Id of the OCR profile whose results the locator reads.
        /// </summary>
        public Guid OcrSettingsId { get; set; }

        /// <summary>
        /// The OCR profile documents without a result of it are recognised with; setting it sets
        /// OcrSettingsId.
        /// </summary>
        public SettingsProfile OcrSettings
        {
            get => ocrSettings?.Id == OcrSettingsId ? ocrSettings : SettingsProfile.Find?.Invoke(OcrSettingsId) ?? ocrSettings;
            set { ocrSettings = value; OcrSettingsId = value?.Id ?? Guid.Empty; }
        }

        public abstract List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string? fileCriteria = ".*", IDocumentProcess? docProcess = null, bool stopOnFirst = false);

        public virtual XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement("Locator");
            foreach (var (name, value) in new[] { ("Id", Id.ToString()), ("Name", Name), ("ProjectId", ProjectId.ToString()), ("OcrSettingsId", OcrSettingsId.ToString()), ("LocatorOcrType", ((int)LocatorOcrType).ToString(CultureInfo.InvariantCulture)) })
            {
                XmlElement e = xml.CreateElement(name);
                e.InnerText = value;
                element.AppendChild(e);
            }
            return element;
        }

        public virtual ISettingsObject LoadFromXml(XmlNode xnMain, bool optional)
        {
            Id = SettingsLoader.LoadGuid(xnMain, "Id", optional);
            Name = SettingsLoader.LoadString(xnMain, "Name", optional);
            ProjectId = SettingsLoader.LoadGuid(xnMain, "ProjectId", optional);
            OcrSettingsId = SettingsLoader.LoadGuid(xnMain, "OcrSettingsId", optional);
            LocatorOcrType = (LocatorOcrTypes)SettingsLoader.LoadInteger(xnMain, "LocatorOcrType", optional);
            return this;
        }

        /// <summary>
        /// The base settings need no check; locators add their own.
        /// </summary>
        public virtual List<ValidateResult> Validate()
        {
            return new List<ValidateResult>();
        }

        /// <summary>
        /// The base locator refers to no other items, so there is nothing to store, restore or
        /// replace; locators that refer to others override these.
        /// </summary>
        public virtual void StoreItems()
        {
        }

        public virtual void UnStoreItems()
        {
        }

        public virtual void UpdateFromStored(RulePasteLogic logic)
        {
        }

        /// <summary>
        /// The values of one of the locator's fields found by the last Execute (those its field
        /// keeps in Results); none for a locator without fields.
        /// </summary>
        public virtual List<IAlternative> FieldResults(Guid fieldId)
        {
            ILocatorField field = LocatorFields().FirstOrDefault(p => p.Id.Equals(fieldId));
            return field?.GetType().GetProperty("Results")?.GetValue(field) as List<IAlternative> ?? new List<IAlternative>();
        }

        /// <summary>
        /// The fields of the locator (its Fields, whichever their kind).
        /// </summary>
        public IEnumerable<ILocatorField> LocatorFields()
        {
            return (GetType().GetProperty("Fields")?.GetValue(this) as System.Collections.IEnumerable)?.OfType<ILocatorField>()
                ?? (this as TableLocator)?.TableLocatorFields.OfType<ILocatorField>() ?? Enumerable.Empty<ILocatorField>();
        }

        public virtual bool HasLocatorId(Guid id)
        {
            return false;
        }

        public virtual void ReplaceLocatorId(Guid oldId, Guid newId)
        {
        }

        /// <summary>
        /// The base locator uses no field formatter and no validation rule; locators that use
        /// them override these.
        /// </summary>
        public virtual bool HasFormatterId(Guid id)
        {
            return false;
        }

        public virtual void ReplaceFormatterId(Guid oldId, Guid newId)
        {
        }

        public virtual bool HasValidationRuleId(Guid id)
        {
            return false;
        }

        public virtual void ReplaceValidationRuleId(Guid oldId, Guid newId)
        {
        }

        /// <summary>
        /// True when the locator looks values up in the dataset with this id; locators that use a
        /// dataset override these.
        /// </summary>
        public virtual bool HasDatabaseId(Guid id)
        {
            return false;
        }

        public virtual void ReplaceDatabaseId(Guid oldId, Guid newId)
        {
        }

        /// <summary>
        /// The documents whose file name matches the criteria (a regular expression, ignoring
        /// case).
        /// </summary>
        protected static IEnumerable<WorkflowDocument> MatchingDocuments(List<WorkflowDocument> docs, string? fileCriteria)
        {
            Regex matcher = new Regex(fileCriteria ?? ".*", RegexOptions.IgnoreCase);
            return (docs ?? new List<WorkflowDocument>()).Where(p => matcher.IsMatch(Path.GetFileName(p.StoredFullName ?? "")));
        }

        /// <summary>
        /// The recognition result a document is read from: the result of the locator's profile on
        /// its first medium, with UseFirstAvailableOcrResult else any OCR result; without one the
        /// document is recognised with the profile and the result is stored on the medium. Null
        /// when there is no result and no profile.
        /// </summary>
        protected OcrResult? GetOcrResult(WorkflowDocument doc, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, IDocumentProcess? docProcess)
        {
            Medium medium = doc.Media[0];
            OcrResult? result = medium.OcrResults.FirstOrDefault(p => p.ResultType == RecogResultTypes.OcrResult && p.ProfileId.Equals(OcrSettingsId))
                ?? (UseFirstAvailableOcrResult ? medium.OcrResults.FirstOrDefault(p => p.ResultType == RecogResultTypes.OcrResult) : null);
            if (result != null || OcrSettings is not OcrSettings settings)
                return result;

            List<OcrResult> results = new Recognizer(progress, processId, ct).PerformOcr(doc.StoredFullName, settings, null, docProcess, doc, true);
            medium.OcrResults.AddRange(results);
            return results.FirstOrDefault();
        }
    }
}
