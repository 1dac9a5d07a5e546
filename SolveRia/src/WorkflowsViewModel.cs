/*
 * Tree header node that lists either the workflow profiles or the rule profiles as
 * WorkflowLineViewModel lines; ItemGroup chooses which. Items is rebuilt from ProfilesCollection
 * on every read. Its CollectionChanged handler mirrors added and removed lines back into each
 * line's profile list. ComposeContextMenu builds string-keyed menu entries, and RunContext
 * dispatches them to edit, remove, copy and paste through DesignerClipboard, and to repoint
 * account rule activities to another profile. Paste relies on the Add handler to put the new
 * profile into its list.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using CECommonUI;
using CEImport.Settings;
using CEScripting;
using SolveRia.Properties;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace SolveRia
{
    public class WorkflowsViewModel : TreeViewHeaderViewModel
    {
        public enum ItemGroups
        {
            Workflow
            , Rules
        }
        public WorkflowsViewModel(CEBaseSettings? settings, ItemGroups itemGroup)
            : base(true, "", null)
        {
            this.Settings = settings;
            this.ItemGroup = itemGroup;
        }

        private WorkflowLineViewModel? selectedItem;
        /// <summary>
        /// Keeps the profile list behind each line in step with the view; only the first new or old
        /// item of an event is handled.
        /// </summary>
        private void items_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                // Moves the added profile to the line's index in the view. When PasteItem appends
                // a line to three existing ones, index 3 is used. Remove first drops any earlier
                // entry so the profile is not listed twice.
                case NotifyCollectionChangedAction.Add:
                    List<SettingsProfile> lst = ((WorkflowLineViewModel)e.NewItems![0]!).Items;
                    int lstInd = items.IndexOf((WorkflowLineViewModel)e.NewItems![0]!);
                    lst.Remove(((WorkflowLineViewModel)e.NewItems![0]!).Item);
                    lst.Insert(lstInd, ((WorkflowLineViewModel)e.NewItems![0]!).Item);
                    break;
                // Dropping a line deletes its profile from the list; a script object also has its
                // script document removed by name.
                case NotifyCollectionChangedAction.Remove:
                    List<SettingsProfile> lstr = ((WorkflowLineViewModel)e.OldItems![0]!).Items;
                    SettingsProfile wr = ((WorkflowLineViewModel)e.OldItems![0]!).Item;
                    lstr.Remove(wr);
                    if (wr is IScriptObject)
                    {
                        Scripting.DocumentRemove(wr.Name);
                    }
                    break;
                // Replace and Reset leave the lists alone. Clearing the view raises Reset, so
                // RefreshCollection can rebuild the lines without emptying the profile lists.
                case NotifyCollectionChangedAction.Replace:
                    break;
                case NotifyCollectionChangedAction.Reset:
                    {
                    }
                    break;
                // Move is the only action left, so reordering lines throws.
                default:
                    throw new Exception("Unhandled Project observablecollection action: " + e.Action.ToString());
            }
        }
        public CEBaseSettings? Settings { get; set; }
        public WorkflowLineViewModel? SelectedItem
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
        /// Edits the selected line's name for binding. It is empty when nothing is selected, and
        /// setting the same name, or setting it with no selection, does nothing.
        /// </summary>
        public string SelectedItemValue
        {
            get
            {
                return selectedItem != null ? selectedItem.Name : "";
            }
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

        public ItemGroups ItemGroup { get; set; }
        /// <summary>
        /// The label comes from ItemGroup alone; a value set through the setter goes to the base
        /// but is not read back here.
        /// </summary>
        override public string Name
        {
            get
            {
                return ItemGroup switch
                {
                    ItemGroups.Workflow => "Workflow",
                    ItemGroups.Rules => "Rules",
                    _ => throw new NotImplementedException("Workflow group '" + ItemGroup.ToString() + "' not handled"),
                };
            }

            set
            {
                base.Name = value;
            }
        }
        override public string Icon
        {
            get
            {
                return ItemGroup switch
                {
                    ItemGroups.Workflow => "/SolveRia;component/Images/a.combo.png",
                    ItemGroups.Rules => "/SolveRia;component/Images/a.rules.png",
                    _ => throw new NotImplementedException("Workflow group '" + ItemGroup.ToString() + "' not handled"),
                };
            }

            set
            {
                base.Icon = value;
            }
        }

        private RadObservableCollection<WorkflowLineViewModel> items;
        /// <summary>
        /// Created and subscribed to the handler on first read. Each later read calls
        /// RefreshCollection, so every access rebuilds the lines from the current profiles.
        /// </summary>
        public virtual RadObservableCollection<WorkflowLineViewModel> Items
        {
            get
            {
                if (items == null)
                {
                    items = new RadObservableCollection<WorkflowLineViewModel>();
                    items.CollectionChanged += items_CollectionChanged;
                }
                RefreshCollection();

                return items;
            }
        }

        /// <summary>
        /// Does nothing until Items has been read once; the lines are rebuilt from the profile list
        /// that matches ItemGroup.
        /// </summary>
        public void RefreshCollection()
        {
            if (items != null)
            {
                items.SuspendNotifications();
                items.Clear();

                switch (ItemGroup)
                {
                    case ItemGroups.Workflow:
                        items.AddRange(GenerateItemsList(ProfilesCollection.WorkflowProfiles, "Workflows"));
                        break;
                    case ItemGroups.Rules:
                        items.AddRange(GenerateItemsList(ProfilesCollection.RuleProfiles, "Rules"));
                        break;
                    default:
                        {
                            throw new NotImplementedException("Workflow group '" + ItemGroup.ToString() + "' not handled");
                        }
                }
                items.ResumeNotifications();
            }
        }

        /// <summary>
        /// Puts the selected profile on the clipboard under a key made of the group name and the
        /// assembly version. StoreItems runs before the copy and UnStoreItems runs in finally, so
        /// the live profile is restored even when SetData throws.
        /// </summary>
        private void CopyItem()
        {
            try
            {
                if (SelectedItem != null)
                {
                    SettingsProfile copyItem = SelectedItem.Item;

                    copyItem.StoreItems();
                    try
                    {
                        DesignerClipboard.SetData(ItemGroup.ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString(), copyItem);
                    }
                    finally
                    {
                        copyItem.UnStoreItems();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageHandler.SendPopupError(string.Format(Resources.Message_Error_ExternalProjectCopy_Title, SelectedItem!.Name), ex.Message);
            }
        }

        /// <summary>
        /// Paste is offered only for data copied from the same group by the same assembly version,
        /// since both go into the clipboard key.
        /// </summary>
        private bool CanPasteItem => DesignerClipboard.ContainsData(this.ItemGroup.ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString());

        /// <summary>
        /// Adds a copy of the clipboard profile under a unique name and a new Id and applies the
        /// chosen paste logic to what it stored. Errors are shown as a popup titled with the copied
        /// name.
        /// </summary>
        private void PasteItem(RulePasteLogic logic)
        {
            string orgName = "";
            try
            {
                if (CanPasteItem)
                {
                    if (!DesignerClipboard.TryGetData(ItemGroup.ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString(), out SettingsProfile? pasteItem))
                    {
                        throw new InvalidOperationException($"Clipboard data does not contain a valid '{ItemGroup}' item");
                    }

                    SettingsProfile? copyItem = null;
                    switch (ItemGroup)
                    {
                        case ItemGroups.Workflow:
                            copyItem = pasteItem as Workflow;
                            break;
                        case ItemGroups.Rules:
                            copyItem = pasteItem as RuleSettings;
                            break;
                        default:
                            throw new NotImplementedException($"Workflows group '" + ItemGroup.ToString() + "' not handled");
                    }

                    if (copyItem == null)
                    {
                        throw new InvalidOperationException($"Clipboard data does not contain a valid '{ItemGroup}' item");
                    }

                    // Appends _1, _2 and so on until no line matches case-insensitively: with
                    // Invoice and INVOICE_1 present, the copy becomes Invoice_2. Each test reads
                    // Items, which rebuilds the lines.
                    int uniqueNameCounter = 1;
                    string name = copyItem.Name;
                    orgName = name;
                    while (Items.Any(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
                    {
                        name = copyItem.Name + "_" + uniqueNameCounter++.ToString();
                    }

                    copyItem.Name = name;

                    copyItem.Id = Guid.NewGuid();

                    // An empty id set is in place while UpdateFromStored runs and is reset to null
                    // in finally.
                    Global.UpdatedStoredIds = [];
                    copyItem.UpdateFromStored(logic);
                    copyItem.UnStoreItems();

                    // Adding the line raises the Add case of items_CollectionChanged, which
                    // inserts the profile into WorkflowProfiles or RuleProfiles.
                    switch (ItemGroup)
                    {
                        case ItemGroups.Workflow:
                            Items.Add(new WorkflowLineViewModel(this, copyItem, "Workflows", "", ProfilesCollection.WorkflowProfiles));
                            break;
                        case ItemGroups.Rules:
                            Items.Add(new WorkflowLineViewModel(this, copyItem, "Rules", "", ProfilesCollection.RuleProfiles));
                            break;
                        default:
                            throw new NotImplementedException($"Workflows group '" + ItemGroup.ToString() + "' not handled");
                    }
                    CEBaseSettings.UpdateAllIds(logic);

                    MessageHandler.SendMessage("Workflow '" + copyItem.Name + "' pasted as " + logic.ToString());
                }
            }
            catch (Exception ex)
            {
                // orgName is still empty if the failure came before the name was read.
                MessageHandler.SendPopupError(string.Format(Resources.Message_Error_ExternalProjectPaste_Title, orgName), ex.Message);
            }
            finally
            {
                Global.UpdatedStoredIds = null;
            }
        }

        /// <summary>
        /// Removes from the field directly, without a refresh; the Remove handler then drops the
        /// profile from its list. The menu offers this only for lines that no account links to.
        /// </summary>
        private void RemoveItem()
        {
            if (SelectedItem != null)
            {
                items.Remove(SelectedItem);
                MessageHandler.SendMessage("Workflow removed");
            }
        }

        /// <summary>
        /// Builds one line per profile, sorted by name. Each line holds the source list and the
        /// names of the accounts whose rules flow has an activity pointing at the profile's Id.
        /// Names join with " ; ", so accounts A and B give "A ; B", and an account with two such
        /// activities appears twice.
        /// </summary>
        protected virtual List<WorkflowLineViewModel> GenerateItemsList(List<SettingsProfile> items, string typeDesc)
        {
            List<WorkflowLineViewModel> lst = [];
            string linkedTo = "";
            foreach (SettingsProfile p in items.OrderBy(p => p.Name))
            {
                linkedTo = "";
                foreach (BaseAccountSettings a in CEBaseSettings.AccountList)
                {
                    foreach (IActivityContainer c in a.Rulesflow.Activities)
                    {
                        if (c.ActivitySettingsId == p.Id)
                        {
                            linkedTo += (linkedTo.Equals("") ? "" : " ; ") + a.Name;
                        }
                    }
                }
                lst.Add(new WorkflowLineViewModel(this, p, typeDesc, linkedTo, items));
            }

            return lst;
        }

        /// <summary>
        /// Points every account activity that uses the selected profile's Id at newId, then
        /// rebuilds the lines so the linked-to text is recomputed.
        /// </summary>
        protected virtual void ReplaceProfile(Guid newId)
        {
            Guid oldId = this.SelectedItem!.Id;
            foreach (BaseAccountSettings a in CEBaseSettings.AccountList)
            {
                foreach (IActivityContainer c in a.Rulesflow.Activities)
                {
                    if (c.ActivitySettingsId == oldId)
                    {
                        c.ActivitySettingsId = newId;
                    }
                }
            }
            RefreshCollection();
        }
        /// <summary>
        /// Rebuilt from the current selection: Edit and Copy need a selection, and Remove also
        /// needs the line to be unlinked.
        /// </summary>
        public override void ComposeContextMenu()
        {
            ContextMenuItems.Clear();
            ContextMenuItems.Add(new ContextMenuItem("EDIT", Resources.ContextMenu_Edit, this.RunContextCommand, SelectedItem != null, @"/SolveRia;component/Images/a.edit.png"));
            ContextMenuItems.Add(new ContextMenuItem(true));

            ContextMenuItems.Add(new ContextMenuItem("REMOVE", Resources.ContextMenu_Remove, this.RunContextCommand, SelectedItem != null && selectedItem!.LinkedTo.Length == 0, @"/SolveRia;component/Images/a.cancel.png"));
            ContextMenuItems.Add(new ContextMenuItem(true));

            ContextMenuItems.Add(new ContextMenuItem("COPY", Resources.ContextMenu_Copy, this.RunContextCommand, (SelectedItem != null), @"/SolveRia;component/Images/a.copy.png"));

            // The Paste parent is enabled only when matching clipboard data exists. Its three
            // sub-items are always enabled, and each passes a different paste logic.
            ContextMenuItem contextItem = new("PASTE", Resources.ContextMenu_Paste, this.RunContextCommand, CanPasteItem, @"/SolveRia;component/Images/a.paste.png");

            contextItem.SubItems.Add(new ContextMenuItem("PASTEOVERWRITE", Resources.ContextMenu_Overwrite, this.RunContextCommand, true, @"/SolveRia;component/Images/a.paste.png"));

            contextItem.SubItems.Add(new ContextMenuItem("PASTEDUPLICATE", Resources.ContextMenu_Duplicate, this.RunContextCommand, true, @"/SolveRia;component/Images/a.paste.png"));

            contextItem.SubItems.Add(new ContextMenuItem("PASTEKEEP", Resources.ContextMenu_Keep, this.RunContextCommand, true, @"/SolveRia;component/Images/a.paste.png"));

            ContextMenuItems.Add(contextItem);

            #region Main section
            ContextMenuItems.Add(new ContextMenuItem(true));
            // Replace-by is enabled for a linked selection and lists every other profile in the
            // same list. Each command is REPLACEBY followed by that profile's Id.
            ContextMenuItem cmi = new("REPLACEBY", Resources.ContextMenu_ReplaceBy, null, SelectedItem != null && selectedItem!.LinkedTo.Length > 0 && selectedItem.Items.Count > 0);

            if (SelectedItem != null)
            {
                foreach (SettingsProfile p in SelectedItem.Items)
                {
                    if (p != this.selectedItem!.Item)
                    {
                        cmi.SubItems!.Add(new ContextMenuItem("REPLACEBY" + p.Id.ToString(), p.Name, this.RunContextCommand, true));
                    }
                }
            }
            ContextMenuItems.Add(cmi);
            #endregion
        }

        /// <summary>
        /// Commands are compared in upper case. The REPLACEBY prefix is handled after the switch:
        /// the Id, written in lower case by Guid.ToString, is upper-cased here, which Guid.Parse
        /// accepts.
        /// </summary>
        protected override void RunContext(string param)
        {
            switch (param.ToUpper())
            {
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
                    PasteItem(RulePasteLogic.Keep);
                    break;
                case "REMOVE":
                    RemoveItem();
                    break;
                case "EDIT":
                    this.SelectedItem!.EditItem();
                    this.RefreshCollection();
                    break;
            }
            if (param.ToUpper().StartsWith("REPLACEBY"))
            {
                Guid param2 = Guid.Parse(param.ToUpper().Replace("REPLACEBY", ""));
                ReplaceProfile(param2);
            }
        }
    }
}
