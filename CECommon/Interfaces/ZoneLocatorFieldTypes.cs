namespace CECommon.Interfaces
{
    /// <summary>
    /// Kind of a zone of a zone locator. The zone editors name some kinds otherwise: those names
    /// are the same values.
    /// </summary>
    public enum ZoneLocatorFieldTypes
    {
        Text,
        OMR,
        Group,
        Registration,
        RegField,
        Barcode,
        Zone,
        TextField = Text,
        OmrField = OMR,
        GroupField = Group,
        RegistrationField = Registration
    }
}
