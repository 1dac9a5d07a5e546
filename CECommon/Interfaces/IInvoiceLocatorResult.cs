/*
 * For one document, each invoice value the locator found is an IAlternative, kept beside the
 * document and its file path.
 */
using CECommon.Structures;

namespace CECommon.Interfaces
{
    /// <summary>
    /// The invoice fields found in one document.
    /// </summary>
    public interface IInvoiceLocatorResult
    {
        IAlternative InvoiceNumber { get; set; }

        IAlternative InvoiceDate { get; set; }

        IAlternative InvoiceType { get; set; }

        IAlternative Currency { get; set; }

        IAlternative Total { get; set; }

        IAlternative SubTotal { get; set; }

        IAlternative TaxTotal { get; set; }

        /// <summary>
        /// Net amounts run 0 to 4, while tax amounts and tax rates run 1 to 4.
        /// </summary>
        IAlternative NetAmount0 { get; set; }

        IAlternative NetAmount1 { get; set; }

        IAlternative NetAmount2 { get; set; }

        IAlternative NetAmount3 { get; set; }

        IAlternative NetAmount4 { get; set; }

        IAlternative TaxAmount1 { get; set; }

        IAlternative TaxAmount2 { get; set; }

        IAlternative TaxAmount3 { get; set; }

        IAlternative TaxAmount4 { get; set; }

        IAlternative TaxRate1 { get; set; }

        IAlternative TaxRate2 { get; set; }

        IAlternative TaxRate3 { get; set; }

        IAlternative TaxRate4 { get; set; }

        IAlternative Discount { get; set; }

        IAlternative Cost1 { get; set; }

        IAlternative Cost2 { get; set; }

        /// <summary>
        /// Only FileNameFull has a setter; FileName is read-only, so implementations supply it.
        /// </summary>
        string FileNameFull { get; set; }

        string FileName { get; }

        /// <summary>
        /// The workflow document the values were found in.
        /// </summary>
        WorkflowDocument Document { get; set; }
    }
}
