using System.Text.RegularExpressions;
using System.Xml;
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CEImport;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;

namespace CEActValidation.Settings.ValidationRules
{
    /// <summary>
    /// A rule of the Lookup kind: the value is valid when a record of the database holds it, in
    /// the column of the rule field it is mapped to (in any column without one).
    /// </summary>
    [Serializable]
    public class ValidationRuleLookup : ValidationRuleBase
    {
        public override ValidationRuleTypes ValidationRuleType => ValidationRuleTypes.Lookup;

        public Guid DatabaseId { get; set; }

        /// <summary>
        /// The database of the configuration with DatabaseId; setting it sets DatabaseId.
        /// </summary>
        public BaseDatabase Database
        {
            get => (StoredDatabase ?? DatabasesCollection.LocalDatabases.Concat(DatabasesCollection.RelationalDatabases).FirstOrDefault(p => p.Id.Equals(DatabaseId))) as BaseDatabase;
            set => DatabaseId = value?.Id ?? Guid.Empty;
        }

        /// <summary>
        /// The database carried with a copy on the clipboard (StoreItems).
        /// </summary>
        public BaseDatabase StoredDatabase { get; set; }

        /// <summary>
        /// One field per column of the database (GenerateFields).
        /// </summary>
        public List<IValidationRuleField> Fields { get; set; } = new List<IValidationRuleField>();

        public bool IsShowDialogOnInvalid { get; set; }

        public string DialogCaption { get; set; }

        public string DynamicDatabaseFieldName { get; set; }

        public MultiRecordHandling MultiRecordHandling { get; set; }

        /// <summary>
        /// The value is searched for as a wildcard pattern: '*' stands for any characters.
        /// </summary>
        public bool IsRequireWildcard { get; set; }

        public void GenerateFields()
        {
            Fields = (Database?.SelectedColumns ?? new List<string>()).Select(p => (IValidationRuleField)new ValidationRuleLookupField { Name = p }).ToList();
        }

        public override ValidationRuleResult Execute(WorkflowDocument doc, ExtractionResult result, int processId, IProgress<object> progress, CancellationToken ct, SrcApplications application, BaseDocumentProcess docProcess, IValidationRuleField ruleField)
        {
            if (Database is not LocalDatabase database)
                return ValidationRuleResult.Invalid("No database to look up in");

            string value = result.Value ?? "";
            Regex wildcard = new Regex("^" + Regex.Escape(value).Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase);
            int found = database.ReadRecords(Guid.Empty).Count(record => record
                .Where(p => ruleField == null || p.Key.Equals(ruleField.Name, StringComparison.InvariantCultureIgnoreCase))
                .Any(p => IsRequireWildcard ? wildcard.IsMatch(p.Value) : p.Value.Equals(value, StringComparison.InvariantCultureIgnoreCase)));

            if (found == 0)
                return ValidationRuleResult.Invalid("Value not found in database '" + database.Name + "'");
            if (found > 1 && MultiRecordHandling == MultiRecordHandling.Invalid)
                return ValidationRuleResult.Invalid("Value found in " + found + " records of database '" + database.Name + "'");
            return new ValidationRuleResult();
        }

        public override XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = base.SaveToXml(xml);
            XmlElement fields = xml.CreateElement("Fields");
            Fields.ForEach(p => fields.AppendChild(SettingsXml.Save(p, xml, "Field")));
            element.AppendChild(fields);
            return element;
        }

        public override ISettingsObject LoadFromXml(XmlNode xnMain, bool optional)
        {
            base.LoadFromXml(xnMain, optional);
            Fields = new List<IValidationRuleField>();
            foreach (XmlNode xnField in xnMain.SelectNodes("Fields/Field"))
            {
                ValidationRuleLookupField field = new ValidationRuleLookupField();
                SettingsXml.Load(field, xnField);
                Fields.Add(field);
            }
            return this;
        }

        public override void StoreItems()
        {
            StoredDatabase = Database;
        }

        public override void UnStoreItems()
        {
            StoredDatabase = null;
        }

        /// <summary>
        /// The stored database joins the configuration's local databases: Overwrite puts it in the
        /// place of the one with its Id, Duplicate adds it with a new Id (noted in
        /// Global.UpdatedStoredIds), Keep adds it only when its Id is not there.
        /// </summary>
        public override void UpdateFromStored(RulePasteLogic logic)
        {
            if (StoredDatabase == null)
                return;
            BaseDatabase stored = StoredDatabase;
            int index = DatabasesCollection.LocalDatabases.FindIndex(p => p.Id.Equals(stored.Id));
            switch (logic)
            {
                case RulePasteLogic.Overwrite:
                    if (index < 0)
                        DatabasesCollection.LocalDatabases.Add(stored);
                    else
                        DatabasesCollection.LocalDatabases[index] = stored;
                    break;
                case RulePasteLogic.Duplicate:
                    Guid newId = Guid.NewGuid();
                    Global.UpdatedStoredIds?.Add(stored.Id, newId);
                    stored.Id = newId;
                    DatabasesCollection.LocalDatabases.Add(stored);
                    break;
                case RulePasteLogic.Keep:
                    if (index < 0)
                        DatabasesCollection.LocalDatabases.Add(stored);
                    break;
            }
            DatabaseId = stored.Id;
        }

        public override bool HasDatabaseId(Guid id)
        {
            return DatabaseId.Equals(id);
        }

        public override void ReplaceDatabaseId(Guid oldId, Guid newId)
        {
            if (DatabaseId.Equals(oldId))
                DatabaseId = newId;
        }
    }
}
