/*
 * Holds one document's invoice fields as found values, a property per field, plus the document and
 * its stored file name. InvoiceLocator reads and writes these properties by name through
 * reflection. Renaming any of them breaks its lookups.
 */
using CECommon.Interfaces;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// The invoice fields found on one document.
    /// </summary>
    [Serializable]
    public class InvoiceLocatorResult : IInvoiceLocatorResult
    {
        public IAlternative InvoiceNumber { get; set; }

        public IAlternative InvoiceDate { get; set; }

        public IAlternative InvoiceType { get; set; }

        public IAlternative Currency { get; set; }

        public IAlternative Total { get; set; }

        public IAlternative SubTotal { get; set; }

        public IAlternative TaxTotal { get; set; }

        /// <summary>
        /// Slot 0 has no tax rate or tax amount. Only NetAmount1 to NetAmount4 pair with rates.
        /// </summary>
        public IAlternative NetAmount0 { get; set; }

        public IAlternative NetAmount1 { get; set; }

        public IAlternative NetAmount2 { get; set; }

        public IAlternative NetAmount3 { get; set; }

        public IAlternative NetAmount4 { get; set; }

        /// <summary>
        /// Computed as the matching net amount times its rate over 100, with two decimals; null
        /// when either value could not be read.
        /// </summary>
        public IAlternative TaxAmount1 { get; set; }

        public IAlternative TaxAmount2 { get; set; }

        public IAlternative TaxAmount3 { get; set; }

        public IAlternative TaxAmount4 { get; set; }

        public IAlternative TaxRate1 { get; set; }

        public IAlternative TaxRate2 { get; set; }

        public IAlternative TaxRate3 { get; set; }

        public IAlternative TaxRate4 { get; set; }

        public IAlternative Discount { get; set; }

        public IAlternative Cost1 { get; set; }

        public IAlternative Cost2 { get; set; }

        public string FileNameFull { get; set; }

        public string FileName => Path.GetFileName(FileNameFull);

        public WorkflowDocument Document { get; set; }
    }
}
