/*
 * Extracts table rows from documents by combining three other locators referenced by Guid: one
 * finds the table start, one the table end, and one the start of each line item. Execute narrows
 * the line-item locator to the table's span page by page. It then treats each hit as a row
 * reaching to the next hit or to the table end, and runs every field's locator inside that row.
 * The merged results go into each field's Results instead of being returned. Referenced locators
 * are resolved through the static GetLocator handler when one is attached, otherwise through
 * LocatorsCollection. The ids and fields round-trip through XML. StoreItems must run before
 * UpdateFromStored, which reads the locators it keeps.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using System.Xml;
using static CECommon.SettingsLoader;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// Locator for table recognition.
    /// </summary>
    [Serializable]
    public class TableLocator : BaseLocator, ITableLocator
    {
        /// <summary>
        /// Gets or sets the table start locator identifier.
        /// </summary>
        /// <value>
        /// The locator table start identifier.
        /// </value>
        protected Guid locatorTableStartId;
        /// <summary>
        /// Setting Guid.Empty is ignored by all three id setters, so an empty id keeps the current
        /// value. Only assigning null to the matching ILocator property clears it.
        /// </summary>
        public Guid LocatorTableStartId
        { get => locatorTableStartId; set { if (!value.Equals(default(Guid))) { locatorTableStartId = value; } } }
        /// <summary>
        /// Resolved on every read rather than cached. An empty id gives null; otherwise the static
        /// GetLocator handler answers if attached, else the global LocatorsCollection.
        /// </summary>
        public ILocator LocatorTableStart
        {
            get
            {
                if (locatorTableStartId == default(Guid)) return null;
                if (GetLocator != null)
                {
                    return GetLocator(locatorTableStartId);
                }
                return (LocatorsCollection.GetItem(locatorTableStartId));
            }
            set { if (value == null) locatorTableStartId = new Guid(); else locatorTableStartId = value.Id; }
        }

        /// <summary>
        /// Gets or sets the table end locator identifier.
        /// </summary>
        /// <value>
        /// The locator table end identifier.
        /// </value>
        protected Guid locatorTableEndId;
        public Guid LocatorTableEndId
        { get => locatorTableEndId; set { if (!value.Equals(default(Guid))) { locatorTableEndId = value; } } }
        public ILocator LocatorTableEnd
        {
            get
            {
                if (locatorTableEndId == default(Guid)) return null;
                if (GetLocator != null)
                {
                    return GetLocator(LocatorTableEndId);
                }
                return (LocatorsCollection.GetItem(locatorTableEndId));
            }
            set { if (value == null) locatorTableEndId = new Guid(); else locatorTableEndId = value.Id; }
        }

        /// <summary>
        /// Gets or sets the line item locator identifier.
        /// </summary>
        /// <value>
        /// The locator line item identifier.
        /// </value>
        protected Guid locatorLineItemStartId;
        public Guid LocatorLineItemStartId
        {
            get => locatorLineItemStartId;
            set { if (!value.Equals(default(Guid))) { locatorLineItemStartId = value; } }
        }
        public ILocator LocatorLineItemStart
        {
            get
            {
                if (locatorLineItemStartId == default(Guid)) return null;
                if (GetLocator != null)
                {
                    return GetLocator(locatorLineItemStartId);
                }
                return LocatorsCollection.GetItem(locatorLineItemStartId);
            }
            set { if (value == null) locatorLineItemStartId = new Guid(); else locatorLineItemStartId = value.Id; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableLocator"/> class.
        /// </summary>
        public TableLocator()
        {
            TableLocatorFields = new List<ITableLocatorField>();
        }

        /// <summary>
        /// Gets the type of the locator.
        /// </summary>
        /// <value>
        /// The type of the locator.
        /// </value>
        public override LocatorTypes LocatorType
        {
            get
            {
                return LocatorTypes.TableLocator;
            }
        }

        /// <summary>
        /// Occurs when [get locator].
        /// </summary>
        public static event Func<Guid, ILocator> GetLocator;

        /// <summary>
        /// Gets or sets the table locator fields.
        /// </summary>
        /// <value>
        /// The table locator fields.
        /// </value>
        public List<ITableLocatorField> TableLocatorFields { get; set; }

        /// <summary>
        /// Runs this locator's own Patterns over one file within its Region, and keeps only the
        /// alternatives part of the search's tuple.
        /// </summary>
        private List<IAlternative> PerformSearch(BaseTextReader reader, string sFileName, int alreadyFound)
        {
            return reader.SearchRegex(sFileName, Patterns, Region, IgnoreEmptyAlternatives, false).Item1;
        }

        /// <summary>
        /// Executes the locator on the specified documents.
        /// </summary>
        /// <param name="targetText">The target text.</param>
        /// <param name="files">The documents to work with.</param>
        /// <param name="processId">The process identifier.</param>
        /// <param name="progress">Reports progress information.</param>
        /// <param name="ct">Supports cancellation.</param>
        /// <param name="fileCriteria">Specifies which should be used to match documents within the directory specified.</param>
        /// <param name="ignorePageRestrictions">Ignores page restrictions.</param>
        /// <param name="docProcess">is the value of document process</param>
        /// <param name="stopOnFirst">is the required value</param>
        /// <returns>
        /// Always null; the results are stored in the table locator fields.
        /// </returns>
        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> files, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string fileCriteria = ".*", IDocumentProcess docProcess = null, bool stopOnFirst = false)
        {
            progress.Report(new ProgressMessage("Executing table locator: " + this.Name, processId, ProgressTypes.Information));

            // Results of a previous run are cleared first. Each row then appends exactly one
            // Alternative per field whose MaxAlternatives is zero or more, so the Results of
            // different fields line up by row.
            foreach (var f in TableLocatorFields)
            {
                f.Results.Clear();
            }

            // Each file is processed on its own. If its table start or table end is not found, the
            // method returns at once and later files in the list are not searched.
            foreach (WorkflowDocument sFileName in files)
            {
                List<WorkflowDocument> docs = new List<WorkflowDocument>() { sFileName };
                // Only the first start hit is used, and the nested calls pass stopOnFirst as
                // false.
                var altTableStart = LocatorTableStart.Execute(targetText, docs, processId, progress, ct, ignorePageRestrictions, fileCriteria, docProcess, false).FirstOrDefault();
                if (altTableStart == null) return null;

                // The end must lie strictly below the start line on the same page, or anywhere on
                // a later page. An end hit above the start is skipped.
                var altTableEnd = LocatorTableEnd.Execute(targetText, docs, processId, progress, ct, ignorePageRestrictions, fileCriteria, docProcess, false).FirstOrDefault(p => (p.PageIndex == altTableStart.PageIndex && p.Line.Top > altTableStart.Line.Bottom) || p.PageIndex > altTableStart.PageIndex);
                if (altTableEnd == null) return null;

                var alternatives = new List<IAlternative>();
                // Row starts are searched on every page from the start page to the end page. A
                // one-page Region is swapped in for each call, and the locator's saved Region is
                // restored afterwards so its own setting is unchanged.
                for (int pageIndex = altTableStart.PageIndex; pageIndex <= altTableEnd.PageIndex; pageIndex++)
                {
                    var reg = LocatorLineItemStart.Region;
                    // Uses pageIndex + 1 as text, so page index 0 searches page "1".
                    LocatorLineItemStart.Region = new Region() { SearchablePages = (pageIndex + 1).ToString() };
                    if (pageIndex == altTableStart.PageIndex)
                    {
                        // Line positions are scaled by 100 and truncated. A start line Top of
                        // 0.235 gives LocY 23 and Height 77, which reaches the page bottom.
                        LocatorLineItemStart.Region.LocY = (int)(altTableStart.Line.Top * 100d);
                        LocatorLineItemStart.Region.Height = 100 - LocatorLineItemStart.Region.LocY;
                    }
                    if (pageIndex == altTableEnd.PageIndex)
                    {
                        // On the end page the height stops one unit past the end line's bottom.
                        // With LocY 23 and Bottom 0.804, Height is 80 + 1 - 23 = 58. When start
                        // and end share a page, both branches apply in turn.
                        LocatorLineItemStart.Region.Height = (int)(altTableEnd.Line.Bottom * 100d) + 1 - LocatorLineItemStart.Region.LocY;
                    }
                    alternatives.AddRange(LocatorLineItemStart.Execute(targetText, docs, processId, progress, ct, false, fileCriteria, docProcess, false));
                    LocatorLineItemStart.Region = reg;
                }

                // Each row spans from its start hit to the next row's start hit, and the last row
                // spans to the table end. Each region therefore includes the top line of whatever
                // follows it.
                for (int i = 0; i < alternatives.Count; i++)
                {
                    var startAlt = alternatives[i];
                    var endAlt = (i < alternatives.Count - 1) ? alternatives[i + 1] : altTableEnd;

                    foreach (var field in TableLocatorFields)
                    {
                        var foundedAlternatives = new List<IAlternative>();
                        for (int pageIndex = startAlt.PageIndex; pageIndex <= endAlt.PageIndex; pageIndex++)
                        {
                            var r = new Region() { SearchablePages = (pageIndex + 1).ToString() };
                            if (pageIndex == startAlt.PageIndex)
                            {
                                r.LocY = (int)(startAlt.Line.Top * 100d);
                                r.Height = 100 - r.LocY;

                            }
                            if (pageIndex == endAlt.PageIndex)
                            {
                                r.Height = (int)(endAlt.Line.Bottom * 100d) + 1 - r.LocY;
                            }

                            // Each field's locator runs with AnchorsInZone on and the row region
                            // in place, then both are put back. The as-casts require every field
                            // locator to be a FormatLocator; otherwise the assignment throws
                            // NullReferenceException.
                            var originalRegion = field.Locator.Region;

                            (field.Locator as FormatLocator).AnchorsInZone = true;

                            field.Locator.Region = r;

                            // Unlike the outer calls, targetText is passed as null here.
                            foundedAlternatives.AddRange(field.Locator.Execute(null, docs, processId, progress, ct, false, fileCriteria, docProcess, false));

                            field.Locator.Region = originalRegion;
                            (field.Locator as FormatLocator).AnchorsInZone = false;
                        }
                        GenerateFieldAlternatives(field, foundedAlternatives);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// AlternativeIndex is one-based and must be at least 1. With MaxAlternatives 1, the hit at
        /// that position is taken, or an empty Alternative when there are fewer hits.
        /// </summary>
        private void GenerateFieldAlternatives(ITableLocatorField field, List<IAlternative> alternatives)
        {
            if (field.MaxAlternatives == 1)
            {
                if (alternatives.Count >= field.AlternativeIndex)
                {
                    field.Results.Add(alternatives[field.AlternativeIndex - 1]);
                }
                else
                {
                    field.Results.Add(new Alternative());
                }
            }
            // Otherwise, hits after the chosen one are merged into it in place, joining values
            // with MergeChars and appending line words; MaxAlternatives 0 means all remaining
            // hits. For example, with index 2, max 3 and 5 hits, the loop runs i = 2 and 3 (limit
            // min(4, 5) = 4), so one-based hits 2 to 4 become one result. A negative
            // MaxAlternatives adds nothing.
            if (field.MaxAlternatives > 1 || field.MaxAlternatives == 0)
            {
                if (alternatives.Any() && alternatives.Count >= field.AlternativeIndex)
                {
                    int i = field.AlternativeIndex;
                    while (i < ((field.MaxAlternatives == 0) ? alternatives.Count : Math.Min(field.AlternativeIndex - 1 + field.MaxAlternatives, alternatives.Count)))
                    {
                        alternatives[field.AlternativeIndex - 1].Value += field.MergeChars + alternatives[i].Value;
                        alternatives[field.AlternativeIndex - 1].Line.Words.AddRange(alternatives[i].Line.Words);

                        i++;
                    }
                    field.Results.Add(alternatives[field.AlternativeIndex - 1]);
                }
                else
                {
                    field.Results.Add(new Alternative());
                }
            }
        }

        /// <summary>
        /// Saves to XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns></returns>
        public override XmlElement SaveToXml(XmlDocument xml)
        {
            // Writes the three ids after the base elements, then one child under Fields per table
            // field. LoadFromXml reads fields back from Fields/Field nodes, so each field's
            // element must be named Field.
            XmlElement xRoot = base.SaveToXml(xml);

            XmlElement xElement = xml.CreateElement("LocatorTableStartId");
            xElement.InnerText = LocatorTableStartId.ToString();
            xRoot.AppendChild(xElement);

            xElement = xml.CreateElement("LocatorTableEndId");
            xElement.InnerText = LocatorTableEndId.ToString();
            xRoot.AppendChild(xElement);

            xElement = xml.CreateElement("LocatorLineItemStartId");
            xElement.InnerText = LocatorLineItemStartId.ToString();
            xRoot.AppendChild(xElement);

            var xnFields = xml.CreateElement("Fields");
            xRoot.AppendChild(xnFields);
            foreach (var f in TableLocatorFields)
            {
                xnFields.AppendChild(f.SaveToXml(xml));
            }

            return xRoot;
        }

        /// <summary>
        /// Loads from XML.
        /// </summary>
        /// <param name="xnMain">The xn main.</param>
        /// <param name="optional">if set to <c>true</c> [optional].</param>
        /// <returns></returns>
        public override ISettingsObject LoadFromXml(XmlNode xnMain, bool optional)
        {
            base.LoadFromXml(xnMain, optional);

            // LoadGuid results pass through the id setters, which ignore Guid.Empty, so an absent
            // optional id keeps the current value.
            LocatorTableStartId = LoadGuid(xnMain, "LocatorTableStartId", optional);
            LocatorTableEndId = LoadGuid(xnMain, "LocatorTableEndId", optional);
            LocatorLineItemStartId = LoadGuid(xnMain, "LocatorLineItemStartId", optional);

            var xnFields = xnMain.SelectNodes("Fields/Field");
            // Fields are replaced, not merged: existing ones are cleared before the stored ones
            // are added in document order.
            TableLocatorFields.Clear();
            foreach (XmlNode xnField in xnFields)
            {
                var f = new TableLocatorField();
                TableLocatorFields.Add(f.LoadFromXml(xnField, optional));
            }

            return this;
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns>
        /// A list of ValidateResult.
        /// </returns>
        public override List<ValidateResult> Validate()
        {
            // Base results come first, then each field's results, validated with no parent ids.
            var control = base.Validate();

            foreach (var f in TableLocatorFields)
            {
                control.AddRange(f.Validate(null));
            }

            return control;
        }
        public BaseLocator StoredLocatorTableStart { get; set; }
        public BaseLocator StoredLocatorTableEnd { get; set; }
        public BaseLocator StoredLocatorLineItemStart { get; set; }

        /// <summary>
        /// Stores each referenced locator that resolves and keeps a reference in the matching
        /// Stored property for UpdateFromStored. A locator that is not a BaseLocator leaves that
        /// property null. The foreach casts every field to TableLocatorField, so any other
        /// ITableLocatorField throws InvalidCastException.
        /// </summary>
        public override void StoreItems()
        {
            base.StoreItems();

            if (LocatorTableStart != null)
            {
                LocatorTableStart.StoreItems();
                StoredLocatorTableStart = LocatorTableStart as BaseLocator;
            }

            if (LocatorTableEnd != null)
            {
                LocatorTableEnd.StoreItems();
                StoredLocatorTableEnd = LocatorTableEnd as BaseLocator;
            }

            if (LocatorLineItemStart != null)
            {
                LocatorLineItemStart.StoreItems();
                StoredLocatorLineItemStart = LocatorLineItemStart as BaseLocator;
            }

            foreach (TableLocatorField tableLocatorField in TableLocatorFields)
            {
                tableLocatorField.StoreItems();
            }
        }

        /// <summary>
        /// Undoes StoreItems on the referenced locators and fields, then drops the kept references.
        /// A later UpdateFromStored with Create or CreateNew would therefore find them null.
        /// </summary>
        public override void UnStoreItems()
        {
            base.UnStoreItems();

            if (LocatorTableStart != null) LocatorTableStart.UnStoreItems();
            if (LocatorTableEnd != null) LocatorTableEnd.UnStoreItems();
            if (LocatorLineItemStart != null) LocatorLineItemStart.UnStoreItems();

            foreach (TableLocatorField tableLocatorField in TableLocatorFields)
            {
                tableLocatorField.UnStoreItems();
            }
            StoredLocatorTableStart = null;
            StoredLocatorTableEnd = null;
            StoredLocatorLineItemStart = null;
        }

        public override void UpdateFromStored(RulePasteLogic logic)
        {
            base.UpdateFromStored(logic);

            // Fields are updated before the referenced locators.
            foreach (TableLocatorField tableLocatorField in TableLocatorFields)
            {
                tableLocatorField.UpdateFromStored(logic);
            }
            // Create and CreateNew add the kept locators globally, differing only in the flag
            // passed, and then take their ids, read after the add calls. Both need all three
            // Stored properties set. AssignSibling replaces the global entries and leaves the ids
            // as they are; any other value only runs the updates.
            switch (logic)
            {
                case RulePasteLogic.Create:
                    LocatorsCollection.AddItemGlobal(StoredLocatorTableStart, false);
                    LocatorsCollection.AddItemGlobal(StoredLocatorTableEnd, false);
                    LocatorsCollection.AddItemGlobal(StoredLocatorLineItemStart, false);

                    LocatorTableStartId = StoredLocatorTableStart.Id;
                    LocatorTableEndId = StoredLocatorTableEnd.Id;
                    LocatorLineItemStartId = StoredLocatorLineItemStart.Id;
                    break;

                case RulePasteLogic.CreateNew:
                    LocatorsCollection.AddItemGlobal(StoredLocatorTableStart, true);
                    LocatorsCollection.AddItemGlobal(StoredLocatorTableEnd, true);
                    LocatorsCollection.AddItemGlobal(StoredLocatorLineItemStart, true);

                    LocatorTableStartId = StoredLocatorTableStart.Id;
                    LocatorTableEndId = StoredLocatorTableEnd.Id;
                    LocatorLineItemStartId = StoredLocatorLineItemStart.Id;
                    break;
                case RulePasteLogic.AssignSibling:
                    LocatorsCollection.ReplaceItemGlobal(StoredLocatorTableStart);
                    LocatorsCollection.ReplaceItemGlobal(StoredLocatorTableEnd);
                    LocatorsCollection.ReplaceItemGlobal(StoredLocatorLineItemStart);
                    break;
            }
            // Each kept locator then applies the same paste logic to itself.
            if (StoredLocatorTableStart != null) StoredLocatorTableStart.UpdateFromStored(logic);
            if (StoredLocatorTableEnd != null) StoredLocatorTableEnd.UpdateFromStored(logic);
            if (StoredLocatorLineItemStart != null) StoredLocatorLineItemStart.UpdateFromStored(logic);
        }

        /// <summary>
        /// Returns true when the base, any of the three referenced ids or any field's LocatorId
        /// equals id. An unset reference holds Guid.Empty, so it matches a query for Guid.Empty.
        /// </summary>
        public override bool HasLocatorId(Guid id)
        {
            if (base.HasLocatorId(id)) return true;

            if (LocatorTableStartId.Equals(id)) return true;
            if (LocatorTableEndId.Equals(id)) return true;
            if (LocatorLineItemStartId.Equals(id)) return true;

            foreach (ITableLocatorField tableLocatorField in TableLocatorFields)
            {
                if (tableLocatorField.LocatorId.Equals(id)) return true;
            }

            return false;
        }
        /// <summary>
        /// Replacing with Guid.Empty leaves the three referenced ids unchanged, because their
        /// setters ignore it, while a field's LocatorId is assigned directly.
        /// </summary>
        public override void ReplaceLocatorId(Guid oldId, Guid newId)
        {
            base.ReplaceLocatorId(oldId, newId);
            if (LocatorTableStartId.Equals(oldId)) LocatorTableStartId = newId;
            if (LocatorTableEndId.Equals(oldId)) LocatorTableEndId = newId;
            if (LocatorLineItemStartId.Equals(oldId)) LocatorLineItemStartId = newId;
            foreach (ITableLocatorField tableLocatorField in TableLocatorFields)
            {
                if (tableLocatorField.LocatorId.Equals(oldId))
                    tableLocatorField.LocatorId = newId;
            }
        }

    }
}
