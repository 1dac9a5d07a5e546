/*
 * Runs, for each matching document, the sub-locators that this locator refers to by id, and builds
 * one result per document from their values. It then flattens all results into a single list of
 * alternatives. Sub-locators are stored only as Guid ids and are looked up in LocatorsCollection
 * on every read. Results is replaced on each Execute, and FieldResults reads it afterwards. Fields
 * of InvoiceLocatorResult are read and written by reflection, using the names in FieldNames and
 * names built from an index, so those names must match its properties exactly.
 */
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
        /// <summary>
        /// The order here sets the order of each document's values in the list Execute returns.
        /// Every name must be a property of InvoiceLocatorResult, since Execute calls
        /// GetProperty(n).GetValue without a null check.
        /// </summary>
        private static readonly string[] FieldNames = { "InvoiceNumber", "InvoiceDate", "InvoiceType", "Currency", "Total", "SubTotal", "TaxTotal", "NetAmount0", "NetAmount1", "NetAmount2", "NetAmount3", "NetAmount4", "TaxAmount1", "TaxAmount2", "TaxAmount3", "TaxAmount4", "TaxRate1", "TaxRate2", "TaxRate3", "TaxRate4", "Discount", "Cost1", "Cost2" };

        public InvoiceLocator()
        {
        }

        /// <summary>
        /// A new invoice locator with its fields when createFields is set.
        /// </summary>
        public InvoiceLocator(bool createFields)
        {
            // Each created field gets a new Guid from LocatorField's initializer, and FieldResults
            // finds a field by that id before using its name.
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

        /// <summary>
        /// Only the id is stored. The getter resolves it on each read, and assigning null stores
        /// Guid.Empty.
        /// </summary>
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
        /// One result a document: the first value of the number, date, total and currency
        /// locators (the default currency when none), the invoice type (CreditNote when the credit
        /// note locator finds its indicator, else Invoice), the amounts' and tax rates' values in
        /// order, each net amount's tax, and the sums of the amounts and taxes.
        /// </summary>
        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string? fileCriteria = ".*", IDocumentProcess? docProcess = null, bool stopOnFirst = false)
        {
            progress?.Report(new ProgressMessage("Executing invoice locator: " + Name, processId, ProgressTypes.Verbose));
            // Cleared first, so that FieldResults reflects only this run.
            Results = new List<IInvoiceLocatorResult>();
            foreach (WorkflowDocument doc in MatchingDocuments(docs, fileCriteria))
            {
                // Runs a sub-locator on this one document only, with its default file criteria. An
                // unset locator gives an empty list, so each FirstOrDefault below yields null
                // instead of throwing.
                List<IAlternative> Run(ILocator locator) => locator?.Execute(targetText, new List<WorkflowDocument> { doc }, processId, progress, ct, ignorePageRestrictions) ?? new List<IAlternative>();
                // With no IndicatorCreditNote, any value found marks a credit note. Otherwise the
                // value must contain the indicator, ignoring case: "credit" matches "Credit Note
                // 12".
                IAlternative creditNote = Run(LocatorCreditNote).FirstOrDefault(p => string.IsNullOrEmpty(IndicatorCreditNote) || p.Value.Contains(IndicatorCreditNote, StringComparison.OrdinalIgnoreCase));
                InvoiceLocatorResult result = new InvoiceLocatorResult
                {
                    FileNameFull = doc.StoredFullName,
                    Document = doc,
                    InvoiceNumber = Run(LocatorInvoiceNumber).FirstOrDefault(),
                    InvoiceDate = Run(LocatorInvoiceDate).FirstOrDefault(),
                    Total = Run(LocatorTotalAmount).FirstOrDefault(),
                    Currency = Run(LocatorCurrency).FirstOrDefault() ?? (string.IsNullOrEmpty(CurrencyDefault) ? null : new Alternative { Value = CurrencyDefault }),
                    InvoiceType = new Alternative { Value = creditNote != null ? "CreditNote" : "Invoice", Line = creditNote?.Line }
                };
                // The order in which each sub-locator returns its alternatives decides which
                // amount or rate fills which slot.
                List<IAlternative> amounts = Run(LocatorAmounts), rates = Run(LocatorTaxRates);
                decimal netSum = 0, taxSum = 0;
                // Five slots: i = 0 holds a net amount with no rate, and i = 1..4 pair amount i
                // with rate i-1. For example, amounts [100, 50] and rates [19, 7] give NetAmount0
                // 100 with no tax, and NetAmount1 50 with TaxRate1 19 and TaxAmount1 9.50.
                // SubTotal is 150.00 and TaxTotal is 9.50; the rate 7 is not used.
                for (int i = 0; i < 5; i++)
                {
                    IAlternative net = amounts.ElementAtOrDefault(i), rate = i > 0 ? rates.ElementAtOrDefault(i - 1) : null;
                    typeof(InvoiceLocatorResult).GetProperty("NetAmount" + i).SetValue(result, net);
                    // A missing or unreadable amount adds nothing to the sum.
                    netSum += Amount(net) ?? 0;
                    if (i == 0)
                        continue;
                    typeof(InvoiceLocatorResult).GetProperty("TaxRate" + i).SetValue(result, rate);
                    // Lifted decimal? arithmetic gives null when the amount or the rate is missing
                    // or unreadable. That TaxAmount slot then stays null and adds nothing to
                    // taxSum.
                    decimal? tax = Amount(net) * Amount(rate) / 100;
                    // Formatted with two decimals and a dot, whatever the current culture: 9.5
                    // becomes "9.50".
                    typeof(InvoiceLocatorResult).GetProperty("TaxAmount" + i).SetValue(result, tax == null ? null : new Alternative { Value = tax.Value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) });
                    taxSum += tax ?? 0;
                }
                // SubTotal is set whenever the amounts locator returned anything, even if none of
                // it parsed (the value is then "0.00"). Amounts beyond the fifth are not summed.
                result.SubTotal = amounts.Any() ? new Alternative { Value = netSum.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) } : null;
                result.TaxTotal = rates.Any() ? new Alternative { Value = taxSum.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) } : null;
                Results.Add(result);
            }
            // Lists each document in turn, with its non-null fields in FieldNames order. Discount,
            // Cost1 and Cost2 are not set by Execute, so they never appear.
            return Results.SelectMany(p => FieldNames.Select(n => (IAlternative)typeof(InvoiceLocatorResult).GetProperty(n).GetValue(p))).Where(p => p != null).ToList();
        }

        /// <summary>
        /// The value as an amount (a comma is read as the decimal separator); null when it is none.
        /// </summary>
        private static decimal? Amount(IAlternative value)
        {
            // Commas become dots before parsing, so "19,5" reads as 19.5. A value holding both
            // separators, such as "1.234,56", becomes "1.234.56", fails to parse and gives null.
            return decimal.TryParse(value?.Value?.Replace(',', '.'), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out decimal amount) ? amount : null;
        }

        public override List<IAlternative> FieldResults(Guid fieldId)
        {
            // The field's name serves as the property name. An unknown id, or a name that is no
            // property, gives an empty list.
            string name = Fields.FirstOrDefault(p => p.Id.Equals(fieldId))?.Name;
            return Results.Select(p => name == null ? null : typeof(InvoiceLocatorResult).GetProperty(name)?.GetValue(p) as IAlternative).Where(p => p != null).ToList();
        }

        public override bool HasLocatorId(Guid id)
        {
            // Unset slots hold Guid.Empty, so HasLocatorId(Guid.Empty) is true whenever any
            // sub-locator is unset.
            return new[] { LocatorTemplateId, LocatorAmountsId, LocatorTotalAmountId, LocatorInvoiceNumberId, LocatorInvoiceDateId, LocatorTaxRatesId, LocatorCreditNoteId, LocatorCurrencyId, LocatorCountryId }.Contains(id);
        }
    }
}
