/*
 * Lets the user pick the document content type for an export and keeps the saved type in the
 * export settings in step with the loaded types. Assigning ContentTypes adds a {Name} link to any
 * type lacking one, then swaps the saved type for its loaded counterpart, carrying saved link
 * values across by case-insensitive name. Selecting another type moves the current values onto it
 * the same way. Both paths push the chosen type into DocumentFieldMappingsVM, which must be
 * assigned before either runs with a match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using Telerik.Windows.Controls;

namespace CECommonUI
{
  public abstract class BaseDocumentSettingsViewModel : TreeViewItemViewModel
  {
    private BaseFieldMappingsViewModel documentFieldMappingsVM;
    private List<ICEContentType> contentTypes;
    private IExportSettings settings;

    public BaseDocumentSettingsViewModel(List<ICEContentType> contentTypes, TreeViewItemViewModel parent,  IExportSettings settings)
      : base(parent, false, "WebDav Settings")
    {
      this.settings = settings;

      this.contentTypes = contentTypes;
    }

    public BaseFieldMappingsViewModel DocumentFieldMappingsVM
    {
      get { return documentFieldMappingsVM; }
      set
      {
        documentFieldMappingsVM = value;
        OnPropertyChanged("DocumentFieldMappingsVM");
      }
    }

    public IExportSettings Settings { get { return settings; } }

    public List<ICEContentType> ContentTypes
    {
      get { return contentTypes; }
      set
      {
        contentTypes = value;
        // A type without a {Name} link gets one inserted at index 0, so that field comes first.
        foreach (ICEContentType type in ContentTypes)
        {
          if (!type.FieldLinks.Exists(p => p.Name.Equals("{Name}")))
          {
            FieldLink link = new FieldLink("{Name}", "");
            link.IsRequired = true;
            link.IsMapped = false;
            type.FieldLinks.Insert(0,new FieldLink(link.Name,link.Value));
          }

        }

        if (Settings.DocumentContentType != null)
        {
          // The match ignores case: a saved 'Invoice' finds a loaded 'invoice', whose links then
          // receive the saved values.
          if (ContentTypes.Any(p => p.Name.Equals(Settings.DocumentContentType.Name, StringComparison.InvariantCultureIgnoreCase)))
          {
            ICEContentType contentType = null;
            // With an empty saved name, the first loaded type is used instead of a search by name.
            if(!string.IsNullOrEmpty(Settings.DocumentContentType.Name))
            {
              contentType = ContentTypes.First(p => p.Name.ToLower().Equals(Settings.DocumentContentType.Name.ToLower()));
            }
            else
            {
              contentType = ContentTypes.First();
            }
            foreach (FieldLink fl in Settings.DocumentContentType.FieldLinks)
            {
              
              // A saved link whose name has no match in the loaded type is skipped.
              if (contentType.FieldLinks.Any(p => p.Name.ToLower().Equals(fl.Name.ToLower())))
                contentType.FieldLinks.First(p => p.Name.ToLower().Equals(fl.Name.ToLower())).Value = fl.Value;
            }
            // The saved instance is replaced by the loaded one, so later edits act on the objects
            // held in ContentTypes.
            Settings.DocumentContentType = contentType;
            documentFieldMappingsVM.BaseContentType = contentType;
            OnPropertyChanged("ContentTypes");
            OnPropertyChanged("SelectedContentType");
          }
          else
          {
            // The list is still refreshed; the saved type stays in the settings as it was and an
            // error is reported.
            OnPropertyChanged("ContentTypes");
            MessageHandler.SendError(string.Format("Save document content type '{0}' cannot be found",
              Settings.DocumentContentType.Name));
          }
        }


      }
    }

    public ICEContentType SelectedContentType
    {
      get { return Settings.DocumentContentType; }
      set
      {
        if (value != null)
        {
          // Matching here is exact and case-sensitive, and types with empty names are never
          // chosen; a null or unmatched value leaves the selection unchanged but still raises the
          // notification.
          if (ContentTypes.Any(p=>!string.IsNullOrEmpty(p.Name) && p.Name.Equals(value.Name)))
          {
            ICEContentType ct = ContentTypes.First(p => !string.IsNullOrEmpty(p.Name) && p.Name.Equals(value.Name));
            // This if governs the whole foreach: values move from the previously selected type to
            // the new one only when one was set.
            if (Settings.DocumentContentType != null)
            foreach (FieldLink fl in Settings.DocumentContentType.FieldLinks)
            {
              if (ct.FieldLinks.Any(p => p.Name.ToLower().Equals(fl.Name.ToLower())))
              {
                ct.FieldLinks.First(p => p.Name.ToLower().Equals(fl.Name.ToLower())).Value = fl.Value;
              }

            }
            Settings.DocumentContentType = ct;
            documentFieldMappingsVM.BaseContentType = ct;
          
          }
        }
        OnPropertyChanged("SelectedContentType");
      }
    }
  }
}
