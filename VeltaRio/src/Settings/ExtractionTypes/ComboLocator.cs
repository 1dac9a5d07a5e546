using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// Returns the values of other locators (or of one field of theirs), in the order of its
    /// items: the values of the first item that finds any come first.
    /// </summary>
    [Serializable]
    public class ComboLocator : BaseLocator
    {
        public override LocatorTypes LocatorType => LocatorTypes.Combo;

        public List<LocatorComboItem> ComboItems { get; set; } = new List<LocatorComboItem>();

        /// <summary>
        /// The item's locators, kept with the locator while it is copied.
        /// </summary>
        public List<BaseLocator> StoredLocators { get; set; }

        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string? fileCriteria = ".*", IDocumentProcess? docProcess = null, bool stopOnFirst = false)
        {
            progress?.Report(new ProgressMessage("Executing combo locator: " + Name, processId, ProgressTypes.Verbose));
            List<IAlternative> alternatives = new List<IAlternative>();
            foreach (LocatorComboItem item in ComboItems)
            {
                if (LocatorsCollection.GetItem(item.LocatorId) is not BaseLocator locator)
                    continue;
                List<IAlternative> found = locator.Execute(targetText, docs, processId, progress, ct, ignorePageRestrictions, fileCriteria, docProcess, stopOnFirst) ?? new List<IAlternative>();
                if (item.FieldId != Guid.Empty)
                    found = locator.FieldResults(item.FieldId);
                alternatives.AddRange(found);
                if (stopOnFirst && alternatives.Any())
                    break;
            }
            return alternatives;
        }

        public override void StoreItems()
        {
            StoredLocators = ComboItems.Select(p => LocatorsCollection.GetItem(p.LocatorId)).OfType<BaseLocator>().ToList();
            StoredLocators.ForEach(p => p.StoreItems());
        }

        public override void UnStoreItems()
        {
            StoredLocators?.ForEach(p => p.UnStoreItems());
            StoredLocators = null;
        }

        /// <summary>
        /// Registers the stored locators as the paste logic says (Keep adds those whose id is
        /// free, Duplicate adds them under a new id when it is taken, Overwrite replaces the one of
        /// their id) and points the items at them.
        /// </summary>
        public override void UpdateFromStored(RulePasteLogic logic)
        {
            foreach (BaseLocator stored in StoredLocators ?? new List<BaseLocator>())
            {
                Guid oldId = stored.Id;
                if (logic == RulePasteLogic.Overwrite)
                    LocatorsCollection.ReplaceItemGlobal(stored);
                else
                    LocatorsCollection.AddItemGlobal(stored, logic == RulePasteLogic.Duplicate);
                ReplaceLocatorId(oldId, stored.Id);
                stored.UpdateFromStored(logic);
            }
        }

        public override bool HasLocatorId(Guid id)
        {
            return ComboItems.Any(p => p.LocatorId.Equals(id));
        }

        public override void ReplaceLocatorId(Guid oldId, Guid newId)
        {
            ComboItems.Where(p => p.LocatorId.Equals(oldId)).ToList().ForEach(p => p.LocatorId = newId);
        }
    }
}
