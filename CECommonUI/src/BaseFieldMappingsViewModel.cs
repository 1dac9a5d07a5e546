/*
 * A tree-node view model for editing a content type's field links. It keeps a list of candidate
 * fields in FieldCollection. Each read of FieldLinks merges those candidates with the content
 * type's stored links through FillFieldLinks, writes the merged list back to the content type and
 * rebuilds an observable collection for binding. Edits made to that collection are mirrored into
 * the content type's list by FieldLinks_CollectionChanged. The selected-field properties change
 * one link, raise notifications and may ask the nearest folder tree ancestor to refresh, and
 * context-menu commands look up, paste, clear or insert values into the selected field.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using CECommonUI.Gui;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Application = System.Windows.Application;

namespace CECommonUI
{
  public abstract class BaseFieldMappingsViewModel : TreeViewItemViewModel
  {
    private ICEContentType contentType;
    private string fieldsColumnHeader;
    protected RadObservableCollection<FieldLinkViewModel> fieldLinks;
    /// <summary>
    /// Starts empty rather than null, so FieldCollectionKV can add names even when the constructor
    /// got no content type.
    /// </summary>
    private List<FieldLinkViewModel> fieldCollection = new List<FieldLinkViewModel>();
    private FieldLinkViewModel selectedField;


    public BaseFieldMappingsViewModel(ICEContentType contentType, TreeViewItemViewModel parent)
      : base(parent, false, "Field Mappings")
    {

      this.contentType = contentType;

      if (this.contentType != null)
      {
        fieldCollection = contentType.FieldLinks.Select(p => new FieldLinkViewModel(p)).ToList();
      }


      fieldsColumnHeader = "Export fields";


    }
    /// <summary>
    /// Leaves the content type null, so Name returns "" and FieldLinks returns an empty collection
    /// until BaseContentType is set.
    /// </summary>
    public BaseFieldMappingsViewModel()
    {}

    /// <summary>
    /// Only the first item of NewItems or OldItems is handled. For Add, the link is removed from
    /// the content type's list and reinserted at its index in the observable collection: with
    /// [A,B,C] and B added at index 1, the stored B ends up at index 1. Reset is ignored, so the
    /// Clear done in the FieldLinks getter leaves the stored list alone. Any other action, such as
    /// Move or Replace, throws.
    /// </summary>
    public void FieldLinks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      int i;
      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Add:
          i = fieldLinks.IndexOf((FieldLinkViewModel)e.NewItems[0]);
          BaseContentType.FieldLinks.Remove(((FieldLinkViewModel)e.NewItems[0]).Link);
          BaseContentType.FieldLinks.Insert(i, ((FieldLinkViewModel)e.NewItems[0]).Link);
          break;
        case NotifyCollectionChangedAction.Remove:
          BaseContentType.FieldLinks.Remove(((FieldLinkViewModel)e.OldItems[0]).Link);
          break;
        case NotifyCollectionChangedAction.Reset:
          break;
        default:
          throw new Exception("Unhandled mailusers observablecollection action: " + e.Action.ToString());
      }
    }

    public string Name
    {
        get
        {
            return (contentType != null)? contentType.Name : "";
        }
        set
        {
            if (contentType != null)
            {
                contentType.Name = value;
            }
        }
    }

    public string FieldsColumnHeader
    {
      get { return fieldsColumnHeader; }
      set
      {
        if (!fieldsColumnHeader.Equals(value))
        {
          fieldsColumnHeader = value;
          OnPropertyChanged("FieldsColumnHeader");
        }
      }
    }

    public ICEContentType BaseContentType
    {
      get
      {
        return contentType;
      }
      set
      {
        // Null and the same instance are ignored. Otherwise FieldCollection is rebuilt from the
        // new links, dropping any names added earlier through FieldCollectionKV.
        if (value != null && contentType != value)
        {
          contentType = value;
          FieldCollection = contentType.FieldLinks.Select(
            p => new FieldLinkViewModel(p)).ToList();
          // Makes bindings re-read FieldLinks, whose getter performs the merge for the new content
          // type.
          OnPropertyChanged("FieldLinks");
          
        }

      }
    }

    /// <summary>
    /// The getter does real work on every read. It creates and subscribes the collection once, then
    /// replaces the content type's links with the merged FillFieldLinks result and refills the
    /// collection from them.
    /// </summary>
    public virtual RadObservableCollection<FieldLinkViewModel> FieldLinks
    {
      get
      {
        if (fieldLinks == null)
        {

          fieldLinks = new RadObservableCollection<FieldLinkViewModel>();
          fieldLinks.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(FieldLinks_CollectionChanged);
        }
        if (contentType != null)
        {
          contentType.FieldLinks = FillFieldLinks().Select(p => p.Link).ToList();
          // Notifications are suspended around Clear and the per-item Adds, so listeners are not
          // told about each item of the rebuild.
          fieldLinks.SuspendNotifications();
          fieldLinks.Clear();
          foreach (FieldLink fl in contentType.FieldLinks)
          {
            fieldLinks.Add(new FieldLinkViewModel(fl));
          }

          fieldLinks.ResumeNotifications();
        }

        return fieldLinks;
      }

    }

    public virtual List<FieldLinkViewModel> FieldCollection
    {
      get { return fieldCollection; }
      set { fieldCollection = value; }
    }

    /// <summary>
    /// Write-only. Each name not already present, compared case-sensitively, becomes a new link
    /// with an empty value; a name repeated in the input is added once, because the check sees
    /// earlier additions.
    /// </summary>
    public List<string> FieldCollectionKV { set {
        if (value != null)
        {
          foreach (string item in value)
          {
            if (!fieldCollection.Any(p => p.Name.Equals(item)))
            {
              fieldCollection.Add(new FieldLinkViewModel(new FieldLink(item, "")));
            }
            
          }
        }

      } }

    public IEnumerable<KeyValuePair<string, string>> MessageFieldsList
    {
      get
      {
        return EnumHelper.GetAllValuesAndDescriptions<CEFieldsImportMessageArchive>();
      }
    }

    public IEnumerable<KeyValuePair<string, string>> ArchivingFieldsList
    {
      get
      {
        return EnumHelper.GetAllValuesAndDescriptions<CEFieldsArchivingValues>();
      }
    }

    public virtual FieldLinkViewModel SelectedField
    {
      get { return selectedField; }
      set
      {
        selectedField = value;
        OnPropertyChanged("SelectedField");
        OnPropertyChanged("SelectedFieldValue");
      }
    }

    public string SelectedFieldValue
    {
      get { return selectedField != null ? selectedField.Value : ""; }
      set
      {
        // Only a real change assigns, notifies and runs OnFolderChanged.
        if (selectedField != null && !selectedField.Value.Equals(value))
        {
          selectedField.Value = value;
          OnPropertyChanged("SelectedFieldValue");
          OnPropertyChanged("SelectedField");
          OnFolderChanged();
        }
      }
    }

    public string SelectedFieldName
    {
      get { return selectedField != null ? selectedField.Name : ""; }
      set
      {
        if (selectedField != null && !selectedField.Name.Equals(value))
        {
          selectedField.Name = value;
          OnPropertyChanged("SelectedFieldName");
          OnPropertyChanged("SelectedField");
          OnFolderChanged();
        }
      }
    }

    public InputFieldType SelectedInputFieldType
    {
      get;
      set;
    }

    /// <summary>
    /// For each candidate, every stored link whose name matches ignoring case gets the candidate's
    /// label, type and max length and is added. Two matching stored links would give two entries.
    /// An unmatched candidate becomes a new link with its own name and value. Stored links matching
    /// no candidate are dropped. Example: candidates [Title, Date] and stored [title="x"] give
    /// [title="x" with Title's label, new Date]. Stored links pass through unchanged only when
    /// FieldCollection is null.
    /// </summary>
    protected virtual List<FieldLinkViewModel> FillFieldLinks()
    {
      List<FieldLinkViewModel> result = new List<FieldLinkViewModel>();
      if (FieldCollection != null)
      {

        bool bFound = false;
        foreach (FieldLinkViewModel flvm in FieldCollection)
        {
          bFound = false;
          foreach (FieldLink fli in BaseContentType.FieldLinks)
          {
            if (fli.Name.ToLower().Equals(flvm.Name.ToLower()))
            {
              fli.Label = flvm.Label;
              fli.Type = flvm.Type;
              fli.MaxLength = flvm.MaxLength;
              result.Add(new FieldLinkViewModel(fli));
              bFound = true;
            }
          }
          if (!bFound)
          {
            result.Add(new FieldLinkViewModel(new FieldLink(flvm.Name, flvm.Value)
            {
              Label = flvm.Label,
              Type = flvm.Type,
              MaxLength = flvm.MaxLength
            }));
          }


        }
      }
      else if (BaseContentType != null)
      {
        foreach (FieldLink flVM in BaseContentType.FieldLinks)
        {
          result.Add(new FieldLinkViewModel(flVM));
        }

      }
      return result;
    }

    /// <summary>
    /// Climbs the Parent chain to the nearest BaseFolderTreeViewModel. It refreshes only when the
    /// selected field's name is exactly "{Name}", passing the FolderLvl of the direct Parent, which
    /// must be a BaseFolderTreeItemViewModel.
    /// </summary>
    protected void OnFolderChanged()
    {
      TreeViewItemViewModel parent = this;
      while (!(parent is BaseFolderTreeViewModel) && parent != null)
      {
        parent = parent.Parent;
      }
      if (parent is BaseFolderTreeViewModel && selectedField.Name.Equals("{Name}"))
      {
        (parent as BaseFolderTreeViewModel).RefreshFolder((Parent as BaseFolderTreeItemViewModel).FolderLvl);

      }
    }




    public enum InputFieldType
    {
      TextBox,
      DataRow
    }

    public virtual List<ResultRow> ExecuteLookup(Dictionary<string, string> searches)
    {
      throw new NotImplementedException();
    }

    public override void ComposeContextMenu()
    {
      ComposeContextMenuFields(true, true, false, false);

      // Lookup is offered only for a selected DataRow field.
      if (SelectedField?.Type == FieldLink.Types.DataRow)
      {
        ContextMenuItem itemLookup = new ContextMenuItem("Lookup", "Lookup", RunContextCommand, true);

        ContextMenuItems.Add(itemLookup);
      }

    }

    protected virtual List<GridHeader> GenerateLookupFields()
    {
      return null;
    }



    /// <summary>
    /// LOOKUP and PASTE are matched after upper-casing, while "Remove" in the default branch is
    /// matched case-sensitively.
    /// </summary>
    protected override void RunContext(string param)
    {
      if (!string.IsNullOrEmpty(param))
      {
        switch (param.ToUpper())
        {
          case "LOOKUP":

            List<GridHeader> gridHeaders = GenerateLookupFields();

            // The capacity comes from the header count; after OK, the first entry of the dialog's
            // Results becomes the selected field's value.
            List<string> gridResult = new List<string>(gridHeaders.Count);

            FieldLookupDialogViewModel fldvm =
                    new FieldLookupDialogViewModel(gridHeaders, gridResult, (p) => { return ExecuteLookup(p); }, "Lookup Dialog");

            FieldLookupDialog dialog =
                   new FieldLookupDialog(fldvm)
                   {
                     Owner =
                   Application.Current.Windows.OfType<Window>().SingleOrDefault(x => x.IsActive)
                   };


            dialog.ShowDialog();
            if (dialog.DialogResult.GetValueOrDefault())
            {
              SelectedField.Value = fldvm.Results[0];
              OnPropertyChanged("FieldLinks");
            }
            break;
          case "PASTE":
            string clipboardContent = Clipboard.GetText();
            // Assigning through SelectedFieldValue rather than the field raises the notifications
            // and the folder refresh check.
            this.SelectedFieldValue = AddValueToField(clipboardContent);
            break;
          default:
            if (param.Equals("Remove") && SelectedField != null)
            {
              SelectedField.Value = "";
              OnPropertyChanged("FieldLinks");
            }
            else if (!string.IsNullOrEmpty(param))
            {

              if (SelectedField != null)
              {
                // Any other command is treated as a field token. The greedy pattern cuts
                // everything from "FIELDS" up to the last "{", so "FIELDS>Mail>{Subject}" becomes
                // "{Subject}".
                string cleanParam = Regex.Replace(param, "FIELDS.*{", "{");
                // In TextBox mode the token goes through AddValueToField. Otherwise it replaces
                // the value outright, and FieldLinks is re-announced so bindings re-read the
                // merged list.
                if (SelectedInputFieldType == InputFieldType.TextBox)
                {
                  SelectedFieldValue = AddValueToField(cleanParam);
                }
                else
                {
                  SelectedFieldValue = cleanParam;
                  OnPropertyChanged("FieldLinks");
                }
              }
            }
            break;
        }
      }
    }
  }
}
