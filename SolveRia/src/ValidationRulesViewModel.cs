/*
 * Shows one group of validation rules (regex, list, database, date, standard, function, script or
 * invoice) as a tree node whose items are view models built from the matching list in
 * ValidationRulesCollection, and edits that list through a context menu. The Items getter rebuilds
 * the view collection on every read. Its CollectionChanged handler carries additions and removals
 * back into the backing rule list that each item view model holds. Menu commands arrive as strings
 * in RunContext, which dispatches to the add, copy, paste, remove, edit and replace methods. Copy
 * and paste use the clipboard under a format key made of the group name and the assembly version,
 * and paste remaps ids through Global.UpdatedStoredIds, which is set only while a paste runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using CECommon;
using CECommon.Settings;
using VeltaRio.Settings;
using CEActValidation.Settings;
using CEActValidation.Settings.ValidationRules;
using CECommonUI;
using CEScripting;
using CEImport.Settings;


namespace SolveRia
{
  /// <summary>
  /// Validation rules
  /// </summary>
  public class ValidationRulesViewModel : TreeViewHeaderViewModel
  {
    #region Variables

    /// <summary>
    /// Rule view model chosen in the tree; the edit, remove, copy and replace commands act on it,
    /// and the context menu checks it for null before enabling them.
    /// </summary>
    private ValidationRuleViewModel selectedItem;

    /// <summary>
    /// Type of Validation rule
    /// </summary>
    public enum ItemGroups
    {
      Regex,
      List,
      Database,
      Date,
      Simple,
      Function,
      Script,
      Invoice
    }
    /// <summary>
    /// Fixed at construction; decides the label, icon, backing list, naming scheme and clipboard
    /// format this node uses.
    /// </summary>
    private ItemGroups itemGroup;

    /// <summary>
    /// Created on the first read of Items and stays null until then, so RefreshCollection does
    /// nothing before that read.
    /// </summary>
    private RadObservableCollection<ValidationRuleViewModel> items;

    private CEBaseSettings settings;

    #endregion

    /// <summary>
    /// Only stores the settings and group; the item collection is built lazily by the Items getter.
    /// </summary>
    public ValidationRulesViewModel(CEBaseSettings settings, ItemGroups itemGroup)
      : base(true, "", null)
    {
      this.settings = settings;

      this.itemGroup = itemGroup;
    }

    /// <summary>
    /// Keeps each backing rule list in step with the view collection, handling only the first entry
    /// of NewItems or OldItems.
    /// </summary>
    void items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      switch (e.Action)
      {
        case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
          // The view model's Items is the backing list it was created with, so the change is
          // applied to the rule list itself and not to the view collection.
          var updateItems = ((ValidationRuleViewModel)e.NewItems[0]).Items;
          // Add appends to a collection that the Items getter has just rebuilt from the backing
          // list, so the index equals that list's count; with 3 rules the new one gets index 3 and
          // is inserted at the end.
          int newIndex = items.IndexOf((ValidationRuleViewModel)e.NewItems[0]);
          // Removing first means the rule is never listed twice, even if it is already in the
          // backing list.
          updateItems.Remove(((ValidationRuleViewModel)e.NewItems[0]).Item);
          updateItems.Insert(newIndex, ((ValidationRuleViewModel)e.NewItems[0]).Item);
          break;

        // Removing a script rule also drops its script document by the rule's name, so the name
        // must still be the one used when the document was registered.
        case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
          var removeItems = ((ValidationRuleViewModel)e.OldItems[0]).Items;
          var validationRule = ((ValidationRuleViewModel)e.OldItems[0]).Item;
          removeItems.Remove(validationRule);
          if (validationRule is CECommon.Interfaces.IScriptObject)
            Scripting.DocumentRemove(validationRule.Name);
          break;

        // Replace and Reset leave the backing lists untouched, so clearing the view collection in
        // RefreshCollection never deletes rules.
        case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
        case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
          break;

        // Move and any other action throw, so the view collection must not be reordered in place.
        default:
          throw new Exception("Unhandled validation rules observablecollection action: " + e.Action.ToString());
      }
    }

    /// <summary>
    /// Setting handled by UI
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
    /// Raises only its own change notification; the context menu reads the selection when it is
    /// next composed.
    /// </summary>
    public ValidationRuleViewModel SelectedItem
    {
      get { return selectedItem; }
      set
      {
        selectedItem = value;
        OnPropertyChanged("SelectedItem");
      }
    }

    /// <summary>
    /// Returns an empty string when nothing is selected and writes the text straight into the
    /// selected rule's Name.
    /// </summary>
    public string SelectedItemValue
    {
      get { 
        if (selectedItem != null)
          return selectedItem.Name; 
        else
          return "";
      }
      // The comparison is case-sensitive, so a change only in letter case still renames and
      // notifies; with no selection the value is dropped.
      set {
        if (selectedItem != null && !selectedItem.Name.Equals(value))
        {
          selectedItem.Name = value;
          OnPropertyChanged("SelectedItemValue");
          OnPropertyChanged("SelectedItem");
        }
      }
    }


    public ItemGroups ProfileGroup { get { return itemGroup; } }

    /// <summary>
    /// The label comes from the group alone; the setter only passes the value to the base and the
    /// getter never reads it back.
    /// </summary>
    public override string Name
    {
      get {
        switch (ProfileGroup)
        {
          case ItemGroups.Regex:
            return "Regular Expression";

          case ItemGroups.List:
            return "List";

          case ItemGroups.Database:
            return "Database";

          case ItemGroups.Simple:
            return "Standard";

          case ItemGroups.Date:
            return "Date";

          case ItemGroups.Function:
            return "Function";

          case ItemGroups.Script:
            return "Script";

          case ItemGroups.Invoice:
            return "Invoice";

          default:
            // Reached only if a group value outside the eight enum members is ever cast in.
            throw new NotImplementedException("Validation rule group '" + itemGroup.ToString() + "' not handled");
        }
      }
      set
      {
        base.Name = value;
      }
    }

    /// <summary>
    /// Pack URIs into this assembly's Images folder, chosen by group in the same way as Name.
    /// </summary>
    public override string Icon
    {
      get
      {
        switch (ProfileGroup)
        {
          case ItemGroups.Regex:
            return "/SolveRia;component/Images/a.locatorformat.png";

          case ItemGroups.List:
            return "/SolveRia;component/Images/a.validationrulelist.png";

          case ItemGroups.Database:
            return "/SolveRia;component/Images/a.search.png";

          case ItemGroups.Simple:
            return "/SolveRia;component/Images/a.validationrulesimple.png";

          case ItemGroups.Date:
            return "/SolveRia;component/Images/a.validationruledate.png";

          case ItemGroups.Function:
            return "/SolveRia;component/Images/a.patternmatch.png";

          case ItemGroups.Script:
            return "/SolveRia;component/Images/a.script.png";

          case ItemGroups.Invoice:
            return "/SolveRia;component/Images/a.currency.png";

          default:
            throw new NotImplementedException("Locator group '" + itemGroup.ToString() + "' not handled");
        }
      }
      set
      {
        base.Icon = value;
      }
    }

    /// <summary>
    /// Every read clears and regenerates the view models, so callers get new instances each time
    /// and should read it once per operation.
    /// </summary>
    public virtual RadObservableCollection<ValidationRuleViewModel> Items
    {
      get {
        if (items == null)
        {
          items = new RadObservableCollection<ValidationRuleViewModel>();
          // Subscribed once, when the collection is first created, so the handler is never
          // attached twice.
          items.CollectionChanged += items_CollectionChanged;
        }

        RefreshCollection();

        return items;
      }
    }

    /// <summary>
    /// Rebuilds the view models from the group's rule list, with notifications suspended so that
    /// the clear and the adds reach the UI together when ResumeNotifications runs.
    /// </summary>
    public void RefreshCollection()
    {
      if (items != null)
      {
        items.SuspendNotifications();
        items.Clear();
        switch (ProfileGroup)
        {
          case ItemGroups.Regex:
            items.AddRange(GenerateItemsList(ValidationRulesCollection.RegexValidationRules, "Regex"));
            break;

          case ItemGroups.List:
            items.AddRange(GenerateItemsList(ValidationRulesCollection.ListValidationRules, "Dictionary"));
            break;

          case ItemGroups.Database:
            items.AddRange(GenerateItemsList(ValidationRulesCollection.LookupValidationRules, "Database"));
            break;

          case ItemGroups.Simple:
            items.AddRange(GenerateItemsList(ValidationRulesCollection.SimpleValidationRules, "Standard"));
            break;

          case ItemGroups.Date:
            items.AddRange(GenerateItemsList(ValidationRulesCollection.DateValidationRules, "Date"));
            break;

          case ItemGroups.Function:
            items.AddRange(GenerateItemsList(ValidationRulesCollection.FunctionValidationRules, "Function"));
            break;

          case ItemGroups.Script:
            items.AddRange(GenerateItemsList(ValidationRulesCollection.ScriptValidationRules, "Script"));
            break;

          case ItemGroups.Invoice:
            items.AddRange(GenerateItemsList(ValidationRulesCollection.InvoiceValidationRules, "Invoice"));
            break;

          default:
            throw new NotImplementedException("Validation rule group '" + itemGroup.ToString() + "' not handled");
        }
        items.ResumeNotifications();
      }
    }

    #region Item manipulations

    /// <summary>
    /// Builds a default-named rule for the group and adds it through Items, which lets the
    /// CollectionChanged handler put it into the backing list.
    /// </summary>
    private void AddItem()
    {
      ValidationRuleBase newItem = null;
      int newItemNr = 1;

      switch(itemGroup)
      {
        case ItemGroups.Regex:
          newItem = new ValidationRuleRegex(true);
          // Numbering starts at the group's count plus one, but the name must be unique over every
          // group, compared without case.
          newItemNr = ValidationRulesCollection.RegexValidationRules.Count + 1;
          newItem.Name = "<valRegex " + newItemNr.ToString() + ">";
          // The post-increment in the loop body reuses the current number on the first retry: with
          // "<valRegex 3>" taken, the body sets "<valRegex 3>" again and moves the counter to 4,
          // so the next pass tries "<valRegex 4>".
          while (ValidationRulesCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
            newItem.Name = "<valRegex " + newItemNr++.ToString() + ">"; ;

          Items.Add(new ValidationRuleViewModel(this, newItem, "Regex Validation Rules ", "", ValidationRulesCollection.RegexValidationRules));
          break;

        case ItemGroups.List:
          newItem = new ValidationRuleList();
          newItemNr = ValidationRulesCollection.ListValidationRules.Count + 1;
          newItem.Name = "<valList " + newItemNr.ToString() + ">";
          while (ValidationRulesCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
            newItem.Name = "<valList " + newItemNr++.ToString() + ">"; ;

          Items.Add(new ValidationRuleViewModel(this, newItem, "Dictionary Validation Rules", "", ValidationRulesCollection.ListValidationRules));
          break;

        case ItemGroups.Database:
          newItem = new ValidationRuleLookup();
          newItemNr = ValidationRulesCollection.LookupValidationRules.Count + 1;
          newItem.Name = "<valDatabase " + newItemNr.ToString() + ">";
          while (ValidationRulesCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
            newItem.Name = "<valDatabase " + newItemNr++.ToString() + ">"; ;

          Items.Add(new ValidationRuleViewModel(this, newItem, "Database Validation Rules", "", ValidationRulesCollection.LookupValidationRules));
          break;

        case ItemGroups.Simple:
          newItem = new ValidationRuleSimple();
          newItemNr = ValidationRulesCollection.SimpleValidationRules.Count + 1;
          newItem.Name = "<valStandard " + newItemNr.ToString() + ">";
          while (ValidationRulesCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
            newItem.Name = "<valStandard " + newItemNr++.ToString() + ">"; ;

          Items.Add(new ValidationRuleViewModel(this, newItem, "Standard Validation Rules", "", ValidationRulesCollection.SimpleValidationRules));
          break;

        case ItemGroups.Date:
          newItem = new ValidationRuleDate();
          newItemNr = ValidationRulesCollection.DateValidationRules.Count + 1;
          newItem.Name = "<valDate " + newItemNr.ToString() + ">";
          while (ValidationRulesCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
            newItem.Name = "<valDate " + newItemNr++.ToString() + ">"; ;

          Items.Add(new ValidationRuleViewModel(this, newItem, "Date Validation Rules", "", ValidationRulesCollection.DateValidationRules));
          break;

        case ItemGroups.Function:
          newItem = new ValidationRuleFunction();
          newItemNr = ValidationRulesCollection.FunctionValidationRules.Count + 1;
          newItem.Name = "<valFunc " + newItemNr.ToString() + ">";
          while (ValidationRulesCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
            newItem.Name = "<valFunc " + newItemNr++.ToString() + ">"; ;

          Items.Add(new ValidationRuleViewModel(this, newItem, "Function Validation Rules", "", ValidationRulesCollection.FunctionValidationRules));
          break;

        case ItemGroups.Invoice:
          newItem = new ValidationRuleInvoice();
          newItemNr = ValidationRulesCollection.InvoiceValidationRules.Count + 1;
          newItem.Name = "<valInvoice " + newItemNr.ToString() + ">";
          while (ValidationRulesCollection.AllItems.Any(p => p.Name.Equals(newItem.Name, StringComparison.InvariantCultureIgnoreCase)))
            newItem.Name = "<valInvoice " + newItemNr++.ToString() + ">"; ;

          Items.Add(new ValidationRuleViewModel(this, newItem, "Invoice Validation Rules", "", ValidationRulesCollection.InvoiceValidationRules));
          break;

        // Script rules get a bare name with no angle brackets, which must also not match an
        // existing script class name.
        case ItemGroups.Script:
          newItem = new ValidationRuleScript();
          newItemNr = ValidationRulesCollection.ScriptValidationRules.Count + 1;
          string newItemName = "ScriptValidationRule" + newItemNr.ToString();
          while (ValidationRulesCollection.AllItems.Any(p => p.Name.Equals(newItemName, StringComparison.InvariantCultureIgnoreCase)) ||
                 Scripting.ClassNameExists(newItemName))
            newItemName = "ScriptValidationRule" + newItemNr++.ToString();
          newItem.Name = newItemName;
          Items.Add(new ValidationRuleViewModel(this, newItem, "Script Validation Rules", "", ValidationRulesCollection.ScriptValidationRules));
          break;

        default:
          throw new NotImplementedException("Validation rule group '" + itemGroup.ToString() + "' not handled");
      }

      // The message reports the final name that the uniqueness loop settled on.
      MessageHandler.SendMessage("New validation rule added: " + newItem.Name);
    }

    /// <summary>
    /// Puts the selected rule on the clipboard; any failure is shown as a popup with the rule's
    /// name and not passed on.
    /// </summary>
    private void CopyItem()
    {
      try
      {
        if (SelectedItem != null)
        {
          // StoreItems runs before the clipboard call and UnStoreItems after it, so the stored
          // state exists only while the rule is being put on the clipboard.
          SelectedItem.Item.StoreItems(); // Store profile only for this object
          // The format key joins the group name and the running assembly version, so a paste only
          // finds data copied from the same group and version; with no version the key is just the
          // group name.
          Clipboard.SetData(itemGroup.ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString(), SelectedItem.Item);
          SelectedItem.Item.UnStoreItems();
        }
      }
      catch (Exception ex)
      {
        MessageHandler.SendPopupError(string.Format(Properties.Resources.Message_Error_ValidationRuleCopy_Title, SelectedItem.Name), ex.Message);
      }
    }

    /// <summary>
    /// Uses the same key as CopyItem and decides whether the Paste menu entry is enabled.
    /// </summary>
    private bool CanPasteItem { get { return Clipboard.ContainsData(itemGroup.ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString()); } }

    /// <summary>
    /// The logic value is passed to UpdateFromStored and UpdateAllIds, and it is also named in the
    /// message sent when the paste is done.
    /// </summary>
    private void PasteItem(RulePasteLogic logic)
    {
      // Holds the name as copied, for the error popup; it stays empty if the paste fails before
      // the name is read.
      string newItemName = "";

      try
      {
        if (CanPasteItem)
        {
          ValidationRuleBase newItem = null;
          switch (itemGroup)
          {
            case ItemGroups.Regex:
              // The as cast yields null if the clipboard object is not of the group's rule type,
              // and the Name read below then throws into the catch, which shows the popup.
              newItem = Clipboard.GetData(itemGroup.ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString()) as ValidationRuleRegex;
              break;

            case ItemGroups.List:
              newItem = Clipboard.GetData(itemGroup.ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString()) as ValidationRuleList;
              break;

            case ItemGroups.Database:
              newItem = Clipboard.GetData(itemGroup.ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString()) as ValidationRuleLookup;
              break;

            case ItemGroups.Simple:
              newItem = Clipboard.GetData(itemGroup.ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString()) as ValidationRuleSimple;
              break;

            case ItemGroups.Date:
              newItem = Clipboard.GetData(itemGroup.ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString()) as ValidationRuleDate;
              break;

            case ItemGroups.Function:
              newItem = Clipboard.GetData(itemGroup.ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString()) as ValidationRuleFunction;
              break;

            case ItemGroups.Script:
              newItem = Clipboard.GetData(itemGroup.ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString()) as ValidationRuleScript;
              break;

            case ItemGroups.Invoice:
              newItem = Clipboard.GetData(itemGroup.ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString()) as ValidationRuleInvoice;
              break;

            default:
              throw new NotImplementedException("Validationrule group '" + itemGroup.ToString() + "' not handled");
          }

          // is there an item with the same name?
          int newItemNr = 1;
          // Name conflicts are checked only inside this group, ignoring case, unlike AddItem,
          // which checks every group.
          string pasteName = newItem.Name;
          newItemName = pasteName;
          // Each check reads Items and so rebuilds the view collection; a second "Amount" becomes
          // "Amount_1", then "Amount_2" if that is also taken.
          while (Items.Any(p => p.Name.Equals(pasteName, StringComparison.OrdinalIgnoreCase)))
            pasteName = newItem.Name + "_" + newItemNr++.ToString();

          // set new id
          newItem.Name = pasteName;
          // A fresh id keeps the pasted rule apart from the rule it was copied from.
          newItem.Id = Guid.NewGuid();

          // Correct the connections
          Global.UpdatedStoredIds = new Dictionary<Guid, Guid>();
          // Starts with an empty id map, so mappings left from an earlier paste are not reused.
          newItem.UpdateFromStored(logic);
          newItem.UnStoreItems();

          // Add the item to the list
          switch (itemGroup)
          {
            case ItemGroups.Regex:
              Items.Add(new ValidationRuleViewModel(this, newItem, "Regex Validation Rules", "", ValidationRulesCollection.RegexValidationRules));
              break;

            case ItemGroups.List:
              Items.Add(new ValidationRuleViewModel(this, newItem, "Dictionary Validation Rules", "", ValidationRulesCollection.ListValidationRules));
              break;

            case ItemGroups.Database:
              Items.Add(new ValidationRuleViewModel(this, newItem, "Database Validation Rules", "", ValidationRulesCollection.LookupValidationRules));
              break;

            case ItemGroups.Simple:
              Items.Add(new ValidationRuleViewModel(this, newItem, "Standard Validation Rules", "", ValidationRulesCollection.SimpleValidationRules));
              break;

            case ItemGroups.Date:
              Items.Add(new ValidationRuleViewModel(this, newItem, "Date Validation Rules", "", ValidationRulesCollection.DateValidationRules));
              break;

            case ItemGroups.Function:
              Items.Add(new ValidationRuleViewModel(this, newItem, "Function Validation Rules", "", ValidationRulesCollection.FunctionValidationRules));
              break;

            case ItemGroups.Script:
              Items.Add(new ValidationRuleViewModel(this, newItem, "Script Validation Rules", "", ValidationRulesCollection.ScriptValidationRules));
              break;

            case ItemGroups.Invoice:
              Items.Add(new ValidationRuleViewModel(this, newItem, "Invoice Validation Rules", "", ValidationRulesCollection.InvoiceValidationRules));
              break;

            default:
              throw new NotImplementedException("Validation rule group '" + itemGroup.ToString() + "' not handled");
          }

          // Update all settings
          CEBaseSettings.UpdateAllIds(logic);

          // send message
          MessageHandler.SendMessage("Validation rule '" + newItem.Name + "' pasted as " + logic.ToString());
        }
      }
      catch (Exception ex)
      {
        // The popup names the rule as it was copied, not any suffixed name.
        MessageHandler.SendPopupError(string.Format(Properties.Resources.Message_Error_ValidationRulePaste_Title, newItemName), ex.Message);
      }
      finally
      {
        // Clears the map on success and on failure, so it exists only during a paste.
        Global.UpdatedStoredIds = null;
      }
    }

    /// <summary>
    /// Uses the field and not the Items getter, so the selected view model is removed without a
    /// rebuild first; the CollectionChanged handler then deletes the rule from its backing list.
    /// </summary>
    private void RemoveItem()
    {

      if (SelectedItem != null)
      {
        items.Remove(SelectedItem);
        MessageHandler.SendMessage("Validation rule Removed");
      }
    }

    #endregion

    /// <summary>
    /// The parameter named items shadows the field; it is the backing rule list, and each view
    /// model gets it as its Items.
    /// </summary>
    protected virtual List<ValidationRuleViewModel> GenerateItemsList(List<ValidationRuleBase> items, string typeDesc)
    {
      List<ValidationRuleViewModel> result = new List<ValidationRuleViewModel>();

      string linkedTo = "";
      // Sorting by name sets the tree order, which can differ from the order of the backing list.
      foreach (ValidationRuleBase item in items.OrderBy(p => p.Name)) // Order the validaitons by name
      {
        // Builds a list of every profile and locator that points at the rule's id; an empty result
        // is what lets the menu enable Remove.
        linkedTo = "";
        // Create look
        foreach (var linkedItem in ProfilesCollection.ValidationSettingsProfiles.Where(x => x.HasValidationRuleId(item.Id)))
          linkedTo += (linkedTo.Equals("") ? "" : " ; ") + "Validation[" + linkedItem.Name + "]";
        foreach (var linkedItem in ProfilesCollection.ClassificationSettingsProfiles.Where(x => x.HasValidationRuleId(item.Id)))
          linkedTo += (linkedTo.Equals("") ? "" : " ; ") + "Classification[" + linkedItem.Name + "]";
        foreach (var linkedItem in ProfilesCollection.FlowConditionSettingsProfiles.Where(x => x.HasValidationRuleId(item.Id)))
          linkedTo += (linkedTo.Equals("") ? "" : " ; ") + "Condition[" + linkedItem.Name + "]";
        // Locators are labelled with their locator type in place of a fixed word.
        foreach (var linkedItem in LocatorsCollection.AllItems.Where(x => x.HasValidationRuleId(item.Id)))
          linkedTo += (linkedTo.Equals("") ? "" : " ; ") + linkedItem.LocatorType.ToString() + "[" + linkedItem.Name + "]";

        result.Add(new ValidationRuleViewModel(this, item, typeDesc, linkedTo, items));
      }

      return result;
    }

    /// <summary>
    /// Points every reference to the selected rule at newId in all profile kinds and locators, then
    /// rebuilds so that the link texts are recomputed; the selected rule is kept.
    /// </summary>
    protected virtual void ReplaceProfile(Guid newId)
    {
      // Requires a selection; the menu only enables Replace by when one exists.
      Guid oldId = SelectedItem.Id;

      // Update all related profiles
      ProfilesCollection.ValidationSettingsProfiles.ForEach(p => p.ReplaceValidationRuleId(oldId, newId));
      ProfilesCollection.ClassificationSettingsProfiles.ForEach(p => p.ReplaceValidationRuleId(oldId, newId));
      ProfilesCollection.FlowConditionSettingsProfiles.ForEach(p => p.ReplaceValidationRuleId(oldId, newId));
      LocatorsCollection.AllItems.ForEach(p => p.ReplaceValidationRuleId(oldId, newId));

      // Refresh the collection
      RefreshCollection();
    }


    /// <summary>
    /// Rebuilt from scratch on each call, so the enabled states match the selection and mode at the
    /// moment the menu is composed.
    /// </summary>
    public override void ComposeContextMenu()
    {
      ContextMenuItems.Clear();

      // Outside advanced mode, edit, add and remove are disabled for script rules only.
      ContextMenuItems.Add(new ContextMenuItem("EDIT", Properties.Resources.ContextMenu_Edit, RunContextCommand, SelectedItem != null && (MainSettings.IsAdvancedMode || itemGroup != ItemGroups.Script), "/SolveRia;component/Images/a.edit.png"));
      ContextMenuItems.Add(new ContextMenuItem(true));
      ContextMenuItems.Add(new ContextMenuItem("ADD", Properties.Resources.ContextMenu_Add, RunContextCommand, MainSettings.IsAdvancedMode || itemGroup != ItemGroups.Script, "/SolveRia;component/Images/a.plus.png"));
      // Remove also requires an empty link text, so rules still used by a profile or locator can't
      // be deleted.
      ContextMenuItems.Add(new ContextMenuItem("REMOVE", Properties.Resources.ContextMenu_Remove, RunContextCommand, SelectedItem != null && selectedItem.LinkedTo.Length == 0 && (MainSettings.IsAdvancedMode || itemGroup != ItemGroups.Script), "/SolveRia;component/Images/a.cancel.png"));
      ContextMenuItems.Add(new ContextMenuItem(true));
      // Copy and paste are available only in advanced mode; Paste also needs matching clipboard
      // data.
      ContextMenuItems.Add(new ContextMenuItem("COPY", Properties.Resources.ContextMenu_Copy, RunContextCommand, MainSettings.IsAdvancedMode && SelectedItem != null, "/SolveRia;component/Images/a.copy.png"));
      ContextMenuItem pasteItem = new ContextMenuItem("PASTE", Properties.Resources.ContextMenu_Paste, RunContextCommand, MainSettings.IsAdvancedMode && CanPasteItem, "/SolveRia;component/Images/a.paste.png");
      // The sub-entries are always enabled; whether they can be reached depends on the Paste entry
      // itself.
      pasteItem.SubItems.Add(new ContextMenuItem("PASTEOVERWRITE", Properties.Resources.ContextMenu_Overwrite, RunContextCommand, true, "/SolveRia;component/Images/a.paste.png"));
      pasteItem.SubItems.Add(new ContextMenuItem("PASTEDUPLICATE", Properties.Resources.ContextMenu_Duplicate, RunContextCommand, true, "/SolveRia;component/Images/a.paste.png"));
      pasteItem.SubItems.Add(new ContextMenuItem("PASTEKEEP", Properties.Resources.ContextMenu_Keep, RunContextCommand, true, "/SolveRia;component/Images/a.paste.png"));
      ContextMenuItems.Add(pasteItem);

      ContextMenuItems.Add(new ContextMenuItem(true));
      // Has no command of its own and is enabled only for a linked rule whose backing list is not
      // empty.
      ContextMenuItem replaceItem = new ContextMenuItem("REPLACEBY", Properties.Resources.ContextMenu_ReplaceBy, null, SelectedItem != null && selectedItem.LinkedTo.Length>0 && selectedItem.Items.Count>0);
      if (SelectedItem != null)
      {
        // Offers every other rule in the same backing list, with a command string made of
        // "REPLACEBY" followed by the target's id.
        foreach (var item in selectedItem.Items)
          if (item != selectedItem.Item)
            replaceItem.SubItems.Add(new ContextMenuItem("REPLACEBY" + item.Id.ToString(), item.Name, RunContextCommand, true));
      }
      ContextMenuItems.Add(replaceItem);
    }

    /// <summary>
    /// Command strings are matched without case because both the switch and the prefix test use the
    /// upper-case form.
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
          PasteItem(RulePasteLogic.Keep);
          break;

        case "REMOVE":
          RemoveItem();
          break;

        // Refreshes after editing so that a changed name or link is shown, with the list sorted
        // again.
        case "EDIT":
          SelectedItem.EditItem();
          RefreshCollection();
          break;
      }

      // Replace commands are not in the switch; they are recognised only by their prefix.
      if (param.ToUpper().StartsWith("REPLACEBY"))
      {
        // Removing the prefix leaves the id in upper-case hex, which Guid.Parse accepts:
        // "REPLACEBY3f2a…" gives the Guid 3F2A….
        Guid newId = Guid.Parse(param.ToUpper().Replace("REPLACEBY", ""));
        ReplaceProfile(newId);
      }
    }
  }
}
