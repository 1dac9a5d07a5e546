using CECommon.Interfaces;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// Reads the fields of an invoice, each with the locator set for it: number, date, total,
    /// amounts, tax rates, currency (else the default), country and whether it is a credit note
    /// (the credit note locator or indicator text found).
    /// </summary>
    [Serializable]
    public class InvoiceLocator : BaseLocator
    {
        private static readonly string[] FieldNames = { "InvoiceNumber", "InvoiceDate", "TotalAmount", "Amounts", "TaxRates", "Currency", "Country", "CreditNote", "Template" };

        public InvoiceLocator()
        {
        }

        /// <summary>
        /// A new invoice locator with its fields when createFields is set.
        /// </summary>
        public InvoiceLocator(bool createFields)
        {
            if (createFields)
                Fields = FieldNames.Select(p => (IInvoiceLocatorField)new LocatorField { Name = p }).ToList();
        }

        public override LocatorTypes LocatorType => LocatorTypes.Invoice;

        public List<IInvoiceLocatorField> Fields { get; set; } = new List<IInvoiceLocatorField>();

        public List<IInvoiceLocatorResult> Results { get; set; } = new List<IInvoiceLocatorResult>();

        public InvoiceLocatorTypes InvoiceLocatorType { get; set; }

        public bool TrainingActivated { get; set; }

        public int MarginX { get; set; }

        public int MarginY { get; set; }

        public int MinChangedCounter { get; set; }

        public decimal Tolerance { get; set; }

        public string FieldTemplateId { get; set; }

        public string FieldCountry { get; set; }

        public string IndicatorInvoice { get; set; }

        public string IndicatorCreditNote { get; set; }

        public string CurrencyDefault { get; set; }

        public bool AutoTrainTotal { get; set; }

        public bool AutoTrainSubTotal { get; set; }

        public bool AutoTrainTaxTotal { get; set; }

        public bool AutoTrainNetAmounts { get; set; }

        public bool AutoTrainTaxAmounts { get; set; }

        public bool AutoTrainInvoiceNumber { get; set; }

        public bool AutoTrainInvoiceDate { get; set; }

        public bool AutoTrainCurrency { get; set; }

        public IFieldFormatter Formatter { get; set; }

        public LocalDatabase TaxRatesDatabase { get; set; }

        public Guid LocatorTemplateId { get; set; }
        public Guid LocatorAmountsId { get; set; }
        public Guid LocatorTotalAmountId { get; set; }
        public Guid LocatorInvoiceNumberId { get; set; }
        public Guid LocatorInvoiceDateId { get; set; }
        public Guid LocatorTaxRatesId { get; set; }
        public Guid LocatorCreditNoteId { get; set; }
        public Guid LocatorCurrencyId { get; set; }
        public Guid LocatorCountryId { get; set; }

        public ILocator LocatorTemplate { get => LocatorsCollection.GetItem(LocatorTemplateId); set => LocatorTemplateId = value?.Id ?? Guid.Empty; }
        public ILocator LocatorAmounts { get => LocatorsCollection.GetItem(LocatorAmountsId); set => LocatorAmountsId = value?.Id ?? Guid.Empty; }
        public ILocator LocatorTotalAmount { get => LocatorsCollection.GetItem(LocatorTotalAmountId); set => LocatorTotalAmountId = value?.Id ?? Guid.Empty; }
        public ILocator LocatorInvoiceNumber { get => LocatorsCollection.GetItem(LocatorInvoiceNumberId); set => LocatorInvoiceNumberId = value?.Id ?? Guid.Empty; }
        public ILocator LocatorInvoiceDate { get => LocatorsCollection.GetItem(LocatorInvoiceDateId); set => LocatorInvoiceDateId = value?.Id ?? Guid.Empty; }
        public ILocator LocatorTaxRates { get => LocatorsCollection.GetItem(LocatorTaxRatesId); set => LocatorTaxRatesId = value?.Id ?? Guid.Empty; }
        public ILocator LocatorCreditNote { get => LocatorsCollection.GetItem(LocatorCreditNoteId); set => LocatorCreditNoteId = value?.Id ?? Guid.Empty; }
        public ILocator LocatorCurrency { get => LocatorsCollection.GetItem(LocatorCurrencyId); set => LocatorCurrencyId = value?.Id ?? Guid.Empty; }
        public ILocator LocatorCountry { get => LocatorsCollection.GetItem(LocatorCountryId); set => LocatorCountryId = value?.Id ?? Guid.Empty; }

        /// <summary>
        /// One result a document, with the first value of each field's locator.
        /// </summary>
        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string? fileCriteria = ".*", IDocumentProcess? docProcess = null, bool stopOnFirst = false)
        {
            progress?.Report(new ProgressMessage("Executing invoice locator: " + Name, processId, ProgressTypes.Verbose));
            Results = new List<IInvoiceLocatorResult>();
            ILocator[] locators = { LocatorInvoiceNumber, LocatorInvoiceDate, LocatorTotalAmount, LocatorAmounts, LocatorTaxRates, LocatorCurrency, LocatorCountry, LocatorCreditNote, LocatorTemplate };
            foreach (WorkflowDocument doc in MatchingDocuments(docs, fileCriteria))
            {
                InvoiceLocatorResult result = new InvoiceLocatorResult { FileNameFull = doc.StoredFullName, Document = doc };
                for (int i = 0; i < FieldNames.Length; i++)
                {
                    IAlternative value = locators[i]?.Execute(targetText, new List<WorkflowDocument> { doc }, processId, progress, ct, ignorePageRestrictions)?.FirstOrDefault();
                    if (FieldNames[i] == "Currency" && value == null && !string.IsNullOrEmpty(CurrencyDefault))
                        value = new Alternative { Value = CurrencyDefault };
                    if (FieldNames[i] == "CreditNote")
                        value = new Alternative { Value = (value != null && (string.IsNullOrEmpty(IndicatorCreditNote) || value.Value.Contains(IndicatorCreditNote, StringComparison.OrdinalIgnoreCase))).ToString() };
                    if (value != null)
                        result.Values[FieldNames[i]] = value;
                }
                Results.Add(result);
            }
            return Results.OfType<InvoiceLocatorResult>().SelectMany(p => p.Values.Values).ToList();
        }

        public override List<IAlternative> FieldResults(Guid fieldId)
        {
            string name = Fields.FirstOrDefault(p => p.Id.Equals(fieldId))?.Name;
            return Results.OfType<InvoiceLocatorResult>().Where(p => name != null && p.Values.ContainsKey(name)).Select(p => p.Values[name]).ToList();
        }

        public override bool HasLocatorId(Guid id)
        {
            return new[] { LocatorTemplateId, LocatorAmountsId, LocatorTotalAmountId, LocatorInvoiceNumberId, LocatorInvoiceDateId, LocatorTaxRatesId, LocatorCreditNoteId, LocatorCurrencyId, LocatorCountryId }.Contains(id);
        }
    }
}
