/*
 * Shows the projects in ProjectsCollection.Projects as ProjectLineViewModel rows under a tree-view
 * header, and copies edits made to the row collection back into that shared project list. Items
 * creates the collection the first time it is read and hooks items_CollectionChanged, then
 * rebuilds the rows through RefreshCollection on every read. Adds and removes therefore reach the
 * real list only through the change handler. ComposeContextMenu builds the menu items and their
 * enabled states, and RunContext dispatches the chosen command string to the add, copy, paste,
 * remove, edit and replace-by actions. Clipboard data is keyed by the group name plus the
 * executing assembly's version string, so paste only finds data stored under the same version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Data;
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommonUI;
using CEImport.Settings;
using CEScripting;
using CEActRouting.Settings;
using Telerik.Windows.Controls;

namespace SolveRia
{

    public class ProjectsViewModel : TreeViewHeaderViewModel
    {
        /// <summary>
        /// Project is the only group, and every switch over ItemGroups in this class throws
        /// NotImplementedException for any other value.
        /// </summary>
        public enum ItemGroups { Project };
        private ProjectLineViewModel selectedItem;
        private ProjectsViewModel.ItemGroups itemGroup;
        private RadObservableCollection<ProjectLineViewModel>? items;
        private CEBaseSettings settings;

        public ProjectsViewModel(CEBaseSettings settings, ProjectsViewModel.ItemGroups itemGroup)
            : base(true, "")
        {
            this.settings = settings;
            this.itemGroup = itemGroup;
        }

        /// <summary>
        /// Only the first entry of NewItems or OldItems is handled. RefreshCollection suspends
        /// notifications while it clears and refills, so its work does not pass through the Add and
        /// Remove branches.
        /// </summary>
        private void items_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    // Swap in the actual underlying object just in case they move it..
                    List<Project> projs = ((ProjectLineViewModel)e.NewItems![0]!).Items;
                    // Reads the field rather than Items, because reading Items would rebuild the
                    // collection while it is being handled. A row appended to a collection of 3
                    // rows gets index 3.
                    int index = items!.IndexOf((ProjectLineViewModel)e.NewItems[0]!);
                    // Removing and then inserting moves the project to the row's position. If the
                    // project was not in the list yet, Remove does nothing and it is simply
                    // inserted, so order in the list follows order in the view.
                    projs.Remove(((ProjectLineViewModel)e.NewItems[0]!).Item);
                    projs.Insert(index, ((ProjectLineViewModel)e.NewItems[0]!).Item);
                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    List<Project> projs2 = ((ProjectLineViewModel)e.OldItems![0]!).Items;
                    Project job2 = ((ProjectLineViewModel)e.OldItems![0]!).Item;
                    projs2.Remove(job2);

                    // Projects that are script objects also have their scripting document, keyed
                    // by name, dropped.
                    if (job2 is IScriptObject) Scripting.DocumentRemove(((IScriptObject)job2).Name);
                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    // Don't do anything, as this can happen a lot
                    break;

                default:
                    // Move, or any other action not listed, ends up here.
                    throw new Exception("Unhandled Project observablecollection action: " + e.Action.ToString());
            }
        }
        public CEBaseSettings BaseSettings
        {
            get
            {
                return settings;
            }
            set
            {
                settings = value;
                OnPropertyChanged("BaseSettings");
            }
        }
        public ProjectLineViewModel SelectedItem { get { return selectedItem; } set { selectedItem = value; OnPropertyChanged("SelectedItem"); } }
        public string SelectedItemValue
        {
            get
            {
                // Returns an empty string when there is no selection, so a bound view never
                // receives null.
                return selectedItem == null ? "" : selectedItem.Name;
            }
            set
            {
                // Equals is case-sensitive, so a change in case alone still renames the row. An
                // identical name raises no notifications.
                if (selectedItem != null && !selectedItem.Name.Equals(value))
                {
                    selectedItem.Name = value;
                    OnPropertyChanged("SelectedItemValue");
                    OnPropertyChanged("SelectedItem");
                }
            }
        }

        public ProjectsViewModel.ItemGroups ProfileGroup
        {
            get { return itemGroup; }
        }

        /// <summary>
        /// The getter is derived from the group only, so a value passed to the setter is stored in
        /// the base class but never returned here.
        /// </summary>
        public override string Name
        {
            get
            {
                switch (ProfileGroup)
                {
                    case ItemGroups.Project: return "Project";
                    default: throw new NotImplementedException("Project group '" + itemGroup.ToString() + "' not handled");
                }
            }
            set
            {
                base.Name = value;
            }
        }

        public override string Icon
        {
            get
            {
                switch (ProfileGroup)
                {
                    case ItemGroups.Project: return "/SolveRia;component/Images/a.project.png";
                    default: throw new NotImplementedException("Project group '" + itemGroup.ToString() + "' not handled");
                }
            }
            set
            {
                base.Icon = value;
            }
        }

        /// <summary>
        /// Every read clears the collection and regenerates the rows, so row objects held from an
        /// earlier read are no longer in the collection. Loops that test Items therefore rebuild it
        /// on each pass.
        /// </summary>
        public virtual RadObservableCollection<ProjectLineViewModel> Items
        {
            get
            {
                if (items == null)
                {
                    items = new RadObservableCollection<ProjectLineViewModel>();
                    items.CollectionChanged += items_CollectionChanged;
                }

                RefreshCollection();
                return items;
            }
        }

        /// <summary>
        /// Does nothing until Items has been read once. Notifications stay suspended between Clear
        /// and AddRange, so the change handler does not reorder or remove projects in the shared
        /// list row by row.
        /// </summary>
        public void RefreshCollection()
        {
            if (items != null)
            {
                items.SuspendNotifications();
                items.Clear();

                switch (ProfileGroup)
                {
                    case ItemGroups.Project:
                        // The shared list itself is passed, so each row's Items refers to
                        // ProjectsCollection.Projects and the change handler edits that list.
                        items.AddRange(GenerateItemsList(ProjectsCollection.Projects, "Project"));
                        break;
                    default:
                        throw new NotImplementedException("Project group '" + itemGroup.ToString() + "' not handled");
                }

                items.ResumeNotifications();
            }
        }

        #region Context Menu Commands
        private void AddItem()
        {
            Project? newItem = null;
            // The first candidate is count plus one: with 2 projects it is "<Project 3>". If that
            // name is taken, the post-increment makes the first loop pass rebuild "<Project 3>",
            // and the next pass tries "<Project 4>". Names are compared ignoring case.
            int virtualCount = 1;

            switch (itemGroup)
            {
                case ItemGroups.Project:
                    newItem = new Project();
                    virtualCount = ProjectsCollection.Projects.Count + 1;
                    newItem.Name = "<Project " + virtualCount.ToString() + ">";
                    while (ProjectsCollection.Projects.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        newItem.Name = "<Project " + (virtualCount++).ToString() + ">";
                    }
                    // The Add raises the change handler, which inserts the new project into
                    // ProjectsCollection.Projects at the row's index, here the end. The next read
                    // of Items re-sorts the rows by name.
                    Items.Add(new ProjectLineViewModel(this, newItem, "Projects", "", ProjectsCollection.Projects));
                    break;
                default:
                    throw new NotImplementedException("Project group '" + itemGroup.ToString() + "' not handled");
            }

            // newItem is set here, because every other group throws above.
            MessageHandler.SendMessage("New project added: " + newItem.Name);
        }
        private void CopyItem()
        {
            try
            {
                // Copy selected profile to clipboard
                if (SelectedItem != null)
                {
                    // The cast to ICopyable throws for a project that does not implement it, and
                    // the catch below reports that. StoreItems and UnStoreItems bracket SetData,
                    // so whatever StoreItems prepares exists only while the object is placed on
                    // the clipboard.
                    object copyObject = SelectedItem.Item;
                    ((ICopyable)copyObject).StoreItems();
                    System.Windows.Clipboard.SetData(itemGroup.ToString() + System.Reflection.Assembly.GetExecutingAssembly()!.GetName()!.Version?.ToString()!, copyObject);
                    ((ICopyable)copyObject).UnStoreItems();
                }
            }
            catch (Exception ex)
            {
                MessageHandler.SendPopupError(string.Format(Properties.Resources.Message_Error_ExternalProjectCopy_Title, SelectedItem!.Name), ex.Message);
            }
        }
        /// <summary>
        /// Must build exactly the same key as CopyItem and PasteItem. If Version is null, the key
        /// is just the group name.
        /// </summary>
        private bool CanPasteItem { get { return System.Windows.Clipboard.ContainsData(itemGroup.ToString() + System.Reflection.Assembly.GetExecutingAssembly()!.GetName()!.Version?.ToString()!); } }

        private void PasteItem(RulePasteLogic logic)
        {
            string name = "";
            try
            {
                if (CanPasteItem)
                {
                    Project newItem;
                    // The dictionary exists only for the duration of one paste; the finally block
                    // always sets it back to null.
                    Global.UpdatedStoredIds = new Dictionary<Guid, Guid>();

                    switch (itemGroup)
                    {
                        case ItemGroups.Project:
                            newItem = (System.Windows.Clipboard.GetData(itemGroup.ToString() + System.Reflection.Assembly.GetExecutingAssembly()!.GetName()!.Version?.ToString()!) as Project)!;
                            break;
                        default:
                            throw new NotImplementedException("Projects group '" + itemGroup.ToString() + "' not handled");
                    }

                    // Change the name
                    int virtualCount = 1;

                    name = newItem.Name;
                    // Compared in lower case: pasting "Alpha" when "alpha" exists gives "Alpha_1",
                    // then "Alpha_2" if that is also taken. Each test reads Items, which rebuilds
                    // the rows.
                    while (Items.Any(p => p.Name.ToLower().Equals(name.ToLower())))
                    {
                        name = newItem.Name + "_" + virtualCount++;
                    }
                    newItem.Name = name;

                    // A fresh Id keeps the pasted project from matching the original's Id, which
                    // routing profiles use to reference projects.
                    newItem.Id = Guid.NewGuid();

                    switch (itemGroup)
                    {
                        case ItemGroups.Project:
                            Items.Add(new ProjectLineViewModel(this, newItem, "Projects", "", ProjectsCollection.Projects));
                            break;
                        default:
                            throw new NotImplementedException("Project group '" + itemGroup.ToString() + "' not handled");
                    }

                    // The paste logic is used only in this message; every option adds the project
                    // in the same way.
                    MessageHandler.SendMessage("Project '" + newItem.Name + "' pasted as " + logic.ToString());
                }
            }
            catch (Exception ex)
            {
                // name is still empty if the failure happened before the clipboard object was
                // read.
                MessageHandler.SendPopupError(string.Format(Properties.Resources.Message_Error_ExternalProjectPaste_Title, name), ex.Message);
            }
            finally
            {
                Global.UpdatedStoredIds = null;
            }
        }

        private void RemoveItem()
        {
            if (SelectedItem != null)
            {
                // Removing the row raises the change handler, which removes the project from the
                // shared list and drops its scripting document. The menu enables this only for
                // projects with no routing links.
                items!.Remove(SelectedItem);
                MessageHandler.SendMessage("Project removed");
            }
        }

        #endregion

        /// <summary>
        /// Rows are ordered by project name. linkedTo joins every routing profile that references
        /// the project's Id: profiles "A" and "B" give "Routing[A] ; Routing[B]", and no links give
        /// an empty string.
        /// </summary>
        protected virtual List<ProjectLineViewModel> GenerateItemsList(List<Project> items, string typeDesc)
        {
            List<ProjectLineViewModel> list = new();
            string linkedTo = "";
            foreach (Project item in items.OrderBy(p => p.Name))
            {
                linkedTo = "";
                foreach (SettingsProfile setting in ProfilesCollection.RoutingSettingsProfiles.Where(x => (x as RoutingSettings)!.HasProjectId(item.Id)).ToList())
                {
                    linkedTo += (linkedTo.Equals("") ? "" : " ; ") + "Routing[" + setting.Name + "]";
                }
                list.Add(new ProjectLineViewModel(this, item, typeDesc, linkedTo, items));
            }
            return list;
        }

        protected virtual void ReplaceProfile(Guid newId)
        {
            // Every routing profile reference to the selected project's Id is rewritten to newId.
            // Refreshing afterwards recomputes each row's LinkedTo, so the old project usually
            // becomes removable.
            Guid oldId = SelectedItem!.Id;

            // Search and replace all profiles
            ProfilesCollection.RoutingSettingsProfiles.ForEach(p => {
                (p as RoutingSettings)!.ReplaceProjectId(oldId, newId);
                });
            RefreshCollection();
        }

        #region Context menu methods. Called by parent usercontrol

        public override void ComposeContextMenu()
        {
            ContextMenuItems.Clear();
            // EDIT and COPY need a selection. REMOVE needs a selection with an empty LinkedTo, and
            // REPLACEBY needs one with links.
            ContextMenuItems.Add(new ContextMenuItem("EDIT", Properties.Resources.ContextMenu_Edit, base.RunContextCommand, SelectedItem != null, "/SolveRia;component/Images/a.edit.png"));
            ContextMenuItems.Add(new ContextMenuItem(true));
            ContextMenuItems.Add(new ContextMenuItem("ADD", Properties.Resources.ContextMenu_Add, base.RunContextCommand, true, "/SolveRia;component/Images/a.plus.png"));
            ContextMenuItems.Add(new ContextMenuItem("REMOVE", Properties.Resources.ContextMenu_Remove, base.RunContextCommand, SelectedItem != null && selectedItem!.LinkedTo.Length == 0, "/SolveRia;component/Images/a.cancel.png"));
            ContextMenuItems.Add(new ContextMenuItem(true));

            ContextMenuItems.Add(new ContextMenuItem("COPY", Properties.Resources.ContextMenu_Copy, base.RunContextCommand, SelectedItem != null, "/SolveRia;component/Images/a.copy.png"));
            // Enabled only when the clipboard holds data under this group's versioned key.
            // RunContext has no case for "PASTE" itself, so only the sub-items act.
            ContextMenuItem pasteItem = new ContextMenuItem("PASTE", Properties.Resources.ContextMenu_Paste, base.RunContextCommand, CanPasteItem, "/SolveRia;component/Images/a.paste.png");
            pasteItem.SubItems.Add(new ContextMenuItem("PASTEOVERWRITE", Properties.Resources.ContextMenu_Overwrite, base.RunContextCommand, true, "/SolveRia;component/Images/a.paste.png"));
            pasteItem.SubItems.Add(new ContextMenuItem("PASTEDUPLICATE", Properties.Resources.ContextMenu_Duplicate, base.RunContextCommand, true, "/SolveRia;component/Images/a.paste.png"));
            pasteItem.SubItems.Add(new ContextMenuItem("PASTEKEEP", Properties.Resources.ContextMenu_Keep, base.RunContextCommand, true, "/SolveRia;component/Images/a.paste.png"));
            ContextMenuItems.Add(pasteItem);
            ContextMenuItems.Add(new ContextMenuItem(true));

            // Replace by..
            ContextMenuItem replaceItems = new ContextMenuItem("REPLACEBY", Properties.Resources.ContextMenu_ReplaceBy, (DelegateCommand?)null, SelectedItem != null && selectedItem!.LinkedTo.Length > 0 && selectedItem.Items.Count > 0);
            if (SelectedItem != null)
            {
                foreach (Project item in SelectedItem.Items)
                {
                    if (item != selectedItem!.Item)
                    {
                        // Each other project in the same list becomes a sub-item whose command is
                        // "REPLACEBY" followed by that project's Id. RunContext parses the Id back
                        // out of this string.
                        replaceItems.SubItems.Add(new ContextMenuItem("REPLACEBY" + item.Id.ToString(), item.Name, base.RunContextCommand, true));
                    }
                }
            }
            ContextMenuItems.Add(replaceItems);
        }
        protected override void RunContext(string param)
        {
            // Commands are matched in upper case, so the menu's command names are not
            // case-sensitive.
            switch (param.ToUpper())
            {
                case "ADD": AddItem(); break;
                case "COPY": CopyItem(); break;
                case "PASTEOVERWRITE": PasteItem(RulePasteLogic.Overwrite); break;
                case "PASTEDUPLICATE": PasteItem(RulePasteLogic.Duplicate); break;
                case "PASTEKEEP": PasteItem(RulePasteLogic.Keep); break;
                case "REMOVE": RemoveItem(); break;
                case "EDIT":
                    // Refreshing after the edit shows a changed name in its sorted position and
                    // recomputes the links.
                    this.SelectedItem!.EditItem();

                    RefreshCollection();
                    break;
            }
            // Checked outside the switch because these commands carry an Id suffix. Upper-casing
            // the Guid text still parses, since Guid.Parse accepts either case of hex.
            if (param.ToUpper().StartsWith("REPLACEBY"))
            {
                Guid newId = Guid.Parse(param.ToUpper().Replace("REPLACEBY", ""));
                ReplaceProfile(newId);
            }
        }
        #endregion
    }
}
