using System.Xml.Serialization;

namespace CEActValidation
{
    /// <summary>
    /// An item of a validation form (the layout the validation module shows fields in).
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(ValidationFormTemplate)), XmlInclude(typeof(ValidationFormTabItem)), XmlInclude(typeof(ValidationFormExpander)),
     XmlInclude(typeof(ValidationFormCombiner)), XmlInclude(typeof(ValidationFormTable)), XmlInclude(typeof(ValidationFormTextBox)),
     XmlInclude(typeof(ValidationFormCheckbox)), XmlInclude(typeof(ValidationFormCombobox)), XmlInclude(typeof(ValidationFormButton)),
     XmlInclude(typeof(ValidationFormLookupButton)), XmlInclude(typeof(ValidationFormPlaceHolder)), XmlInclude(typeof(ValidationFormLabel))]
    public abstract class ValidationFormBaseItem
    {
        public string Name { get; set; }
    }
}
