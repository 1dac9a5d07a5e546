namespace CEConnectorGeneral.Settings
{
    /// <summary>
    /// Export of a document's fields as XML, optionally transformed with an XSL style sheet.
    /// </summary>
    public class ExportTypeSettingsXml
    {
        public bool IsXslEnabled { get; set; }

        public string XslFileName { get; set; }
    }
}
