/*
 * Shows one group of datasets (dictionaries, local databases or relational databases) as a tree
 * header whose children are rebuilt from the static lists in DatabasesCollection. The group is
 * fixed at construction and picks the caption, the icon, the source list and the type built by add
 * and paste. Changes to the view collection flow back into the model: a handler on Items mirrors
 * additions and removals into the matching model list, so AddItem, PasteItem and RemoveItem only
 * have to change Items. The context menu is composed from the current selection and clipboard, and
 * RunContext dispatches its string keys to the add, copy, paste, remove, edit and replace actions.
 */
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using CECommon;
using CECommon.Structures;
using CECommonUI;
using SolveRia.Properties;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows;
using Telerik.Windows.Data;
using Dictionary = VeltaRio.Settings.ExtractionTypes.Dictionary;

namespace SolveRia
{
    public class DatabasesViewModel : TreeViewHeaderViewModel
    {
        DatabaseViewModel selectedItem;
        /// <summary>
        /// The setter does not compare values, so it notifies on every assignment, including
        /// reassigning the same item.
        /// </summary>
        public DatabaseViewModel SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value; OnPropertyChanged("SelectedItem");
            }
        }
        /// <summary>
        /// Reads as an empty string when nothing is selected; writes are ignored then and when the
        /// name is unchanged.
        /// </summary>
        public string SelectedItemValue
        {
            get { return selectedItem != null ? selectedItem.Name : ""; }
            set
            {
                if (selectedItem != null && !selectedItem.Name.Equals(value))
                { selectedItem.Name = value; OnPropertyChanged("SelectedItemValue"); OnPropertyChanged("SelectedItem"); }
            }
        }

        public enum DatabaseGroups
        {
            Dictionary,
            LocalDatabase,
            RelationalDatabase
        }
        /// <summary>
        /// Set only by the constructor and never changed, so a node serves one group for its whole
        /// life.
        /// </summary>
        DatabaseGroups group;
        public DatabaseGroups ProfileGroup
        {
            get { return group; }
        }

        RadObservableCollection<DatabaseViewModel> items;
        CEImport.Settings.CEBaseSettings settings;
        public DatabasesViewModel(CEImport.Settings.CEBaseSettings settings, DatabaseGroups group) : base(true)
        {
            this.settings = settings;
            this.group = group;
        }

        public CEImport.Settings.CEBaseSettings BaseSettings
        {
            get { return settings; }
            set
            {
                settings = value; OnPropertyChanged("BaseSettings");
            }
        }

        /// <summary>
        /// Mirrors edits of the view collection into the model list each DatabaseViewModel carries
        /// in Databases. Only the first entry of NewItems or OldItems is handled. Replace and Reset
        /// are ignored, so clearing the view list in RefreshCollection never empties the model
        /// lists. Move reaches the default branch and throws.
        /// </summary>
        private void Locators_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        var reference = ((DatabaseViewModel)e.NewItems[0]).Databases;
                        // The model is placed at the view model's index so both lists keep the
                        // same order. For example, with four entries shown, a new one appended
                        // sits at index 4; its model is not yet in the list, so Remove does
                        // nothing and Insert puts it at position 4, the end.
                        var index = items.IndexOf(((DatabaseViewModel)e.NewItems[0]));
                        reference.Remove(((DatabaseViewModel)e.NewItems[0]).Database);
                        reference.Insert(index, ((DatabaseViewModel)e.NewItems[0]).Database);
                        break;
                    }
                case NotifyCollectionChangedAction.Remove:
                    {
                        ((DatabaseViewModel)e.OldItems[0]).Databases.Remove(((DatabaseViewModel)e.OldItems[0]).Database);
                        break;
                    }
                case NotifyCollectionChangedAction.Replace:
                    break;
                case NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    throw new Exception("Unhandled accounts observablecollection action: " + e.Action.ToString());
            }
        }


        /// <summary>
        /// Every read rebuilds the list through RefreshCollection, so view models added directly
        /// last only until the next read; what survives is what the CollectionChanged handler wrote
        /// into the model lists. The handler is attached once, when the collection is first
        /// created.
        /// </summary>
        public virtual RadObservableCollection<DatabaseViewModel> Items
        {
            get
            {
                if (items == null)
                {
                    items = new RadObservableCollection<DatabaseViewModel>();
                    items.CollectionChanged += Locators_CollectionChanged;
                }
                RefreshCollection();
                return items;
            }
        }

        /// <summary>
        /// The caption comes from the group alone; the setter stores into the base class, but this
        /// getter never reads that value.
        /// </summary>
        public override string Name
        {
            get
            {
                switch (ProfileGroup)
                {
                    case DatabaseGroups.Dictionary:
                        return Resources.Databases_Dictionaries;
                    case DatabaseGroups.LocalDatabase:
                        return Resources.Databases_LocalDatabases;
                    case DatabaseGroups.RelationalDatabase:
                        return Resources.Databases_RelationalDatabases;
                    default:
                        throw new NotImplementedException("Database group '" + group.ToString() + "' not handled");
                }
            }
            set => base.Name = value;
        }
        /// <summary>
        /// As with Name, the icon path depends only on the group, and values passed to the setter
        /// are not shown.
        /// </summary>
        public override string Icon
        {
            get
            {
                switch (ProfileGroup)
                {
                    case DatabaseGroups.Dictionary:
                        return "/SolveRia;component/Images/a.locatorformat.png";
                    case DatabaseGroups.LocalDatabase:
                        return "/SolveRia;component/Images/a.localdb.png";
                    case DatabaseGroups.RelationalDatabase:
                        return "/SolveRia;component/Images/a.database.png";
                    default:
                        throw new NotImplementedException("Database group '" + group.ToString() + "' not handled");
                }
            }
            set => base.Icon = value;
        }

        /// <summary>
        /// Does nothing until Items has been read once. Suspending around Clear and AddRange lets
        /// the UI see one refresh, and the Reset-style clear is ignored by the model-sync handler,
        /// so the model lists stay intact.
        /// </summary>
        public void RefreshCollection()
        {
            if (items != null)
            {
                items.SuspendNotifications();
                items.Clear();

                switch (ProfileGroup)
                {
                    case DatabaseGroups.Dictionary:
                        items.AddRange(GenerateProfilesList(VeltaRio.Settings.DatabasesCollection.Dictionaries, Resources.Databases_Dictionaries));
                        break;
                    case DatabaseGroups.LocalDatabase:
                        items.AddRange(GenerateProfilesList(VeltaRio.Settings.DatabasesCollection.LocalDatabases, Resources.Databases_LocalDatabases));
                        break;
                    case DatabaseGroups.RelationalDatabase:
                        items.AddRange(GenerateProfilesList(VeltaRio.Settings.DatabasesCollection.RelationalDatabases, Resources.Databases_RelationalDatabases));
                        break;
                    default:
                        throw new NotImplementedException("Database group '" + group.ToString() + "' not handled");
                }


                items.ResumeNotifications();
            }
        }

        /// <summary>
        /// Builds a placeholder name numbered from the group's count plus one and checks it
        /// case-insensitively against every dataset of all groups. The loop uses counter++, so the
        /// first retry repeats the same number: with two dictionaries and "&lt;Dictionary 3&gt;"
        /// taken, it tries 3, then 3 again, then 4, which is free. Adding through Items lets the
        /// CollectionChanged handler insert the new dataset into the group's model list.
        /// </summary>
        void AddItem()
        {
            BaseDataset item = null;
            int counter = 1;
            switch (group)
            {
                case DatabaseGroups.Dictionary:
                    {
                        item = new Dictionary();
                        counter = VeltaRio.Settings.DatabasesCollection.Dictionaries.Count + 1;
                        item.Name = "<Dictionary " + counter.ToString() + ">";
                        while (VeltaRio.Settings.DatabasesCollection.AllItems.Any(p => p.Name.Equals(item.Name, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            item.Name = "<Dictionary " + counter++ + ">";
                        }

                        // A new dataset has no references yet, so its linked-to text starts empty.
                        Items.Add(new DatabaseViewModel(this, item, Resources.Databases_Dictionaries, "", VeltaRio.Settings.DatabasesCollection.Dictionaries));
                        break;
                    }
                case DatabaseGroups.LocalDatabase:
                    {
                        item = new LocalDatabase();
                        counter = VeltaRio.Settings.DatabasesCollection.LocalDatabases.Count + 1;
                        item.Name = "<LocalDB " + counter.ToString() + ">";
                        while (VeltaRio.Settings.DatabasesCollection.AllItems.Any(p => p.Name.Equals(item.Name, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            item.Name = "<LocalDB " + counter++ + ">";
                        }
                        Items.Add(new DatabaseViewModel(this, item, Resources.Databases_LocalDatabases, "", VeltaRio.Settings.DatabasesCollection.LocalDatabases));
                        break;
                    }
                case DatabaseGroups.RelationalDatabase:
                    {
                        item = new RelationalDatabase();
                        counter = VeltaRio.Settings.DatabasesCollection.RelationalDatabases.Count + 1;
                        item.Name = "<RelationalDB " + counter.ToString() + ">";
                        while (VeltaRio.Settings.DatabasesCollection.AllItems.Any(p => p.Name.Equals(item.Name, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            item.Name = "<RelationalDB " + counter++ + ">";
                        }
                        Items.Add(new DatabaseViewModel(this, item, Resources.Databases_RelationalDatabases, "", VeltaRio.Settings.DatabasesCollection.RelationalDatabases));
                        break;
                    }
                default:
                    throw new NotImplementedException("Database group '" + group.ToString() + "' not handled");
            }
            // Runs after every successful branch; the default branch throws before reaching it.
            CECommonUI.MessageHandler.SendMessage.Invoke("New database added: " + item.Name);
        }

        /// <summary>
        /// The clipboard format name is the group plus the executing assembly's version, so only
        /// the same group in a build with the same version sees the data as pasteable; any
        /// clipboard exception is shown as a popup instead of propagating.
        /// </summary>
        void CopyItem()
        {
            try
            {
                if (SelectedItem != null)
                {
                    Clipboard.SetData(group.ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString(), SelectedItem.Database);
                }
            }
            catch (Exception ex)
            {
                CECommonUI.MessageHandler.SendPopupError.Invoke(Resources.Message_Error_DatabaseCopy_Title, ex.Message);
            }
        }

        /// <summary>
        /// Uses the same format name as CopyItem; ComposeContextMenu reads it to enable or disable
        /// Paste.
        /// </summary>
        bool CanPasteDatabase => Clipboard.ContainsData(group.ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString());

        /// <summary>
        /// Pasted datasets get a fresh Id and a name unique within this group.
        /// Global.UpdatedStoredIds is a new empty map while the item is added and UpdateAllIds runs
        /// with the chosen logic, and is reset to null in finally on both success and failure.
        /// </summary>
        void PasteItem(RulePasteLogic logic)
        {
            string newDatabaseName = "";
            try
            {
                if (CanPasteDatabase)
                {
                    BaseDataset item = null;
                    switch (group)
                    {
                        case DatabaseGroups.Dictionary:
                            // The as-cast gives null when the clipboard object is of another type;
                            // item.Name below then throws, and the catch reports it as a paste
                            // error.
                            item = (Clipboard.GetData(group.ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString()) as Dictionary);
                            break;
                        case DatabaseGroups.LocalDatabase:
                            item = (Clipboard.GetData(group.ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString()) as LocalDatabase);
                            break;
                        case DatabaseGroups.RelationalDatabase:
                            item = (Clipboard.GetData(group.ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString()) as RelationalDatabase);
                            break;
                        default:
                            throw new NotImplementedException("Database group '" + group.ToString() + "' not handled");
                    }

                    int counter = 1;
                    string newDatabaseNameTemp = item.Name;
                    // Kept as the clipboard name before any suffix, so an error title shows that
                    // name; it is still empty if the failure happens earlier.
                    newDatabaseName = newDatabaseNameTemp;
                    // Comparison is ordinal and ignores case, and covers only this group's items;
                    // each check re-reads Items and so rebuilds it. For example, with "Main" and
                    // "Main_1" present, the name becomes "Main_2".
                    while (Items.Any(p => p.Name.Equals(newDatabaseNameTemp, StringComparison.OrdinalIgnoreCase)))
                    {
                        newDatabaseNameTemp = item.Name + "_" + counter++;
                    }
                    item.Name = newDatabaseNameTemp;
                    item.Id = Guid.NewGuid();
                    Global.UpdatedStoredIds = new Dictionary<Guid, Guid>();
                    switch (group)
                    {
                        case DatabaseGroups.Dictionary:
                            Items.Add(new DatabaseViewModel(this, item, Resources.Databases_Dictionaries, "", VeltaRio.Settings.DatabasesCollection.Dictionaries));
                            break;
                        case DatabaseGroups.LocalDatabase:
                            Items.Add(new DatabaseViewModel(this, item, Resources.Databases_LocalDatabases, "", VeltaRio.Settings.DatabasesCollection.LocalDatabases));
                            break;
                        case DatabaseGroups.RelationalDatabase:
                            Items.Add(new DatabaseViewModel(this, item, Resources.Databases_RelationalDatabases, "", VeltaRio.Settings.DatabasesCollection.RelationalDatabases));
                            break;
                        default:
                            throw new NotImplementedException("Database group '" + group.ToString() + "' not handled");
                    }
                    CEImport.Settings.CEBaseSettings.UpdateAllIds(logic);
                    CECommonUI.MessageHandler.SendMessage.Invoke("Database '" + item.Name + "' pasted as " + logic.ToString());
                }
            }
            catch (Exception ex)
            {
                CECommonUI.MessageHandler.SendPopupError.Invoke(string.Format(Resources.Message_Error_DatabasePaste_Title, newDatabaseName), ex.Message);
            }
            finally
            {
                Global.UpdatedStoredIds = null;
            }
        }

        /// <summary>
        /// Uses the field so the list is not rebuilt first, keeping SelectedItem's instance in it;
        /// the Remove notification then deletes its dataset from the model list. The menu enables
        /// this only for datasets with no references.
        /// </summary>
        void RemoveItem()
        {
            if (SelectedItem != null)
            {
                items.Remove(SelectedItem);
                CECommonUI.MessageHandler.SendMessage.Invoke("Locator Removed");
            }
        }


        /// <summary>
        /// Produces one view model per dataset, sorted by name, each carrying a linked-to text that
        /// lists every rule pattern, locator, validation rule and zone selection profile
        /// referencing the dataset's Id, joined by " ; ". For example, one rule pattern A and one
        /// zone selection B give "RulePattern[A] ; ZoneSelection[B]". All four collections are
        /// scanned for every dataset.
        /// </summary>
        protected virtual List<DatabaseViewModel> GenerateProfilesList(List<BaseDataset> databases, string typeDesc)
        {
            List<DatabaseViewModel> retValue = new List<DatabaseViewModel>();
            string linkedTo = "";
            foreach (BaseDataset profile in databases.OrderBy(p => p.Name))
            {
                linkedTo = "";
                foreach (CEImport.Settings.RuleSettings rule in CEImport.Settings.ProfilesCollection.RuleProfiles)
                {
                    if (rule.Pattern.HasDatabaseId(profile.Id))
                    {
                        linkedTo += (linkedTo.Equals("") ? "" : " ; ") + "RulePattern[" + ((CECommon.Settings.SettingsProfile)rule).Name + "]";
                    }
                }
                foreach (BaseLocator locator in VeltaRio.Settings.LocatorsCollection.AllItems)
                {
                    if (locator.HasDatabaseId(profile.Id))
                    {
                        linkedTo += ((linkedTo.Equals("") ? "" : " ; ") + locator.LocatorType.ToString() + "[" + locator.Name + "]");
                    }
                }
                foreach (CEActValidation.Settings.ValidationRules.ValidationRuleBase validationRule in CEActValidation.Settings.ValidationRulesCollection.AllItems)
                {
                    if (validationRule.HasDatabaseId(profile.Id))
                    {
                        linkedTo += ((linkedTo.Equals("") ? "" : " ; ") + validationRule.ValidationRuleType.ToString() + "[" + validationRule.Name + "]");
                    }
                }
                foreach (CECommon.Settings.SettingsProfile zoneSel in CEImport.Settings.ProfilesCollection.ZoneSelectionSettingsProfiles)
                {
                    if (zoneSel.HasDatabaseId(profile.Id))
                    {
                        linkedTo += ((linkedTo.Equals("") ? "" : " ; ") + "ZoneSelection[" + zoneSel.Name + "]");
                    }
                }
                retValue.Add(new DatabaseViewModel(this, profile, typeDesc, linkedTo, databases));
            }
            return retValue;
        }

        /// <summary>
        /// Repoints every reference to the selected dataset's Id at newId across rule patterns,
        /// locators, validation rules and zone selection profiles, then rebuilds the list so the
        /// linked-to texts are recomputed. SelectedItem must be set; the replace sub-items exist
        /// only when one is.
        /// </summary>
        protected virtual void ReplaceItem(Guid newId)
        {
            var oldId = SelectedItem.Id;
            CEImport.Settings.ProfilesCollection.RuleProfiles.ForEach(p => (p as CEImport.Settings.RuleSettings).Pattern.ReplaceDatabaseId(oldId, newId));
            VeltaRio.Settings.LocatorsCollection.AllItems.ForEach(p => p.ReplaceDatabaseId(oldId, newId));
            CEActValidation.Settings.ValidationRulesCollection.AllItems.ForEach(p => p.ReplaceDatabaseId(oldId, newId));
            CEImport.Settings.ProfilesCollection.ZoneSelectionSettingsProfiles.ForEach(p => (p as CEActZoneSelection.Settings.ZoneSelectionSettings).ReplaceDatabaseId(oldId, newId));

            RefreshCollection();
        }

        /// <summary>
        /// The menu is rebuilt from scratch on each call, so its enabled flags reflect the current
        /// selection and clipboard. Remove is enabled only for an unreferenced dataset, and Replace
        /// By only for a referenced one. Its parent entry has no command; each sub-item names
        /// another dataset from the selected item's list and carries that dataset's Id in its key.
        /// </summary>
        public override void ComposeContextMenu()
        {
            ContextMenuItems.Clear();
            ContextMenuItems.Add(new ContextMenuItem("EDIT", Resources.ContextMenu_Edit, RunContextCommand, SelectedItem != null, "/SolveRia;component/Images/a.edit.png"));
            ContextMenuItems.Add(new ContextMenuItem("EDITNOCONNECT", Resources.ContextMenu_EditWithoutConnect, RunContextCommand, SelectedItem != null, "/SolveRia;component/Images/a.edit.png"));
            ContextMenuItems.Add(new ContextMenuItem(true));
            ContextMenuItems.Add(new ContextMenuItem("ADD", Resources.ContextMenu_Add, RunContextCommand, true, "/SolveRia;component/Images/a.plus.png"));
            ContextMenuItems.Add(new ContextMenuItem("REMOVE", Resources.ContextMenu_Remove, RunContextCommand, SelectedItem != null && selectedItem.LinkedTo.Length == 0, "/SolveRia;component/Images/a.cancel.png"));
            ContextMenuItems.Add(new ContextMenuItem(true));
            ContextMenuItems.Add(new ContextMenuItem("COPY", Resources.ContextMenu_Copy, RunContextCommand, SelectedItem != null, "/SolveRia;component/Images/a.copy.png"));
            ContextMenuItem paste = new ContextMenuItem("PASTE", Resources.ContextMenu_Paste, RunContextCommand, CanPasteDatabase, "/SolveRia;component/Images/a.paste.png");
            paste.SubItems.Add(new ContextMenuItem("PASTEOVERWRITE", Resources.ContextMenu_Overwrite, RunContextCommand, true, "/SolveRia;component/Images/a.paste.png"));
            paste.SubItems.Add(new ContextMenuItem("PASTEDUPLICATE", Resources.ContextMenu_Duplicate, RunContextCommand, true, "/SolveRia;component/Images/a.paste.png"));
            paste.SubItems.Add(new ContextMenuItem("PASTEKEEP", Resources.ContextMenu_Keep, RunContextCommand, true, "/SolveRia;component/Images/a.paste.png"));
            ContextMenuItems.Add(paste);
            ContextMenuItems.Add(new ContextMenuItem(true));
            var replace = new ContextMenuItem("REPLACEBY", Resources.ContextMenu_ReplaceBy, null, SelectedItem != null && selectedItem.LinkedTo.Length > 0 && selectedItem.Databases.Count > 0);
            if (SelectedItem != null)
            {
                foreach (BaseDataset item in SelectedItem.Databases)
                {
                    if (item != selectedItem.Database)
                    {
                        replace.SubItems.Add(new ContextMenuItem("REPLACEBY" + item.Id.ToString(), item.Name, RunContextCommand, true));
                    }
                }
            }
            ContextMenuItems.Add(replace);
        }

        /// <summary>
        /// Keys are upper-cased before matching. Replace keys have no case in the switch and are
        /// handled afterwards by prefix: stripping "REPLACEBY" leaves the Guid text, which
        /// Guid.Parse accepts in upper case.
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
                    PasteItem(RulePasteLogic.Overwrite);
                    break;
                case "PASTEDUPLICATE":
                    PasteItem(RulePasteLogic.Duplicate);
                    break;
                case "PASTEKEEP":
                    PasteItem(RulePasteLogic.KeepIds);
                    break;
                case "REMOVE":
                    RemoveItem();
                    break;
                case "EDITNOCONNECT":
                    SelectedItem.EditItem(true);
                    // Rebuilding after either edit lets renamed or re-linked datasets show their
                    // current values.
                    RefreshCollection();
                    break;
                case "EDIT":
                    SelectedItem.EditItem(false);
                    RefreshCollection();
                    break;
            }
            if (param.ToUpper().StartsWith("REPLACEBY"))
            {
                Guid newId = Guid.Parse(param.ToUpper().Replace("REPLACEBY", ""));
                ReplaceItem(newId);
            }
        }
    }
}
