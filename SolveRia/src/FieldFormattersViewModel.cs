/*
 * Shows one group of field formatters (simple, date, script or amount) as a tree node whose
 * children are FieldFormatterViewModel entries rebuilt from the matching FieldFormattersCollection
 * list. Reading Items rebuilds the child collection from that list with notifications suspended.
 * Single Add and Remove changes to the collection are written back into the underlying list by
 * items_CollectionChanged. ComposeContextMenu builds a menu whose command strings go to
 * RunContext, which adds, removes, edits, copies through the clipboard, pastes with a chosen id
 * logic, or points every profile and locator reference from the selected formatter to another.
 * Each child carries a text listing the profiles and locators that use it, and that text decides
 * whether the entry may be removed or replaced.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows;
using VeltaRio.Settings;
using CEActValidation.Settings;
using CEActValidation.Settings.FieldFormatters;
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommonUI;
using CEImport.Settings;
using CEScripting;
using SolveRia.Properties;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace SolveRia
{
    /// <summary>
    /// Acts as the group header node. itemGroup is fixed at construction and chooses the backing
    /// list, labels, icon and naming scheme for every operation, while SelectedItem is the child
    /// the menu commands act on.
    /// </summary>
    public class FieldFormattersViewModel : TreeViewHeaderViewModel{

        /// <summary>
        /// Each value maps to one list in FieldFormattersCollection; every switch below handles
        /// exactly these four and throws NotImplementedException for any other value.
        /// </summary>
        public enum ItemGroups
        {
            Simple,      // 0
            Date,        // 1
            Script,      // 2
            Amount,      // 3
        }

        private FieldFormatterViewModel selectedItem;
        private ItemGroups itemGroup;
        /// <summary>
        /// Created lazily by the Items getter, which also attaches items_CollectionChanged; it
        /// stays null until Items is first read, so RefreshCollection does nothing before that.
        /// </summary>
        private RadObservableCollection<FieldFormatterViewModel> items;
        private CEBaseSettings settings;

        /// <summary>
        /// Only stores the arguments; the child collection is not built here.
        /// </summary>
        public FieldFormattersViewModel(CEBaseSettings settings, ItemGroups itemGroup) : base(true)
        {
            this.settings = settings;
            this.itemGroup = itemGroup;
        }
        /// <summary>
        /// Writes single additions and removals in the view collection back into the settings list
        /// that each child holds in its Items property. Only the first element of NewItems or
        /// OldItems is handled, so changes are expected one at a time. Replace and Reset are
        /// ignored, so a reset of the view leaves the settings lists as they are.
        /// </summary>
        private void items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    
                    // The backing list is the one passed to the new child's constructor, for
                    // example FieldFormattersCollection.DateFieldFormatters.
                    var l = ((FieldFormatterViewModel)e.NewItems[0]).Items;
                    // Position of the new child in the view collection; after Items.Add it is the
                    // last index, e.g. 3 when three children were present, and the formatter goes
                    // to that same position in the backing list.
                    var index = items.IndexOf((FieldFormatterViewModel)e.NewItems[0]);

                    // make sure it's added in the correct order
                    l.Remove(((FieldFormatterViewModel)e.NewItems[0]).Item);
                    // Removing first means a formatter already in the list ends up in it only
                    // once, at the new position.
                    l.Insert(index, ((FieldFormatterViewModel)e.NewItems[0]).Item);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    var p = ((FieldFormatterViewModel)e.OldItems[0]).Items;
                    // s is the formatter itself; taking it out of the backing list removes it from
                    // the settings.
                    var s = ((FieldFormatterViewModel)e.OldItems[0]).Item;
                    p.Remove(s);

                    // For script formatters the script document registered under the formatter's
                    // name is removed as well.
                    if (s is IScriptObject)
                    {
                        Scripting.DocumentRemove(s.Name);
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Reset:
                    break;
                // Only Move reaches this branch, so children must not be moved within the
                // collection.
                default:
                    throw new System.Exception("Unhandled Field formatter observablecollection action: " + e.Action);
            }
        }

        #region properties

            /// <summary>
            /// Replaces the settings object the constructor stored and notifies bindings; nothing
            /// else in this class reads it.
            /// </summary>
            public CEBaseSettings BaseSettings
            {
                get
                {
                    return this.settings;
                }
                set
                {
                    this.settings = value;
                    OnPropertyChanged("BaseSettings");
                }
            }
            /// <summary>
            /// Set from the tree selection; ComposeContextMenu and the EDIT, REMOVE, COPY and
            /// REPLACEBY commands act on this child and expect it to be set.
            /// </summary>
            public FieldFormatterViewModel SelectedItem
            {
                get
                {
                    return this.selectedItem;
                }
                set
                {
                    this.selectedItem = value;
                    OnPropertyChanged("SelectedItem");
                }
            }
            /// <summary>
            /// Edits the name of the selected child; reading returns an empty string and writing
            /// does nothing when no child is selected.
            /// </summary>
            public string SelectedItemValue
            {
                get
                {
                    if (selectedItem != null)
                    {
                        return selectedItem.Name;
                    }
                    return "";
                }
                set
                { 
                    // Setting the same name again raises no notifications.
                    if (selectedItem != null && !selectedItem.Name.Equals(value)){
                        selectedItem.Name = value;
                        OnPropertyChanged("SelectedItemValue");
                        OnPropertyChanged("SelectedItem"); // refresh tree image
                    }
                }
            }

            /// <summary>
            /// Read-only; nothing in this class reassigns itemGroup after construction.
            /// </summary>
            public ItemGroups ProfileGroup
            {
                get
                {
                    return itemGroup;
                }
            }
            /// <summary>
            /// Header text comes from the resources for each group; the setter passes the value to
            /// the base class, but the getter never reads it back.
            /// </summary>
            public override string Name
            {
                get
                {
                    switch (ProfileGroup)
                    {
                        case ItemGroups.Simple:
                            return Resources.FieldFormatterGroup_Standard;
                        case ItemGroups.Date:
                            return Resources.FieldFormatterGroup_Date;
                        case ItemGroups.Script:
                            return Resources.FieldFormatterGroup_Script;
                        case ItemGroups.Amount:
                            return Resources.FieldFormatterGroup_Amount;
                        default:
                            throw new System.NotImplementedException("Field formatter group '" + itemGroup + "' not handled");
                    }
                }
                set
                {
                    base.Name = value;
                }
            }
            /// <summary>
            /// The icon is a pack path into this assembly chosen by group; as with Name, a value
            /// given to the setter is not what the getter returns.
            /// </summary>
            public override string Icon
            {
                get
                {
                    switch (ProfileGroup)
                    {
                        case ItemGroups.Simple:
                            return "/SolveRia;component/Images/a.validationrulesimple.png";
                        case ItemGroups.Date:
                            return "/SolveRia;component/Images/a.validationruledate.png";
                        case ItemGroups.Script:
                            return "/SolveRia;component/Images/a.script.png";
                        case ItemGroups.Amount:
                            return "/SolveRia;component/Images/a.currency.png";
                        default:
                            throw new System.NotImplementedException("Field formatter group '" + itemGroup + "' not handled");
                    }
                }
                set
                {
                    base.Icon = value;
                }
            }

        #endregion properties

            
        #region Settings

            /// <summary>
            /// Every read rebuilds the collection through RefreshCollection, so each read yields
            /// new child objects built from the current settings, names and links. The first read
            /// also creates the collection and hooks items_CollectionChanged.
            /// </summary>
            public virtual RadObservableCollection<FieldFormatterViewModel> Items
            {
                get
                {
                    if (items == null)
                    {
                        items = new RadObservableCollection<FieldFormatterViewModel>();
                        items.CollectionChanged += items_CollectionChanged;
                    }
                    
                    RefreshCollection();

                    return items;
                }
            }

            /// <summary>
            /// Clears and refills the children from the list for the current group, sorted by name
            /// in GenerateItemsList. Notifications are suspended around the refill, so the per-item
            /// Add and Remove branches of items_CollectionChanged do not run for these changes and
            /// the settings list is not altered.
            /// </summary>
            public void RefreshCollection()
            {
                if (items != null)
                {
                    items.SuspendNotifications();
                    items.Clear();

                    switch (ProfileGroup)
                    {
                        case ItemGroups.Simple:
                            // The label passed here becomes the type description of every child in
                            // this group.
                            items.AddRange(GenerateItemsList(FieldFormattersCollection.SimpleFieldFormatters, "Standard"));
                            break;
                        case ItemGroups.Date:
                            items.AddRange(GenerateItemsList(FieldFormattersCollection.DateFieldFormatters, "Date"));
                            break;
                        case ItemGroups.Script:
                            items.AddRange(GenerateItemsList(FieldFormattersCollection.ScriptFieldFormatters, "Script"));
                            break;
                        case ItemGroups.Amount:
                            items.AddRange(GenerateItemsList(FieldFormattersCollection.AmountFieldFormatters, "Amount"));
                            break;
                        default:
                            throw new NotImplementedException("Formatter group '" + itemGroup + "' not handled");
                    }

                    items.ResumeNotifications();
                }
            }
                    
            /// <summary>
            /// Creates an empty formatter of the group's type with a free default name and adds it
            /// through Items; the CollectionChanged handler then inserts it into the settings list.
            /// </summary>
            private void AddItem()
            {
                FieldFormatterBase v = null;
                int t = 1;

                switch (itemGroup)
                {
                    case ItemGroups.Simple:
                        v = new FieldFormatterSimple();
                        // Numbering starts at the group's count plus one, and the name is checked
                        // case-insensitively against formatters of every group. Because the loop
                        // uses t++, its first pass rebuilds the same name and the second moves on:
                        // with two formatters and '<fmtStandard 3>' taken, the loop tries 3 again,
                        // then 4.
                        t = (FieldFormattersCollection.SimpleFieldFormatters.Count + 1);
                        v.Name = "<fmtStandard " + t + ">";
                        while (FieldFormattersCollection.AllItems.Any(p =>
                                       p.Name.Equals(v.Name, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            v.Name = "<fmtStandard " + (t++) + ">";
                        }
                        // Reading Items here refreshes the children first, so the new child's
                        // index equals the settings list's current count.
                        Items.Add(new FieldFormatterViewModel(this, v, "Simple Field formatters", "",
                                                              FieldFormattersCollection.SimpleFieldFormatters));
                        break;
                    case ItemGroups.Date:
                        v = new FieldFormatterDate();
                        t = (FieldFormattersCollection.DateFieldFormatters.Count + 1);
                        v.Name = "<fmtDate " + t + ">";
                        while (FieldFormattersCollection.AllItems.Any(p =>
                                       p.Name.Equals(v.Name, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            v.Name = "<fmtDate " + (t++) + ">";
                        }
                        Items.Add(new FieldFormatterViewModel(this, v, "Date Field formatters", "",
                                                              FieldFormattersCollection.DateFieldFormatters));
                        break;
                    case ItemGroups.Amount:
                        v = new FieldFormatterAmount();
                        t = (FieldFormattersCollection.AmountFieldFormatters.Count + 1);
                        v.Name = "<fmtAmount " + t + ">";
                        while (FieldFormattersCollection.AllItems.Any(p =>
                                       p.Name.Equals(v.Name, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            v.Name = "<fmtAmount " + (t++) + ">";
                        }
                        Items.Add(new FieldFormatterViewModel(this, v, "Amount Field formatters", "",
                                                              FieldFormattersCollection.AmountFieldFormatters));
                        break;
                    case ItemGroups.Script:
                        v = new FieldFormatterScript();
                        t = (FieldFormattersCollection.ScriptFieldFormatters.Count + 1);
                        // Script names use no angle brackets and must also not match an existing
                        // script class name; with one script formatter the first candidate is
                        // ScriptFormatter2.
                        var name = "ScriptFormatter" + t;
                        while (FieldFormattersCollection.AllItems.Any(p =>
                                   p.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)) ||
                               Scripting.ClassNameExists(name))
                        {
                            name = "ScriptFormatter" + (t++);
                        }
                        v.Name = name;
                        Items.Add(new FieldFormatterViewModel(this, v, "Script Field formatters", "",
                                                              FieldFormattersCollection.ScriptFieldFormatters));
                        break;
                    default:
                        throw new NotImplementedException("Formatter group '" + itemGroup + "' not handled");
                }
                // Every handled branch assigns v, so the message always has a name here.
                MessageHandler.SendMessage("New field formatter added: " + v.Name);
            }
            /// <summary>
            /// Puts the selected formatter on the clipboard under a format name made of the group
            /// name followed by the assembly version, so only a node of the same group in the same
            /// build can paste it. StoreItems runs before the object is placed on the clipboard and
            /// UnStoreItems right after.
            /// </summary>
            private void CopyItem()
            {
                try
                {
                    if (SelectedItem != null)
                    {
                        SelectedItem.Item.StoreItems();
                        // If the version is null, the format name is just the group name.
                        Clipboard.SetData(itemGroup + Assembly.GetExecutingAssembly().GetName().Version?.ToString(),
                                          SelectedItem.Item);
                        SelectedItem.Item.UnStoreItems();
                    }
                }
                catch (Exception ex)
                {
                    // Failures from storing or clipboard access are shown as a popup titled with
                    // the formatter name instead of being thrown.
                    MessageHandler.SendPopupError(
                        string.Format(Resources.Message_FieldFormatter_Title, SelectedItem.Name),
                        string.Format(Resources.Message_Error_FieldFormatterCopy, ex.Message));
                }
            }
 
            /// <summary>
            /// Used both to enable the PASTE menu entry and to guard PasteItem; the format name
            /// must match the one CopyItem wrote for this group and build.
            /// </summary>
            private bool CanPasteItem
            {
                get
                {
                    return
                        Clipboard.ContainsData(itemGroup + Assembly.GetExecutingAssembly().GetName().Version?.ToString());
                }
            }
            /// <summary>
            /// Reads this group's clipboard object and gives it a name unused in this group and a
            /// new Id. It then calls UpdateFromStored and UnStoreItems with the chosen logic and
            /// adds it as a new child. Global.UpdatedStoredIds holds a fresh map during the paste
            /// and is cleared in finally, whether the paste succeeds or fails.
            /// </summary>
            private void PasteItem(RulePasteLogic logic)
            {
                // Holds the pasted name for the error title; it stays empty if the failure comes
                // before the name is read.
                var n = "";
                try
                {
                    if (CanPasteItem)
                    {
                        FieldFormatterBase v = null;

                        switch (itemGroup)
                        {
                            case ItemGroups.Simple:
                                v =
                                    Clipboard.GetData(itemGroup + Assembly.GetExecutingAssembly().GetName().Version?.ToString()) as
                                     FieldFormatterSimple;
                                break;
                            case ItemGroups.Date:
                                v =
                                    Clipboard.GetData(itemGroup + Assembly.GetExecutingAssembly().GetName().Version?.ToString()) as FieldFormatterDate;
                                break;
                            case ItemGroups.Script:
                                v =
                                    Clipboard.GetData(itemGroup + Assembly.GetExecutingAssembly().GetName().Version?.ToString()) as
                                    FieldFormatterScript;
                                break;
                            case ItemGroups.Amount:
                                v =
                                    Clipboard.GetData(itemGroup + Assembly.GetExecutingAssembly().GetName().Version?.ToString()) as
                                    FieldFormatterAmount;
                                break;
                            default:
                                throw new NotImplementedException("FieldFormatter group '" + itemGroup +
                                                                  "' not handled");
                        }

                        var t = 1;

                        // check if already exists => add counter number
                        var newName = v.Name;
                        n = newName;
                        // Clashes are checked only against this group's children, ignoring case:
                        // pasting 'Tax' where 'Tax' exists gives 'Tax_1', and 'Tax_2' if that is
                        // taken too. Each Items read in the loop rebuilds the children.
                        while (Items.Any(p => p.Name.Equals(newName, StringComparison.OrdinalIgnoreCase)))
                        {
                            newName = v.Name + "_" + (t++);
                        }
                        v.Name = newName;

                        // A new Id keeps the pasted copy apart from the formatter it was copied
                        // from, whose Id profiles and locators may already reference.
                        v.Id = Guid.NewGuid();
                        // UpdateFromStored runs with this empty map set globally; the finally
                        // block sets it back to null.
                        Global.UpdatedStoredIds = new Dictionary<Guid, Guid>();
                        v.UpdateFromStored(logic);

                        v.UnStoreItems();

                        // Adding through Items triggers items_CollectionChanged, which puts the
                        // formatter into the settings list before UpdateAllIds runs.
                        switch (itemGroup)
                        {
                            case ItemGroups.Simple:
                                Items.Add(new FieldFormatterViewModel(this, v, "Simple Field Formatters", "",
                                                                      FieldFormattersCollection.SimpleFieldFormatters));
                                break;
                            case ItemGroups.Date:
                                Items.Add(new FieldFormatterViewModel(this, v, "Date Field Formatters", "",
                                                                      FieldFormattersCollection.DateFieldFormatters));
                                break;
                            case ItemGroups.Script:
                                Items.Add(new FieldFormatterViewModel(this, v, "Script Field Formatters", "",
                                                                      FieldFormattersCollection.ScriptFieldFormatters));
                                break;
                            case ItemGroups.Amount:
                                Items.Add(new FieldFormatterViewModel(this, v, "Amount Field Formatters", "",
                                                                      FieldFormattersCollection.AmountFieldFormatters));
                                break;
                            default:
                                throw new NotImplementedException("Field formatter group '" + itemGroup +
                                                                  "' not handled");
                        }
                        // UpdateAllIds is called with the same logic only once the pasted
                        // formatter is part of the settings lists.
                        CEBaseSettings.UpdateAllIds(logic);
                        MessageHandler.SendMessage("Field formatter '" + v.Name + "' pasted as " + logic);
                    }
                }
                catch (Exception ex)
                {
                    // The title uses the name read from the clipboard, not the renamed one.
                    MessageHandler.SendPopupError(string.Format(Resources.Message_FieldFormatter_Title, n),
                                      string.Format(Resources.Message_Error_FIeldFormatterPaste, ex.Message));
                }
                finally
                {
                    Global.UpdatedStoredIds = null;
                }
            }
           
            /// <summary>
            /// Removing from the collection lets items_CollectionChanged take the formatter out of
            /// the settings list and, for scripts, drop its script document. The menu offers REMOVE
            /// only for entries that no profile or locator refers to.
            /// </summary>
            private void RemoveItem()
            {
                if (SelectedItem != null)
                {
                    items.Remove(SelectedItem);
                    MessageHandler.SendMessage("Field formatter Removed");
                }
            }

            /// <summary>
            /// Builds one child per formatter, sorted by name. Each gets a LinkedTo text listing
            /// every validation, classification, sort and flow condition profile and every locator
            /// that refers to its Id, joined by ' ; '. A formatter used by validation profile A and
            /// sort profile B gets 'Validation[A] ; Sorting[B]', and an unused one gets an empty
            /// text. The parameter items hides the field and is also the backing list handed to
            /// each child.
            /// </summary>
            protected virtual List<FieldFormatterViewModel> GenerateItemsList(List<FieldFormatterBase> items, string typeDesc)
            {
                var l = new List<FieldFormatterViewModel>();
                var linkedTo = "";
                foreach (var p in items.OrderBy(p => p.Name))
                {
                    linkedTo = "";
                    foreach (var v in ProfilesCollection.ValidationSettingsProfiles.Where(x => x.HasFormatterId(p.Id)))
                    {
                        linkedTo += (linkedTo.Equals("") ? "" : " ; ") + "Validation[" + v.Name + "]";
                    }
                    foreach (var c in
                        ProfilesCollection.ClassificationSettingsProfiles.Where(x => x.HasFormatterId(p.Id)))
                    {
                        linkedTo += (linkedTo.Equals("") ? "" : " ; ") + "Classification[" + c.Name + "]";
                    }
                    foreach (var s in ProfilesCollection.SortSettingsProfiles.Where(x => x.HasFormatterId(p.Id)))
                    {
                        linkedTo += (linkedTo.Equals("") ? "" : " ; ") + "Sorting[" + s.Name + "]";
                    }
                    foreach (var c in ProfilesCollection.FlowConditionSettingsProfiles.Where(x => x.HasFormatterId(p.Id)))
                    {
                        linkedTo += (linkedTo.Equals("") ? "" : " ; ") + "Condition[" + c.Name + "]";
                    }
                    foreach (var le in LocatorsCollection.AllItems.Where(x => x.HasFormatterId(p.Id)))
                    {
                        // Locator entries are labelled with their LocatorType instead of a fixed
                        // word.
                        linkedTo += (linkedTo.Equals("") ? "" : " ; ") + le.LocatorType + "[" + le.Name + "]";
                    }
                    l.Add(new FieldFormatterViewModel(this, p, typeDesc, linkedTo, items));

                }
                return l;
            }

            /// <summary>
            /// Points every profile and locator that uses the selected formatter at newId instead,
            /// then rebuilds the children so the LinkedTo texts are recomputed.
            /// </summary>
            protected virtual void ReplaceProfile(Guid newId)
            {
                // The old Id is read before any replacement; SelectedItem must be set.
                var oldId = SelectedItem.Id;
                ProfilesCollection.ValidationSettingsProfiles.ForEach(p => p.ReplaceFormatterId(oldId, newId));
                ProfilesCollection.ClassificationSettingsProfiles.ForEach(p => p.ReplaceFormatterId(oldId, newId));
                ProfilesCollection.FlowConditionSettingsProfiles.ForEach(p => p.ReplaceFormatterId(oldId, newId));
                ProfilesCollection.SortSettingsProfiles.ForEach(p => p.ReplaceFormatterId(oldId, newId));
                LocatorsCollection.AllItems.ForEach(p => p.ReplaceFormatterId(oldId, newId));
                RefreshCollection();
            }

        #endregion Settings


        /// <summary>
        /// Rebuilds the menu from scratch each time, taking each entry's enabled state from the
        /// current selection and mode. Outside advanced mode, script formatters cannot be edited,
        /// added or removed, and copy and paste are off in every group.
        /// </summary>
        public override void ComposeContextMenu()
        {
            ContextMenuItems.Clear();

            #region EDIT - ADD - REMOVE
            ContextMenuItems.Add(new ContextMenuItem("EDIT", Resources.ContextMenu_Edit, RunContextCommand,
                                                        SelectedItem != null && (MainSettings.IsAdvancedMode || itemGroup != ItemGroups.Script),
                                                        "/SolveRia;component/Images/a.edit.png"));
            ContextMenuItems.Add(new ContextMenuItem(true));
            ContextMenuItems.Add(new ContextMenuItem("ADD", Resources.ContextMenu_Add, RunContextCommand,
                                                        (MainSettings.IsAdvancedMode || itemGroup != ItemGroups.Script),
                                                        "/SolveRia;component/Images/a.plus.png"));
            // REMOVE needs an entry with an empty LinkedTo, so a formatter still in use has to be
            // redirected with REPLACEBY first.
            ContextMenuItems.Add(new ContextMenuItem("REMOVE", Resources.ContextMenu_Remove,
                                                        RunContextCommand,
                                                        SelectedItem != null && selectedItem.LinkedTo.Length == 0  && (MainSettings.IsAdvancedMode || itemGroup != ItemGroups.Script),
                                                        "/SolveRia;component/Images/a.cancel.png"));
            ContextMenuItems.Add(new ContextMenuItem(true));
            #endregion

            #region COPY - PASTE

            ContextMenuItems.Add(new ContextMenuItem("COPY", Resources.ContextMenu_Copy,
                                                        RunContextCommand,
                                                        MainSettings.IsAdvancedMode && SelectedItem != null,
                                                        "/SolveRia;component/Images/a.copy.png"));

            var menu = new ContextMenuItem("PASTE", Resources.ContextMenu_Paste,
                                            RunContextCommand, MainSettings.IsAdvancedMode && CanPasteItem,
                                            "/SolveRia;component/Images/a.paste.png");
            // The three subitems are always enabled while the parent entry carries the clipboard
            // check; RunContext maps each one to a RulePasteLogic value.
            menu.SubItems.Add(new ContextMenuItem("PASTEOVERWRITE", Resources.ContextMenu_Overwrite, RunContextCommand,
                                                    true,"/SolveRia;component/Images/a.paste.png"));
            menu.SubItems.Add(new ContextMenuItem("PASTEDUPLICATE", Resources.ContextMenu_Duplicate, RunContextCommand,
                                                    true,"/SolveRia;component/Images/a.paste.png"));
            menu.SubItems.Add(new ContextMenuItem("PASTEKEEP", Resources.ContextMenu_Keep, RunContextCommand,
                                                    true,"/SolveRia;component/Images/a.paste.png"));
            ContextMenuItems.Add(menu);
            ContextMenuItems.Add(new ContextMenuItem(true));

            

            #endregion COPY - PASTE

            #region REPLACE BY
            // REPLACEBY has no command of its own and is enabled only for a formatter that is in
            // use. Its subitems carry 'REPLACEBY' followed by the Id of each other formatter in
            // the same backing list.
            var replacebyMenu = new ContextMenuItem("REPLACEBY", Resources.ContextMenu_ReplaceBy, null,
                                                        SelectedItem!=null && selectedItem.LinkedTo.Length>0 && selectedItem.Items.Count>0);
            if (SelectedItem != null)
            {
                foreach (var p in SelectedItem.Items)
                {
                    // The selected formatter itself is skipped as a replacement target.
                    if (p != selectedItem.Item)
                    {
                        replacebyMenu.SubItems.Add(new ContextMenuItem("REPLACEBY" + p.Id, p.Name, RunContextCommand,
                                                                        true));
                    }
                }
            }
            ContextMenuItems.Add(replacebyMenu);
            #endregion REPLACE BY
        }
        
        /// <summary>
        /// Dispatches the command ids set in ComposeContextMenu, compared in upper case; an id
        /// matching nothing does nothing.
        /// </summary>
        protected override void RunContext(string param)
        {
            switch (param.ToUpper())
            {
                case "REMOVE":
                    RemoveItem();
                    break;

                case "EDIT":
                    // Refreshing after the edit rebuilds the children so a changed name or link
                    // text shows.
                    SelectedItem.EditItem();
                    RefreshCollection();
                    break;

                case "ADD":
                    AddItem();
                    break;
                case "COPY":
                    CopyItem();
                    break;
                case "PASTEOVERWRITE":
                    PasteItem(RulePasteLogic.overwrite);
                    break;
                case "PASTEDUPLICATE":
                    PasteItem(RulePasteLogic.duplicate);
                    break;
                case "PASTEKEEP":
                    PasteItem(RulePasteLogic.keep);
                    break;
            }
            // Replace commands carry a Guid after the prefix and are not matched by the switch;
            // Guid.Parse accepts the upper-cased hex digits and throws FormatException for a
            // malformed id.
            if (param.ToUpper().StartsWith("REPLACEBY"))
            {
                var id = Guid.Parse(param.ToUpper().Replace("REPLACEBY", ""));
                ReplaceProfile(id);
            }
        }
    }
}
