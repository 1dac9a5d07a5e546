/*
 * Presents one group of locators as a tree node: the group fixed at construction decides the
 * node's caption and icon, which global locator list fills its child items, and which locator type
 * the add and paste commands create. Each read of Items rebuilds the children from the settings,
 * and each child carries a text naming every rule pattern, separation, extraction, classification
 * and removal profile and every other locator that refers to it. Adds and removals go through the
 * observable collection, whose change handler writes them back into the group's backing list, so
 * the settings follow what the view shows. Context menu entries are routed through RunContext to
 * add, edit, remove, copy, paste, or move references from the selected locator to a sibling.
 */
using CEImport.Settings;
using CECommonUI;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace SolveRia
{
    /// <summary>
    /// Tree header node for a single locator group; it overrides the base node's Name, Icon,
    /// ComposeContextMenu and RunContext, so all four answer according to the fixed group rather
    /// than to values stored in the base.
    /// </summary>
    public class LocatorsViewModel : TreeViewHeaderViewModel
    {
        #region Enumerations
        /// <summary>
        /// One member per locator list in the settings; every switch in this class covers each
        /// member and throws NotImplementedException in its default branch, so a new member needs a
        /// case in Name, Icon, RefreshCollection, AddItem and both switches of PasteItem.
        /// </summary>
        public enum LocatorGroups
        {
            /// <summary>
            /// Barcode is 0 and the following members count up by one through MailHeader at 13.
            /// </summary>
            Barcode,
            Format,
            Table,
            Zone,
            Database,
            Script,
            Combo,
            Trainable,
            Invoice,
            FunctionFile,
            Classifier,
            Nlp,
            Person,
            MailHeader,
            /// <summary>
            /// Signature is set to 15, so SelectionList, SelectionListModel and OnnxClassifier
            /// follow as 16, 17 and 18 and no member takes 14; the group name, not the number, is
            /// what goes into the clipboard key.
            /// </summary>
            Signature = 15,
            SelectionList,
            SelectionListModel,
            OnnxClassifier,
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// The child the user has selected; every command that acts on a single locator reads it,
        /// and nothing in this class clears it when the children are rebuilt.
        /// </summary>
        private LocatorViewModel selectedItem;
        /// <summary>
        /// Fixed by the constructor and never reassigned, since ProfileGroup has no setter.
        /// </summary>
        private LocatorGroups locatorGroup;
        /// <summary>
        /// Created on the first read of Items, which also attaches the change handler; until then
        /// it is null and RefreshCollection does nothing.
        /// </summary>
        private Telerik.Windows.Data.RadObservableCollection<LocatorViewModel> items;
        private CEBaseSettings settings;
        #endregion

        #region Constructors
        /// <summary>
        /// Stores the settings and the group; the child list is not built here but on the first
        /// read of Items.
        /// </summary>
        public LocatorsViewModel(CEBaseSettings settings, LocatorGroups locatorGroup)
            : base(true, "", null)
        {
            this.settings = settings;
            this.locatorGroup = locatorGroup;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Mirrors view changes into the settings: each LocatorViewModel knows its locator and the
        /// list it belongs to, and this handler keeps that list in step. Only the first new or old
        /// item is read, so multi-item adds or removals would write back one element.
        /// </summary>
        private void locators_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                // An added child has its locator put at the same index in the backing list as the
                // view model has in items. Example: a group with three children gets a fourth
                // appended at index 3; Remove finds nothing and Insert(3) appends the locator
                // after the three existing ones.
                case NotifyCollectionChangedAction.Add:
                    var locList = ((LocatorViewModel)e.NewItems[0]).Locators;
                    int pos = items.IndexOf((LocatorViewModel)e.NewItems[0]);
                    // Removing first means a locator already in the list is moved to the new
                    // position instead of appearing twice.
                    locList.Remove(((LocatorViewModel)e.NewItems[0]).Locator);
                    locList.Insert(pos, ((LocatorViewModel)e.NewItems[0]).Locator);
                    break;
                // Takes the locator out of its backing list, which is what actually deletes it
                // from the settings when RemoveItem removes a child.
                case NotifyCollectionChangedAction.Remove:
                    var locList2 = ((LocatorViewModel)e.OldItems[0]).Locators;
                    var loc = ((LocatorViewModel)e.OldItems[0]).Locator;
                    locList2.Remove(loc);
                    // Script locators also own a scripting document registered under the locator's
                    // name, so that document is dropped as well.
                    if (loc is CECommon.Interfaces.IScriptObject)
                        CEScripting.Scripting.DocumentRemove(loc.Name);
                    break;
                // Replace and Reset change nothing in the settings; a Clear followed by AddRange
                // during RefreshCollection must not empty or refill the backing lists.
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Reset:
                    break;
                // Any other action, such as Move, is refused with an exception rather than left
                // out of sync.
                default:
                    throw new Exception("Unhandled locators observablecollection action: " + e.Action.ToString());
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Builds one child view model per locator, sorted by name, each given the display type
        /// text, a usage summary and the backing list so later adds and removals can edit that
        /// list. The summary is found by scanning every profile collection and every locator for
        /// the locator's id, so the cost grows with the number of locators times all profiles and
        /// locators.
        /// </summary>
        protected virtual List<LocatorViewModel> GenerateProfilesList(List<VeltaRio.Settings.ExtractionTypes.BaseLocator> locators, string typeDesc)
        {
            List<LocatorViewModel> profileList = new List<LocatorViewModel>();
            string usedBy = "";
            // Sorting affects only the view order; the backing list keeps its own order.
            foreach (var loc in locators.OrderBy(p=>p.Name))
            {
                // Reset for every locator so one locator's references never carry into the next.
                usedBy = "";
                // Rule profiles are checked through their Pattern after a cast to RuleSettings,
                // while the other profile kinds are asked directly.
                foreach (var prf in ProfilesCollection.RuleProfiles.Where(x => (x as RuleSettings).Pattern.HasLocatorId(loc.Id)))
                {
                    // Entries are joined with " ; " and no leading separator; a locator used by
                    // rule "A" and extraction profile "B" gets "RulePattern[A] ; Extraction[B]",
                    // and an unused locator keeps an empty text.
                    usedBy += (usedBy.Equals("") ? "" : " ; ") + "RulePattern[" + prf.Name + "]";
                }
                foreach (var prf in ProfilesCollection.SeparationSettingsProfiles.Where(x => x.HasLocatorId(loc.Id)))
                {
                    usedBy += (usedBy.Equals("") ? "" : " ; ") + "Separation[" + prf.Name + "]";
                }
                foreach (var prf in ProfilesCollection.ExtractionSettingsProfiles.Where(x => x.HasLocatorId(loc.Id)))
                {
                    usedBy += (usedBy.Equals("") ? "" : " ; ") + "Extraction[" + prf.Name + "]";
                }
                foreach (var prf in ProfilesCollection.ClassificationSettingsProfiles.Where(x => x.HasLocatorId(loc.Id)))
                {
                    usedBy += (usedBy.Equals("") ? "" : " ; ") + "Classification[" + prf.Name + "]";
                }
                foreach (var prf in ProfilesCollection.RemovalSettingsProfiles.Where(x => x.HasLocatorId(loc.Id)))
                {
                    usedBy += (usedBy.Equals("") ? "" : " ; ") + "Removal[" + prf.Name + "]";
                }
                // Locators can reference other locators; these entries are labelled with the
                // referring locator's type rather than a fixed word.
                foreach (var loc2 in VeltaRio.Settings.LocatorsCollection.AllItems.Where(x => x.HasLocatorId(loc.Id)))
                {
                    usedBy += (usedBy.Equals("") ? "" : " ; ") + loc2.LocatorType + "[" + loc2.Name + "]";
                }
                // The group's whole list is handed to every child, which is where the child later
                // finds siblings for the replace menu and the list to edit on add or remove.
                profileList.Add(new LocatorViewModel(this, loc, typeDesc, usedBy, locators));
            }

            return profileList;
        }

        /// <summary>
        /// Moves every reference from the selected locator to the one with newId across all rule
        /// patterns, the other four profile kinds and all locators, then rebuilds the children so
        /// their usage texts show the change. SelectedItem must be set; the menu only offers
        /// replace entries when it is.
        /// </summary>
        protected virtual void ReplaceItem(Guid newId)
        {
            Guid oldId = this.SelectedItem.Id;
            // The id is read before any replacement runs so every collection receives the same old
            // id.
            ProfilesCollection.RuleProfiles.ForEach(p => (p as RuleSettings).Pattern.ReplaceLocatorId(oldId, newId));
            ProfilesCollection.SeparationSettingsProfiles.ForEach(p => p.ReplaceLocatorId(oldId, newId));
            ProfilesCollection.ExtractionSettingsProfiles.ForEach(p => p.ReplaceLocatorId(oldId, newId));
            ProfilesCollection.ClassificationSettingsProfiles.ForEach(p => p.ReplaceLocatorId(oldId, newId));
            ProfilesCollection.RemovalSettingsProfiles.ForEach(p => p.ReplaceLocatorId(oldId, newId));
            VeltaRio.Settings.LocatorsCollection.AllItems.ForEach(p => p.ReplaceLocatorId(oldId, newId));
            // Without this rebuild the old locator would still be shown as in use and its Remove
            // entry would stay disabled.
            RefreshCollection();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Settings passed to the constructor; setting it raises PropertyChanged so bindings pick
        /// up the new value.
        /// </summary>
        public CEBaseSettings BaseSettings
        {
            get { return settings; }
            set
            {
                settings = value;
                OnPropertyChanged("BaseSettings");
            }
        }
        /// <summary>
        /// Plain backing for the selection with a change notice; it does not rebuild the context
        /// menu itself.
        /// </summary>
        public LocatorViewModel SelectedItem 
        { 
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                OnPropertyChanged("SelectedItem");
            }
        }
        /// <summary>
        /// Name of the selected child for binding, or an empty string when nothing is selected.
        /// </summary>
        public string SelectedItemValue
        {
            get 
            {
                if (selectedItem != null)
                {
                    return selectedItem.Name;
                }
                else
                    return "";
            }
            // Writes only when a child is selected and the name differs, so equal values raise no
            // notices; both this property and SelectedItem are announced because the child itself
            // changed.
            set
            {
                if (selectedItem != null && !selectedItem.Name.Equals(value))
                {
                    selectedItem.Name = value;
                    OnPropertyChanged("SelectedItemValue");
                    OnPropertyChanged("SelectedItem");
                }
            }
        }
        /// <summary>
        /// Read only, which keeps the group constant for the node's lifetime.
        /// </summary>
        public LocatorGroups ProfileGroup
        {
            get { return locatorGroup; }
        }
        /// <summary>
        /// Caption comes from the group: most from localised resources, the rest from fixed English
        /// text; Invoice shows the Amount resource.
        /// </summary>
        public override string Name 
        {
            get
            {
                switch (ProfileGroup)
                {
                    case LocatorGroups.Barcode:
                        return Properties.Resources.LocatorGroups_Barcode;
                    case LocatorGroups.Format:
                        return Properties.Resources.LocatorGroups_Format;
                    case LocatorGroups.Table:
                        return Properties.Resources.LocatorGroups_Table;
                    case LocatorGroups.MailHeader:
                        return "Mailheader";
                    case LocatorGroups.Database:
                        return Properties.Resources.LocatorGroups_Database;
                    case LocatorGroups.Combo:
                        return Properties.Resources.LocatorGroups_Combo;
                    case LocatorGroups.Script:
                        return Properties.Resources.LocatorGroups_Script;
                    case LocatorGroups.Zone:
                        return Properties.Resources.LocatorGroups_Zone;
                    case LocatorGroups.Trainable:
                        return Properties.Resources.LocatorGroups_Trainable;
                    case LocatorGroups.Invoice:
                        return Properties.Resources.LocatorGroups_Amount;
                    case LocatorGroups.FunctionFile:
                        return Properties.Resources.LocatorGroups_FunctionFile;
                    case LocatorGroups.Classifier:
                        return "Classification";
                    case LocatorGroups.Nlp:
                        return "Natural Language Processing";
                    case LocatorGroups.Person:
                        return "Person";
                    case LocatorGroups.Signature:
                        return "Signature";
                    case LocatorGroups.SelectionListModel:
                        return "Selection List Model";
                    case LocatorGroups.OnnxClassifier:
                        return "ONNX Classifier";
                    case LocatorGroups.SelectionList:
                        return "Selection List";
                    default:
                        // Reached only by a group value outside the listed members.
                        throw new NotImplementedException("Locator group '" + locatorGroup.ToString() + "' not handled");
                }
            }
            // The value is stored in the base, but the getter above ignores it and keeps returning
            // the group caption.
            set
            {
                base.Name = value;
            }
        }
        /// <summary>
        /// Pack URI of the node image inside the SolveRia assembly; MailHeader shares the table
        /// image, and FunctionFile, Classifier and all groups after it share the pattern match
        /// image.
        /// </summary>
        public override string Icon
        {
            get
            {
                switch (ProfileGroup)
                {
                    case LocatorGroups.Barcode:
                        return "/SolveRia;component/Images/a.barcode.png";
                    case LocatorGroups.Format:
                        return "/SolveRia;component/Images/a.locatorformat.png";
                    case LocatorGroups.Table:
                        return "/SolveRia;component/Images/a.locatortable.png";
                    case LocatorGroups.MailHeader:
                        return "/SolveRia;component/Images/a.locatortable.png";
                    case LocatorGroups.Database:
                        return "/SolveRia;component/Images/a.database.png";
                    case LocatorGroups.Zone:
                        return "/SolveRia;component/Images/a.extraction.png";
                    case LocatorGroups.Script:
                        return "/SolveRia;component/Images/a.script.png";
                    case LocatorGroups.Combo:
                        return "/SolveRia;component/Images/a.combo.png";
                    case LocatorGroups.Trainable:
                        return "/SolveRia;component/Images/a.tableselect.png";
                    case LocatorGroups.Invoice:
                        return "/SolveRia;component/Images/a.currency.png";
                    case LocatorGroups.FunctionFile:
                        return "/SolveRia;component/Images/a.patternmatch.png";
                    case LocatorGroups.Classifier:
                        return "/SolveRia;component/Images/a.patternmatch.png";
                    case LocatorGroups.Nlp:
                        return "/SolveRia;component/Images/a.patternmatch.png";
                    case LocatorGroups.Person:
                        return "/SolveRia;component/Images/a.patternmatch.png";
                    case LocatorGroups.Signature:
                        return "/SolveRia;component/Images/a.patternmatch.png";
                    // Three groups stack on one return and share the same image.
                    case LocatorGroups.SelectionList:
                    case LocatorGroups.SelectionListModel:
                    case LocatorGroups.OnnxClassifier:
                        return "/SolveRia;component/Images/a.patternmatch.png";
                    default:
                        throw new NotImplementedException("Locator group '" + locatorGroup.ToString() + "' not handled");
                }
            }
            // As with Name, the stored value is not what the getter returns.
            set
            {
                base.Icon = value;
            }
        }
        /// <summary>
        /// Every read rebuilds the children from the settings, so callers get fresh view models and
        /// usage texts but also pay the full scan in GenerateProfilesList each time; loops that
        /// read Items repeatedly rebuild on each pass.
        /// </summary>
        public virtual Telerik.Windows.Data.RadObservableCollection<LocatorViewModel> Items
        {
            get
            {
                // The handler is attached only at creation, so it is added exactly once however
                // often Items is read.
                if (items == null)
                {
                    items = new Telerik.Windows.Data.RadObservableCollection<LocatorViewModel>();
                    items.CollectionChanged += locators_CollectionChanged;
                }
                // AddItem and PasteItem rely on this: their Items.Add first rebuilds the list, so
                // the new child lands after the current children and its index is the count of
                // existing ones.
                this.RefreshCollection();
                return items;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Replaces all children with view models for the group's locators; callable at any time,
        /// but a no-op until Items has been read once.
        /// </summary>
        public void RefreshCollection()
        {
            if (items != null)
            {
                // Notifications are held back while the list is cleared and refilled, so bound
                // views see one update and the change handler sees no Add per rebuilt child.
                items.SuspendNotifications();
                // Clearing and refilling leaves the settings untouched because Reset is ignored by
                // the change handler.
                items.Clear();
                switch (ProfileGroup)
                {
                    case LocatorGroups.Barcode:
                        items.AddRange(GenerateProfilesList(VeltaRio.Settings.LocatorsCollection.BarcodeLocators, "Barcode Locators"));
                        break;
                    case LocatorGroups.Format:
                        items.AddRange(GenerateProfilesList(VeltaRio.Settings.LocatorsCollection.FormatLocators, "Text Locators"));
                        break;
                    case LocatorGroups.Table:
                        items.AddRange(GenerateProfilesList(VeltaRio.Settings.LocatorsCollection.TableLocators, "Table Locators"));
                        break;
                    case LocatorGroups.MailHeader:
                        items.AddRange(GenerateProfilesList(VeltaRio.Settings.LocatorsCollection.MailHeaderLocators, "Mailheader Locators"));
                        break;
                    case LocatorGroups.Database:
                        items.AddRange(GenerateProfilesList(VeltaRio.Settings.LocatorsCollection.DatabaseLocators, "Database Locators"));
                        break;
                    case LocatorGroups.Zone:
                        items.AddRange(GenerateProfilesList(VeltaRio.Settings.LocatorsCollection.ZoneLocators, "Zone Locators"));
                        break;
                    case LocatorGroups.Script:
                        items.AddRange(GenerateProfilesList(VeltaRio.Settings.LocatorsCollection.ScriptLocators, "Script Locators"));
                        break;
                    case LocatorGroups.Combo:
                        items.AddRange(GenerateProfilesList(VeltaRio.Settings.LocatorsCollection.ComboLocators, "Combo Locators"));
                        break;
                    case LocatorGroups.Trainable:
                        items.AddRange(GenerateProfilesList(VeltaRio.Settings.LocatorsCollection.TrainableLocators, "Trainable Locators"));
                        break;
                    case LocatorGroups.Invoice:
                        items.AddRange(GenerateProfilesList(VeltaRio.Settings.LocatorsCollection.InvoiceLocators, "Invoice Locators"));
                        break;
                    case LocatorGroups.FunctionFile:
                        items.AddRange(GenerateProfilesList(VeltaRio.Settings.LocatorsCollection.FunctionFileLocators, "Functionfile Locators"));
                        break;
                    // Classifier, NLP and Person groups are filled only in Desktop execution mode;
                    // elsewhere they stay empty, and a child added to the empty list gets index 0,
                    // so its locator is inserted at the front of the backing list.
                    case LocatorGroups.Classifier:
                        if (CECommon.Global.ExecutionMode == CECommon.ExecutionModes.Desktop)
                            items.AddRange(GenerateProfilesList(VeltaRio.Settings.LocatorsCollection.ClassLocators, "Classification Locators"));
                        break;
                    case LocatorGroups.Nlp:
                        if (CECommon.Global.ExecutionMode == CECommon.ExecutionModes.Desktop)
                            items.AddRange(GenerateProfilesList(VeltaRio.Settings.LocatorsCollection.NlpLocators, "Natural Language Processing Locators"));
                        break;
                    case LocatorGroups.Person:
                        if (CECommon.Global.ExecutionMode == CECommon.ExecutionModes.Desktop)
                            items.AddRange(GenerateProfilesList(VeltaRio.Settings.LocatorsCollection.PersonLocators, "Person Locators"));
                        break;
                    case LocatorGroups.Signature:
                        items.AddRange(GenerateProfilesList(VeltaRio.Settings.LocatorsCollection.SignatureLocators, "Signature Locators"));
                        break;
                    case LocatorGroups.SelectionList: 
                        items.AddRange(GenerateProfilesList(VeltaRio.Settings.LocatorsCollection.SelectionListLocators, "Selection List Locators"));
                        break;
                    case LocatorGroups.SelectionListModel:
                        items.AddRange(GenerateProfilesList(VeltaRio.Settings.LocatorsCollection.SelectionListModelLocators, "Selection List Model Locators"));
                        break;
                    case LocatorGroups.OnnxClassifier:
                        items.AddRange(GenerateProfilesList(VeltaRio.Settings.LocatorsCollection.OnnxClassifierLocators, "ONNX Classifier Locators"));
                        break;
                    // If this throws, ResumeNotifications below is not reached and the collection
                    // stays suspended.
                    default:
                        throw new NotImplementedException("Locator group '" + locatorGroup.ToString() + "' not handled");
                }
                // Resuming lets the collection announce the rebuilt contents to the view.
                items.ResumeNotifications();
            }
        }
        #endregion

        #region Context menu commands
        /// <summary>
        /// Creates a locator of the group's type under a name no locator in any group uses, and
        /// adds it through Items so the change handler puts it into the settings list; nothing else
        /// stores the new locator.
        /// </summary>
        private void AddItem()
        {
            VeltaRio.Settings.ExtractionTypes.BaseLocator newItem = null;
            // Replaced in every branch by the group's current count plus one.
            int cnt = 1;

            switch (locatorGroup)
            {
                case LocatorGroups.Barcode:
                    newItem = new VeltaRio.Settings.ExtractionTypes.BarcodeLocator();
                    // Counting starts after the group's own size, but the uniqueness check below
                    // spans all groups. Example: with two barcode locators the first candidate is
                    // "<LocBarcode 3>"; if some locator already has that name, case ignored, the
                    // postfix increment makes the loop try 3 once more and then 4, 5 and so on
                    // until a name is free.
                    cnt = VeltaRio.Settings.LocatorsCollection.BarcodeLocators.Count + 1;
                    newItem.Name = "<LocBarcode " + cnt.ToString() + ">";
                    while (VeltaRio.Settings.LocatorsCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
                        newItem.Name = "<LocBarcode " + cnt++.ToString() + ">";
                    // The empty usage text fits a locator nobody references yet; the backing list
                    // passed here is the one the change handler inserts into.
                    this.Items.Add(new LocatorViewModel(this, newItem, "Barcode Locators", "", VeltaRio.Settings.LocatorsCollection.BarcodeLocators));
                    break;
                case LocatorGroups.Format:
                    newItem = new VeltaRio.Settings.ExtractionTypes.FormatLocator();
                    cnt = VeltaRio.Settings.LocatorsCollection.FormatLocators.Count + 1;
                    newItem.Name = "<LocFmt " + cnt.ToString() + ">";
                    while (VeltaRio.Settings.LocatorsCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
                        newItem.Name = "<LocFmt " + cnt++.ToString() + ">";
                    this.Items.Add(new LocatorViewModel(this, newItem, "Text Locators", "", VeltaRio.Settings.LocatorsCollection.FormatLocators));
                    break;
                case LocatorGroups.Combo:
                    newItem = new VeltaRio.Settings.ExtractionTypes.ComboLocator();
                    cnt = VeltaRio.Settings.LocatorsCollection.ComboLocators.Count + 1;
                    newItem.Name = "<LocCombo " + cnt.ToString() + ">";
                    while (VeltaRio.Settings.LocatorsCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
                        newItem.Name = "<LocCombo " + cnt++.ToString() + ">";
                    this.Items.Add(new LocatorViewModel(this, newItem, "Combo Locators", "", VeltaRio.Settings.LocatorsCollection.ComboLocators));
                    break;
                // Script locators get a plain name without angle brackets, and the name must also
                // not clash with a class name already known to the scripting engine, on top of the
                // usual check against all locator names.
                case LocatorGroups.Script:
                    newItem = new VeltaRio.Settings.ExtractionTypes.ScriptLocator();
                    cnt = VeltaRio.Settings.LocatorsCollection.ScriptLocators.Count + 1;
                    var newName = "ScriptLocator" + cnt.ToString();
                    while (VeltaRio.Settings.LocatorsCollection.AllItems.Any(p => p.Name.Equals(newName, StringComparison.InvariantCultureIgnoreCase)) || CEScripting.Scripting.ClassNameExists(newName))
                        newName = "ScriptLocator" + cnt++.ToString();
                    // The name is settled in a local and assigned once, unlike the other branches
                    // which rewrite newItem.Name inside the loop.
                    newItem.Name = newName;
                    this.Items.Add(new LocatorViewModel(this, newItem, "Script Locators", "", VeltaRio.Settings.LocatorsCollection.ScriptLocators));
                    break;
                case LocatorGroups.Table:
                    newItem = new VeltaRio.Settings.ExtractionTypes.TableLocator();
                    cnt = VeltaRio.Settings.LocatorsCollection.TableLocators.Count + 1;
                    newItem.Name = "<LocTable " + cnt.ToString() + ">";
                    while (VeltaRio.Settings.LocatorsCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
                        newItem.Name = "<LocTable " + cnt++.ToString() + ">";
                    this.Items.Add(new LocatorViewModel(this, newItem, "Table Locators", "", VeltaRio.Settings.LocatorsCollection.TableLocators));
                    break;
                case LocatorGroups.MailHeader:
                    newItem = new VeltaRio.Settings.ExtractionTypes.MailHeaderLocator();
                    cnt = VeltaRio.Settings.LocatorsCollection.MailHeaderLocators.Count + 1;
                    newItem.Name = "<LocMailHeader " + cnt.ToString() + ">";
                    while (VeltaRio.Settings.LocatorsCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
                        newItem.Name = "<LocMailHeader " + cnt++.ToString() + ">";
                    this.Items.Add(new LocatorViewModel(this, newItem, "MailHeader Locators", "", VeltaRio.Settings.LocatorsCollection.MailHeaderLocators));
                    break;
                case LocatorGroups.Database:
                    newItem = new VeltaRio.Settings.ExtractionTypes.DatabaseLocator();
                    cnt = VeltaRio.Settings.LocatorsCollection.DatabaseLocators.Count + 1;
                    newItem.Name = "<LocDB " + cnt.ToString() + ">";
                    while (VeltaRio.Settings.LocatorsCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
                        newItem.Name = "<LocDB " + cnt++.ToString() + ">";
                    this.Items.Add(new LocatorViewModel(this, newItem, "Database Locators", "", VeltaRio.Settings.LocatorsCollection.DatabaseLocators));
                    break;
                case LocatorGroups.Zone:
                    newItem = new VeltaRio.Settings.ExtractionTypes.ZoneLocator();
                    cnt = VeltaRio.Settings.LocatorsCollection.ZoneLocators.Count + 1;
                    newItem.Name = "<LocZone " + cnt.ToString() + ">";
                    while (VeltaRio.Settings.LocatorsCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
                        newItem.Name = "<LocZone " + cnt++.ToString() + ">";
                    this.Items.Add(new LocatorViewModel(this, newItem, "Zone Locators", "", VeltaRio.Settings.LocatorsCollection.ZoneLocators));
                    break;
                case LocatorGroups.Trainable:
                    newItem = new VeltaRio.Settings.ExtractionTypes.TrainableLocator();
                    cnt = VeltaRio.Settings.LocatorsCollection.TrainableLocators.Count + 1;
                    newItem.Name = "<LocTrainable " + cnt.ToString() + ">";
                    while (VeltaRio.Settings.LocatorsCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
                        newItem.Name = "<LocTrainable " + cnt++.ToString() + ">";
                    this.Items.Add(new LocatorViewModel(this, newItem, "Trainable Locators", "", VeltaRio.Settings.LocatorsCollection.TrainableLocators));
                    break;
                // The invoice locator is built through its constructor that takes a bool, and true
                // is passed here.
                case LocatorGroups.Invoice:
                    newItem = new VeltaRio.Settings.ExtractionTypes.InvoiceLocator(true);
                    cnt = VeltaRio.Settings.LocatorsCollection.InvoiceLocators.Count + 1;
                    newItem.Name = "<LocInvoice " + cnt.ToString() + ">";
                    while (VeltaRio.Settings.LocatorsCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
                        newItem.Name = "<LocInvoice " + cnt++.ToString() + ">";
                    this.Items.Add(new LocatorViewModel(this, newItem, "Invoice Locators", "", VeltaRio.Settings.LocatorsCollection.InvoiceLocators));
                    break;
                case LocatorGroups.FunctionFile:
                    newItem = new VeltaRio.Settings.ExtractionTypes.FunctionFileLocator();
                    cnt = VeltaRio.Settings.LocatorsCollection.FunctionFileLocators.Count + 1;
                    newItem.Name = "<LocFuncfile " + cnt.ToString() + ">";
                    while (VeltaRio.Settings.LocatorsCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
                        newItem.Name = "<LocFuncfile " + cnt++.ToString() + ">";
                    this.Items.Add(new LocatorViewModel(this, newItem, "Functionfile Locators", "", VeltaRio.Settings.LocatorsCollection.FunctionFileLocators));
                    break;
                case LocatorGroups.Classifier:
                    newItem = new VeltaRio.Settings.ExtractionTypes.ClassLocator();
                    cnt = VeltaRio.Settings.LocatorsCollection.ClassLocators.Count + 1;
                    newItem.Name = "<LocClass " + cnt.ToString() + ">";
                    while (VeltaRio.Settings.LocatorsCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
                        newItem.Name = "<LocClass " + cnt++.ToString() + ">";
                    this.Items.Add(new LocatorViewModel(this, newItem, "Classification Locators", "", VeltaRio.Settings.LocatorsCollection.ClassLocators));
                    break;
                case LocatorGroups.Nlp:
                    newItem = new VeltaRio.Settings.ExtractionTypes.NlpLocator();
                    cnt = VeltaRio.Settings.LocatorsCollection.NlpLocators.Count + 1;
                    newItem.Name = "<LocNlp " + cnt.ToString() + ">";
                    while (VeltaRio.Settings.LocatorsCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
                        newItem.Name = "<LocNlp " + cnt++.ToString() + ">";
                    this.Items.Add(new LocatorViewModel(this, newItem, "Natural Language Processing Locators", "", VeltaRio.Settings.LocatorsCollection.NlpLocators));
                    break;
                case LocatorGroups.Person:
                    newItem = new VeltaRio.Settings.ExtractionTypes.PersonLocator();
                    cnt = VeltaRio.Settings.LocatorsCollection.PersonLocators.Count + 1;
                    newItem.Name = "<LocPerson " + cnt.ToString() + ">";
                    while (VeltaRio.Settings.LocatorsCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
                        newItem.Name = "<LocPerson " + cnt++.ToString() + ">";
                    this.Items.Add(new LocatorViewModel(this, newItem, "Person Locators", "", VeltaRio.Settings.LocatorsCollection.PersonLocators));
                    break;
                case LocatorGroups.Signature:
                    newItem = new VeltaRio.Settings.Locators.SignatureLocator();
                    cnt = VeltaRio.Settings.LocatorsCollection.SignatureLocators.Count + 1;
                    newItem.Name = "<LocSignature " + cnt.ToString() + ">";
                    while (VeltaRio.Settings.LocatorsCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
                        newItem.Name = "<LocSignature " + cnt++.ToString() + ">";
                    this.Items.Add(new LocatorViewModel(this, newItem, "Signature Locators", "", VeltaRio.Settings.LocatorsCollection.SignatureLocators));
                    break;
                case LocatorGroups.SelectionList:
                    newItem = new VeltaRio.Settings.ExtractionTypes.SelectionListLocator();
                    cnt = VeltaRio.Settings.LocatorsCollection.SelectionListLocators.Count + 1;
                    newItem.Name = "<LocSelectionList " + cnt.ToString() + ">";
                    while (VeltaRio.Settings.LocatorsCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
                        newItem.Name = "<LocSelectionList " + cnt++.ToString() + ">";
                    this.Items.Add(new LocatorViewModel(this, newItem, "Selection List Locators", "", VeltaRio.Settings.LocatorsCollection.SelectionListLocators));
                    break;
                case LocatorGroups.SelectionListModel:
                    newItem = new VeltaRio.Settings.ExtractionTypes.SelectionListModelLocator();
                    cnt = VeltaRio.Settings.LocatorsCollection.SelectionListModelLocators.Count + 1;
                    newItem.Name = "<LocSelectionListModel " + cnt.ToString() + ">";
                    while (VeltaRio.Settings.LocatorsCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
                        newItem.Name = "<LocSelectionListModel " + cnt++.ToString() + ">";
                    this.Items.Add(new LocatorViewModel(this, newItem, "Selection List Model Locators", "", VeltaRio.Settings.LocatorsCollection.SelectionListModelLocators));
                    break;
                case LocatorGroups.OnnxClassifier:
                    newItem = new VeltaRio.Settings.ExtractionTypes.OnnxClassifierLocator();
                    cnt = VeltaRio.Settings.LocatorsCollection.OnnxClassifierLocators.Count + 1;
                    newItem.Name = "<LocOnnxClassifier " + cnt.ToString() + ">";
                    while (VeltaRio.Settings.LocatorsCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
                        newItem.Name = "<LocOnnxClassifier " + cnt++.ToString() + ">";
                    this.Items.Add(new LocatorViewModel(this, newItem, "ONNX Classifier Locators", "", VeltaRio.Settings.LocatorsCollection.OnnxClassifierLocators));
                    break;
                // Every member has a case, so this is reached only by a group value outside the
                // enumeration, which also keeps newItem non-null for the message below.
                default:
                    throw new NotImplementedException("Locator group '" + locatorGroup.ToString() + "' not handled");
            }
            // Reports the final name, after any renaming done by the uniqueness loop.
            MessageHandler.SendMessage("New locator added: " + newItem.Name);
        }

        /// <summary>
        /// Puts the selected locator on the designer clipboard under a key made of the group name
        /// and the running assembly version, so only a node of the same group in the same build can
        /// paste it. Does nothing without a selection; any failure is shown as a popup instead of
        /// propagating.
        /// </summary>
        private void CopyItem()
        {
            try
            {
                if (SelectedItem != null)
                {
                    var profile = SelectedItem.Locator;

                    // StoreItems is called before the clipboard write and UnStoreItems afterwards,
                    // so the clipboard receives the stored form and the live locator is returned
                    // to its normal form.
                    profile.StoreItems();
                    try
                    {
                        // If the version is null the key is just the group name; CanPasteItem and
                        // PasteItem build the key the same way, and the three must stay identical.
                        DesignerClipboard.SetData(locatorGroup.ToString() + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString(), profile);
                    }
                    finally
                    {
                        // Runs even when SetData throws, so a failed copy never leaves the live
                        // locator in its stored form.
                        profile.UnStoreItems();
                    }
                }
            }
            catch (Exception ex)
            {
                // The title is formatted with the selected locator's name, which is known to be
                // set when the failure came from the copy itself.
                MessageHandler.SendPopupError(string.Format(Properties.Resources.Message_Error_LocatorCopy_Title, SelectedItem.Name), ex.Message);
            }
        }

        /// <summary>
        /// True only when the clipboard holds data under this group's key for this build; it drives
        /// the enabled state of the Paste menu entry.
        /// </summary>
        private bool CanPasteItem
        {
            get
            {
                return DesignerClipboard.ContainsData(locatorGroup.ToString() + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString());
            }
        }

        /// <summary>
        /// Takes a locator from the clipboard, checks its type against the group, renames it if a
        /// child already has the name, gives it a new id, restores its stored parts according to
        /// the chosen paste logic, adds it through Items and then updates ids across the settings.
        /// Errors become a popup, and the global id map is cleared whatever happens.
        /// </summary>
        private void PasteItem(CECommon.RulePasteLogic logic)
        {
            // Empty until the clipboard locator's name is read, so an error before that point
            // shows a title with an empty name.
            string sourceName = "";
            try
            {
                if (CanPasteItem)
                {
                    // A key that exists but cannot be read as a BaseLocator is reported like a
                    // missing one.
                    if (!DesignerClipboard.TryGetData<VeltaRio.Settings.ExtractionTypes.BaseLocator>(locatorGroup.ToString() + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString(), out var loc))
                    {
                        throw new InvalidOperationException($"Clipboard data does not contain a valid '{locatorGroup}' locator");
                    }

                    VeltaRio.Settings.ExtractionTypes.BaseLocator profile = null;
                    // Each branch narrows with "as", so a clipboard locator of another type
                    // becomes null and is rejected below rather than pasted into the wrong list.
                    switch (locatorGroup)
                    {
                        case LocatorGroups.Barcode:
                            profile = loc as VeltaRio.Settings.ExtractionTypes.BarcodeLocator;
                            break;
                        case LocatorGroups.Format:
                            profile = loc as VeltaRio.Settings.ExtractionTypes.FormatLocator;
                            break;
                        case LocatorGroups.Script:
                            profile = loc as VeltaRio.Settings.ExtractionTypes.ScriptLocator;
                            break;
                        case LocatorGroups.Combo:
                            profile = loc as VeltaRio.Settings.ExtractionTypes.ComboLocator;
                            break;
                        case LocatorGroups.Table:
                            profile = loc as VeltaRio.Settings.ExtractionTypes.TableLocator;
                            break;
                        case LocatorGroups.MailHeader:
                            profile = loc as VeltaRio.Settings.ExtractionTypes.MailHeaderLocator;
                            break;
                        case LocatorGroups.Database:
                            profile = loc as VeltaRio.Settings.ExtractionTypes.DatabaseLocator;
                            break;
                        case LocatorGroups.Zone:
                            profile = loc as VeltaRio.Settings.ExtractionTypes.ZoneLocator;
                            break;
                        case LocatorGroups.Trainable:
                            profile = loc as VeltaRio.Settings.ExtractionTypes.TrainableLocator;
                            break;
                        case LocatorGroups.Invoice:
                            profile = loc as VeltaRio.Settings.ExtractionTypes.InvoiceLocator;
                            break;
                        case LocatorGroups.FunctionFile:
                            profile = loc as VeltaRio.Settings.ExtractionTypes.FunctionFileLocator;
                            break;
                        case LocatorGroups.Classifier:
                            profile = loc as VeltaRio.Settings.ExtractionTypes.ClassLocator;
                            break;
                        case LocatorGroups.Nlp:
                            profile = loc as VeltaRio.Settings.ExtractionTypes.NlpLocator;
                            break;
                        case LocatorGroups.Person:
                            profile = loc as VeltaRio.Settings.ExtractionTypes.PersonLocator;
                            break;
                        case LocatorGroups.Signature:
                            profile = loc as VeltaRio.Settings.Locators.SignatureLocator;
                            break;
                        case LocatorGroups.SelectionList:
                            profile = loc as VeltaRio.Settings.ExtractionTypes.SelectionListLocator;
                            break;
                        case LocatorGroups.SelectionListModel:
                            profile = loc as VeltaRio.Settings.ExtractionTypes.SelectionListModelLocator;
                            break;
                        case LocatorGroups.OnnxClassifier:
                            profile = loc as VeltaRio.Settings.ExtractionTypes.OnnxClassifierLocator;
                            break;
                        default:
                            throw new NotImplementedException("Locator group '" + locatorGroup.ToString() + "' not handled");
                    }

                    if (profile == null)
                    {
                        throw new InvalidOperationException($"Clipboard data does not contain a valid '{locatorGroup}' locator");
                    }

                    // Renaming here checks only this group's children, with ordinal
                    // case-insensitive comparison, and starts suffixes at 1. Example: pasting
                    // "Inv" where "Inv" and "Inv_1" exist tries "Inv_1", then settles on "Inv_2".
                    // Each check reads Items, so the children are rebuilt on every pass.
                    int cnt = 1;
                    sourceName = profile.Name;
                    var name = sourceName;
                    while (Items.Any(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
                        name = profile.Name + "_" + cnt++.ToString();
                    profile.Name = name;

                    // A fresh id keeps the pasted locator from sharing an id with its source, so
                    // id-based lookups such as the usage scan tell them apart.
                    profile.Id = Guid.NewGuid();

                    // The id map has to exist before UpdateFromStored, which fills it while
                    // restoring stored parts; the later id replacement reads it, and the finally
                    // block clears it afterwards.
                    CECommon.Global.UpdatedStoredIds = new Dictionary<Guid, Guid>(); // used when storing adds ids the the list. The replace logic uses that list
                    // The paste logic chosen in the menu is passed to the restore, and the same
                    // value goes to UpdateAllIds below.
                    profile.UpdateFromStored(logic);
                    // Returns the locator from its stored form after restoring, matching the
                    // StoreItems and UnStoreItems pairing used when copying.
                    profile.UnStoreItems();

                    // Adding through Items triggers the change handler, which inserts the pasted
                    // locator into the group's backing list at the position of the new child.
                    switch (locatorGroup)
                    {
                        case LocatorGroups.Barcode:
                            this.Items.Add(new LocatorViewModel(this, profile, "Barcode Locators", "", VeltaRio.Settings.LocatorsCollection.BarcodeLocators));
                            break;
                        case LocatorGroups.Format:
                            this.Items.Add(new LocatorViewModel(this, profile, "Text Locators", "", VeltaRio.Settings.LocatorsCollection.FormatLocators));
                            break;
                        case LocatorGroups.Table:
                            this.Items.Add(new LocatorViewModel(this, profile, "Table Locators", "", VeltaRio.Settings.LocatorsCollection.TableLocators));
                            break;
                        case LocatorGroups.MailHeader:
                            this.Items.Add(new LocatorViewModel(this, profile, "MailHeader Locators", "", VeltaRio.Settings.LocatorsCollection.MailHeaderLocators));
                            break;
                        case LocatorGroups.Database:
                            this.Items.Add(new LocatorViewModel(this, profile, "Database Locators", "", VeltaRio.Settings.LocatorsCollection.DatabaseLocators));
                            break;
                        case LocatorGroups.Zone:
                            this.Items.Add(new LocatorViewModel(this, profile, "Zone Locators", "", VeltaRio.Settings.LocatorsCollection.ZoneLocators));
                            break;
                        case LocatorGroups.Script:
                            this.Items.Add(new LocatorViewModel(this, profile, "Script Locators", "", VeltaRio.Settings.LocatorsCollection.ScriptLocators));
                            break;
                        case LocatorGroups.Combo:
                            this.Items.Add(new LocatorViewModel(this, profile, "Combo Locators", "", VeltaRio.Settings.LocatorsCollection.ComboLocators));
                            break;
                        case LocatorGroups.Trainable:
                            this.Items.Add(new LocatorViewModel(this, profile, "Trainable Locators", "", VeltaRio.Settings.LocatorsCollection.TrainableLocators));
                            break;
                        case LocatorGroups.Invoice:
                            this.Items.Add(new LocatorViewModel(this, profile, "Invoice Locators", "", VeltaRio.Settings.LocatorsCollection.InvoiceLocators));
                            break;
                        case LocatorGroups.FunctionFile:
                            this.Items.Add(new LocatorViewModel(this, profile, "Functionfile Locators", "", VeltaRio.Settings.LocatorsCollection.FunctionFileLocators));
                            break;
                        case LocatorGroups.Classifier:
                            // Classifier locators are added directly only when the cached license
                            // lists the Classification addon; a missing license or addon list
                            // counts as not licensed.
                            if (LicenseViewModel.LicenseCached?.Addons.Contains(CECommon.Addons.Classification) ?? false)
                            {
                                this.Items.Add(new LocatorViewModel(this, profile, "Classification Locators", "", VeltaRio.Settings.LocatorsCollection.ClassLocators));
                            }
                            else
                            {
                                // Without the addon the user is asked; if the user declines, no
                                // child is added and no locator reaches the backing list.
                                if (MessageHandler.SendConfirm("License required", "This locator requires a Classifier addon. Continue?"))
                                {
                                    this.Items.Add(new LocatorViewModel(this, profile, "Classification Locators", "", VeltaRio.Settings.LocatorsCollection.ClassLocators));
                                }
                            }
                            break;
                        case LocatorGroups.Nlp:
                            this.Items.Add(new LocatorViewModel(this, profile, "Natural Language Processing Locators", "", VeltaRio.Settings.LocatorsCollection.NlpLocators));
                            break;
                        case LocatorGroups.Person:
                            this.Items.Add(new LocatorViewModel(this, profile, "Person Locators", "", VeltaRio.Settings.LocatorsCollection.PersonLocators));
                            break;
                        case LocatorGroups.Signature:
                            this.Items.Add(new LocatorViewModel(this, profile, "Signature Locators", "", VeltaRio.Settings.LocatorsCollection.SignatureLocators));
                            break;
                        case LocatorGroups.SelectionList:
                            this.Items.Add(new LocatorViewModel(this, profile, "Selection List Locators", "", VeltaRio.Settings.LocatorsCollection.SelectionListLocators));
                            break;
                        case LocatorGroups.SelectionListModel:
                            this.Items.Add(new LocatorViewModel(this, profile, "Selection List Model Locators", "", VeltaRio.Settings.LocatorsCollection.SelectionListModelLocators));
                            break;
                        case LocatorGroups.OnnxClassifier:
                            this.Items.Add(new LocatorViewModel(this, profile, "ONNX Classifier Locators", "", VeltaRio.Settings.LocatorsCollection.OnnxClassifierLocators));
                            break;
                        default:
                            throw new NotImplementedException("Locator group '" + locatorGroup.ToString() + "' not handled");
                    }
                    // Runs after the locator is in the settings, for the same paste logic.
                    CEImport.Settings.CEBaseSettings.UpdateAllIds(logic);
                    MessageHandler.SendMessage("Locator '" + profile.Name + "' pasted as " + logic.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageHandler.SendPopupError(string.Format(Properties.Resources.Message_Error_LocatorPaste_Title, sourceName), ex.Message);
            }
            finally
            {
                // The map is global, so it is reset to null after every paste attempt, successful
                // or not.
                CECommon.Global.UpdatedStoredIds = null;
            }
        }

        /// <summary>
        /// Removes the selected child from the live collection; the change handler then removes its
        /// locator from the settings and, for script locators, the script document. No usage check
        /// happens here; the menu only enables Remove for a child whose LinkedTo is empty.
        /// </summary>
        private void RemoveItem()
        {
            if (SelectedItem != null)
            {
                // Uses the field directly, so unlike Items no rebuild happens before the removal.
                items.Remove(SelectedItem);
                MessageHandler.SendMessage("Locator Removed");
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Rebuilds the whole menu from the current selection, mode and clipboard, so it reflects
        /// the state at the moment it is composed. Each entry's command id is the text RunContext
        /// switches on.
        /// </summary>
        public override void ComposeContextMenu()
        {
            this.ContextMenuItems.Clear();
            // Edit needs a selection; Script locators are editable only in advanced mode, and all
            // other groups always are.
            this.ContextMenuItems.Add(new CECommonUI.ContextMenuItem("EDIT", Properties.Resources.ContextMenu_Edit, RunContextCommand, SelectedItem != null && (MainSettings.IsAdvancedMode || !(locatorGroup == LocatorGroups.Script)), "/SolveRia;component/Images/a.edit.png"));
            this.ContextMenuItems.Add(new CECommonUI.ContextMenuItem(true));
            // Adding needs no selection but follows the same rule for the Script group.
            this.ContextMenuItems.Add(new CECommonUI.ContextMenuItem("ADD", Properties.Resources.ContextMenu_Add, RunContextCommand, MainSettings.IsAdvancedMode || !(locatorGroup == LocatorGroups.Script), "/SolveRia;component/Images/a.plus.png"));
            // Removal additionally requires the child's LinkedTo to be empty.
            this.ContextMenuItems.Add(new CECommonUI.ContextMenuItem("REMOVE", Properties.Resources.ContextMenu_Remove, RunContextCommand, SelectedItem != null && selectedItem.LinkedTo.Length == 0 && (MainSettings.IsAdvancedMode || !(locatorGroup == LocatorGroups.Script)), "/SolveRia;component/Images/a.cancel.png"));
            this.ContextMenuItems.Add(new CECommonUI.ContextMenuItem(true));
            // Copy and paste are offered only in advanced mode, whatever the group.
            this.ContextMenuItems.Add(new CECommonUI.ContextMenuItem("COPY", Properties.Resources.ContextMenu_Copy, RunContextCommand, MainSettings.IsAdvancedMode && (SelectedItem != null), "/SolveRia;component/Images/a.copy.png"));
            // The parent is enabled only when the clipboard holds data for this group and build;
            // its three sub-entries are always enabled and each maps to one paste logic in
            // RunContext.
            var pasteItem = new CECommonUI.ContextMenuItem("PASTE", Properties.Resources.ContextMenu_Paste, RunContextCommand, MainSettings.IsAdvancedMode && CanPasteItem, "/SolveRia;component/Images/a.paste.png");
            pasteItem.SubItems.Add(new CECommonUI.ContextMenuItem("PASTEOVERWRITE", Properties.Resources.ContextMenu_Overwrite, RunContextCommand, true, "/SolveRia;component/Images/a.paste.png"));
            pasteItem.SubItems.Add(new CECommonUI.ContextMenuItem("PASTEDUPLICATE", Properties.Resources.ContextMenu_Duplicate, RunContextCommand, true, "/SolveRia;component/Images/a.paste.png"));
            pasteItem.SubItems.Add(new CECommonUI.ContextMenuItem("PASTEKEEP", Properties.Resources.ContextMenu_Keep, RunContextCommand, true, "/SolveRia;component/Images/a.paste.png"));
            this.ContextMenuItems.Add(pasteItem);
            this.ContextMenuItems.Add(new CECommonUI.ContextMenuItem(true));
            // The parent entry has no command of its own; it is enabled only when the child's
            // LinkedTo is not empty and its backing list is not empty.
            var replaceItem = new CECommonUI.ContextMenuItem("REPLACEBY", Properties.Resources.ContextMenu_ReplaceBy, null, SelectedItem != null && selectedItem.LinkedTo.Length > 0 && selectedItem.Locators.Count > 0);
            if (SelectedItem != null)
            {
                // Offers every other locator in the same backing list as a target, skipping the
                // selected one; the target's id is appended to the command id so RunContext can
                // recover it.
                foreach (var loc in SelectedItem.Locators)
                {
                    if (loc != selectedItem.Locator)
                        replaceItem.SubItems.Add(new CECommonUI.ContextMenuItem("REPLACEBY" + loc.Id.ToString(), loc.Name, RunContextCommand, true));
                }
            }
            this.ContextMenuItems.Add(replaceItem);
        }

        /// <summary>
        /// Dispatches menu commands by id without regard to case; unknown ids are ignored. Commands
        /// other than ADD act on the selection and rely on the menu having enabled them only when
        /// it is set.
        /// </summary>
        protected override void RunContext(string param)
        {
            switch (param.ToUpper())
            {
                case "ADD":
                    AddItem();
                    break;
                case "COPY":
                    CopyItem();
                    break;
                case "PASTEOVERWRITE":
                    PasteItem(CECommon.RulePasteLogic.Overwrite);
                    break;
                case "PASTEDUPLICATE":
                    PasteItem(CECommon.RulePasteLogic.Duplicate);
                    break;
                case "PASTEKEEP":
                    PasteItem(CECommon.RulePasteLogic.Keep);
                    break;
                case "REMOVE":
                    RemoveItem();
                    break;
                // Refreshing after the edit dialog lets the children show any changed names and
                // references.
                case "EDIT":
                    SelectedItem.EditItem();
                    RefreshCollection();
                    break;
            }
            // Replace ids carry a locator id, so they are handled by prefix after the switch; the
            // parent REPLACEBY entry has no command, so only the sub-entries with an id arrive
            // here.
            if (param.ToUpper().StartsWith("REPLACEBY"))
            {
                // Upper-casing turns the id's hex digits to capitals, which Guid.Parse accepts the
                // same as lower case.
                Guid newID = Guid.Parse(param.ToUpper().Replace("REPLACEBY", ""));
                ReplaceItem(newID);
            }
        }
        #endregion
    }
}
