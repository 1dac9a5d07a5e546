using System.Xml;
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using VeltaRio.Settings;

namespace CEActValidation.Settings.FieldFormatters
{
    /// <summary>
    /// A field formatter of the configuration: rewrites a field's value into the form the next
    /// steps expect. Fields, profiles and locators refer to a formatter by its Id.
    /// </summary>
    [Serializable]
    public abstract class FieldFormatterBase : ISettingsObject, IGuidIdentified, IFieldFormatter
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The formatted value of the result.
        /// </summary>
        public abstract string Execute(WorkflowDocument doc, ExtractionResult result, int processId, IProgress<object> progress);

        public virtual List<ValidateResult> Validate()
        {
            return new List<ValidateResult>();
        }

        public virtual XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = SettingsXml.Save(this, xml, "FieldFormatter");
            element.SetAttribute("Type", GetType().Name);
            return element;
        }

        public virtual ISettingsObject LoadFromXml(XmlNode xnMain, bool optional)
        {
            SettingsXml.Load(this, xnMain);
            return this;
        }

        /// <summary>
        /// A new formatter of the kind a saved one names (its Type).
        /// </summary>
        public static FieldFormatterBase Create(string type)
        {
            switch (type)
            {
                case nameof(FieldFormatterSimple):
                    return new FieldFormatterSimple();
                case nameof(FieldFormatterDate):
                    return new FieldFormatterDate();
                case nameof(FieldFormatterAmount):
                    return new FieldFormatterAmount();
                case nameof(FieldFormatterScript):
                    return new FieldFormatterScript();
                default:
                    throw new Exception("Unhandled field formatter type: " + type);
            }
        }

        /// <summary>
        /// Before a copy goes to the clipboard, the items the formatter refers to are stored in
        /// it, so that UpdateFromStored can resolve them where it is pasted; the base formatter
        /// refers to none.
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
    }
}
