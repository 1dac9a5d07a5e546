/*
 * Holds one validation profile and takes part in the shared handling of settings objects: it
 * reports and remaps the formatter and rule Ids its batch and document fields refer to, and
 * resolves its dictionary and resource database from the configuration's collections by Id. Plain
 * members are written and read by SettingsXml, while the two form templates are serialized with
 * XmlSerializer into child elements of their own.
 */
using System.Xml;
using System.Xml.Serialization;
using CECommon.Interfaces;
using CECommon.Settings;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;

namespace CEActValidation.Settings
{
    /// <summary>
    /// A validation profile: the batch and document fields with their checks, formatters and
    /// rules, the profiles of document types (Multiple), the validation module's forms, action
    /// buttons and options.
    /// </summary>
    [Serializable]
    public class ValidationSettings : SettingsProfile, ISettingsObject
    {
        public ValidationProfileTypes ProfileType { get; set; }

        public List<ValidationField> DocumentValFields { get; set; } = new List<ValidationField>();

        public List<ValidationField> BatchValFields { get; set; } = new List<ValidationField>();

        public List<ValidationProfileMapping> ProfileMappings { get; set; } = new List<ValidationProfileMapping>();

        public List<ValidationActionButton> ActionButtons { get; set; } = new List<ValidationActionButton>();

        public ValidationFormTemplate BatchTemplate { get; set; } = new ValidationFormTemplate();

        public ValidationFormTemplate DocumentTemplate { get; set; } = new ValidationFormTemplate();

        public bool AllowUnmappedDocuments { get; set; }

        public bool PartialRelease { get; set; }

        public bool IsRetainExecutedLocators { get; set; }

        public string ProfileTag { get; set; }

        public string ProfileTagExtra { get; set; }

        public string BatchHeader { get; set; }

        public string DocumentCaption1 { get; set; }

        public string DocumentCaption2 { get; set; }

        public string DocumentCaption3 { get; set; }

        public CloseBatchDialogLogic CloseBatchDialogLogic { get; set; }

        public ValidationExportQuality ExportQuality { get; set; }

        public InvalidValidationActions InvalidValidationAction { get; set; }

        public Guid DescriptionValueDictionaryId { get; set; }

        public Guid ResourceDatabaseId { get; set; }

        /// <summary>
        /// Dictionary of the descriptions of values; setting it sets its Id.
        /// </summary>
        public Dictionary DescriptionValueDictionary
        {
            // Found by Id on each read, so it is null when no dictionary has that Id or the one
            // found is not a Dictionary; setting null stores Guid.Empty.
            get => DatabasesCollection.Dictionaries.FirstOrDefault(p => p.Id.Equals(DescriptionValueDictionaryId)) as Dictionary;
            set => DescriptionValueDictionaryId = value?.Id ?? Guid.Empty;
        }

        /// <summary>
        /// Database of translations; setting it sets its Id.
        /// </summary>
        public LocalDatabase ResourceDatabase
        {
            // Same lookup among the local databases; null when the Id is unknown or the match is
            // not a LocalDatabase.
            get => DatabasesCollection.LocalDatabases.FirstOrDefault(p => p.Id.Equals(ResourceDatabaseId)) as LocalDatabase;
            set => ResourceDatabaseId = value?.Id ?? Guid.Empty;
        }

        public void RemoveDocumentField(string name)
        {
            // Removes every field whose name matches exactly, with case counted; no match leaves
            // the list as it is.
            DocumentValFields.RemoveAll(p => p.Name.Equals(name));
        }

        public void RemoveBatchField(string name)
        {
            BatchValFields.RemoveAll(p => p.Name.Equals(name));
        }

        /// <summary>
        /// Built anew on each use, so it reflects later changes to either list.
        /// </summary>
        private IEnumerable<ValidationField> AllFields => DocumentValFields.Concat(BatchValFields);

        public override bool HasFormatterId(Guid id)
        {
            return AllFields.Any(p => p.FormatterId.Equals(id));
        }

        public override void ReplaceFormatterId(Guid oldId, Guid newId)
        {
            // ToList fixes the set of matching fields before any Id is changed, and gives the List
            // that ForEach needs.
            AllFields.Where(p => p.FormatterId.Equals(oldId)).ToList().ForEach(p => p.FormatterId = newId);
        }

        public override bool HasValidationRuleId(Guid id)
        {
            // A field can hold two rules, and either slot counts as a use.
            return AllFields.Any(p => p.ValidationRuleId.Equals(id) || p.ValidationRule2Id.Equals(id));
        }

        public override void ReplaceValidationRuleId(Guid oldId, Guid newId)
        {
            foreach (ValidationField field in AllFields)
            {
                // Both slots are checked independently, so a field using the rule in both gets the
                // new Id in each.
                if (field.ValidationRuleId.Equals(oldId))
                    field.ValidationRuleId = newId;
                if (field.ValidationRule2Id.Equals(oldId))
                    field.ValidationRule2Id = newId;
            }
        }

        public override XmlElement SaveToXml(XmlDocument xml)
        {
            // The templates are appended after SettingsXml writes the other members, and
            // LoadFromXml reads them back by these element names.
            XmlElement element = SettingsXml.Save(this, xml, "ValidationSettings");
            element.AppendChild(SaveTemplate(xml, "BatchTemplate", BatchTemplate));
            element.AppendChild(SaveTemplate(xml, "DocumentTemplate", DocumentTemplate));
            return element;
        }

        public override ISettingsObject LoadFromXml(XmlNode xnMain, bool optional)
        {
            SettingsXml.Load(this, xnMain);
            BatchTemplate = LoadTemplate(xnMain.SelectSingleNode("BatchTemplate"));
            DocumentTemplate = LoadTemplate(xnMain.SelectSingleNode("DocumentTemplate"));
            return this;
        }

        private static XmlElement SaveTemplate(XmlDocument xml, string name, ValidationFormTemplate template)
        {
            XmlElement element = xml.CreateElement(name);
            // The template is serialized to text and parsed, then ImportNode copies its root into
            // the target document, since a node can only be appended within the document that owns
            // it.
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(ValidationFormTemplate)).Serialize(writer, template);
                XmlDocument templateXml = new XmlDocument();
                templateXml.LoadXml(writer.ToString());
                element.AppendChild(xml.ImportNode(templateXml.DocumentElement, true));
            }
            return element;
        }

        private static ValidationFormTemplate LoadTemplate(XmlNode node)
        {
            // A missing BatchTemplate or DocumentTemplate element, or one left empty, gives a new
            // default template rather than null.
            if (node?.FirstChild == null)
                return new ValidationFormTemplate();
            // Only the first child is read, which is the single child SaveTemplate writes.
            using (XmlNodeReader reader = new XmlNodeReader(node.FirstChild))
                return (ValidationFormTemplate)new XmlSerializer(typeof(ValidationFormTemplate)).Deserialize(reader);
        }
    }
}
