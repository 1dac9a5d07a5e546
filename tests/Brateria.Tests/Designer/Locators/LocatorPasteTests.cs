/*
 * Tests that pasting a copied combo locator gives its copy a new id. With Duplicate, the inner
 * locator is copied under a new id as well, and with Keep the paste still refers to the original.
 * CopyAndPaste walks through the designer's sequence of store, clone, remap ids, unstore and
 * register.
 */
using CECommon;
using CEImport.Settings;
using VeltaRio;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using Xunit;

namespace Brateria.Tests.Designer.Locators
{
    // LocatorsCollection is shared by the tests that register locators.
    [Collection("Projects")]
    public class LocatorPasteTests
    {
        /// <summary>
        /// Copies the combo locator as the designer does (its locators stored with it, through the
        /// clipboard's serialisation) and pastes it under a new id with the logic.
        /// </summary>
        private static ComboLocator CopyAndPaste(ComboLocator combo, RulePasteLogic logic)
        {
            // StoreItems has to run before the clone so the copy carries its locators with it.
            // UnStoreItems then returns the source combo to its normal state.
            combo.StoreItems();
            ComboLocator pasted = ObjectCopier.Clone(combo);
            combo.UnStoreItems();
            // The paste gets a new id so it does not collide with the source combo in
            // LocatorsCollection.
            pasted.Id = Guid.NewGuid();
            // A fresh old-to-new id map is set for each paste and read by UpdateFromStored and
            // UpdateAllIds. It is reset to null once the paste is done.
            Global.UpdatedStoredIds = new Dictionary<Guid, Guid>();
            pasted.UpdateFromStored(logic);
            pasted.UnStoreItems();
            LocatorsCollection.AddItemGlobal(pasted, false);
            CEBaseSettings.UpdateAllIds(logic);
            Global.UpdatedStoredIds = null;
            return pasted;
        }

        [Fact]
        public void PastedLocatorsKeepTheirIdsUnique()
        {
            FormatLocator part = new FormatLocator { Name = "part", Patterns = { new Pattern(true) { SearchPattern = "x" } } };
            LocatorsCollection.AddItemGlobal(part, false);
            ComboLocator combo = new ComboLocator { Name = "combo", ComboItems = { new LocatorComboItem(part, null) } };
            LocatorsCollection.AddItemGlobal(combo, false);

            // Pasting twice adds two combos, and Duplicate also adds a copied part.
            ComboLocator duplicate = CopyAndPaste(combo, RulePasteLogic.Duplicate);
            ComboLocator kept = CopyAndPaste(combo, RulePasteLogic.Keep);

            List<Guid> ids = LocatorsCollection.AllItems.Select(p => p.Id).ToList();
            // Every id in the collection must be distinct after both pastes.
            Assert.Equal(ids.Count, ids.Distinct().Count());
            Guid copiedPart = duplicate.ComboItems[0].LocatorId;
            Assert.NotEqual(part.Id, copiedPart);
            Assert.Equal("part", LocatorsCollection.GetItem(copiedPart).Name);
            // The source combo still points to the original part after both pastes.
            Assert.Equal(part.Id, combo.ComboItems[0].LocatorId);
            Assert.Equal(part.Id, kept.ComboItems[0].LocatorId);
        }
    }
}
