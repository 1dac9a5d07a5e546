/*
 * Base for a destination picker: it holds the root items in a lazily created collection, the
 * chosen destination, and two cached commands that call SearchTree and BrowseDestination. Both
 * methods throw here, so a subclass must override them before the commands are bound. The
 * destination site url is read and written straight through the export settings' IDestination
 * object, so those settings must be non-null and have a destination set.
 */
using CECommon.Interfaces;
using System;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace CECommonUI
{
  public class BaseDestinationBrowseViewModel : TreeViewItemViewModel
  {
    IImportHelper helper;
    private string header;
    private RadObservableCollection<BaseDestinationBrowseItemViewModel> destinationTreeViewItems;
    private BaseDestinationBrowseItemViewModel selectedDestination;
    private IExportSettings baseSettings;

    private DelegateCommand browseDestinationCommand;
    private DelegateCommand searchTreeCommand;

    public virtual bool IsReadOnly { get; set; } = true;
    /// <summary>
    /// Public field behind SearchText; assigning it directly raises no change notification.
    /// </summary>
    public string searchText;

    public BaseDestinationBrowseViewModel(IExportSettings settings, 
      TreeViewItemViewModel parent, IImportHelper helper) : base(parent,false,"")
    {
      this.helper = helper;
      this.baseSettings = settings;
    }

    public IImportHelper Helper
    {
      get { return helper; }
      set {  helper = value; }
    }

    public string Header
    {
      get { return header; }
      set
      {
        header = value;
        OnPropertyChanged("Header");
      }
    }

    public RadObservableCollection<BaseDestinationBrowseItemViewModel> DestinationTreeViewItems
    {
      get
      {
        // Created on first read and reused afterwards, so bindings always see the same instance.
        if (destinationTreeViewItems == null)
        {
          destinationTreeViewItems = new RadObservableCollection<BaseDestinationBrowseItemViewModel>();
        }
        return destinationTreeViewItems;
      }
    }

    public BaseDestinationBrowseItemViewModel SelectedDestination
    {
      get { return selectedDestination; }
      set
      {
        selectedDestination = value;
        OnPropertyChanged("SelectedDestination");
        // CanSave is raised too, so a binding on an overriding CanSave is re-evaluated for the new
        // selection.
        OnPropertyChanged("CanSave");
      }
    }

    public IExportSettings BaseSettings
    {
      get { return baseSettings; }
    }

    public DelegateCommand BrowseDestinationCommand
    {
      get
      {
        if (browseDestinationCommand == null)
        {
          // Can-execute always returns true; the command is created once and cached.
          browseDestinationCommand = new DelegateCommand(p => { BrowseDestination(); }, p => { return true; });
        }
        return browseDestinationCommand;
      }
    }

    public DelegateCommand SearchTreeCommand
    {
      get
      {
        if (searchTreeCommand == null)
        {
          searchTreeCommand = new DelegateCommand(p => { SearchTree(); }, p => { return true; });
        }
        return searchTreeCommand;
      }
    }

    public string DestinationSiteUrl
    {
      get { return BaseSettings.IDestination.SiteUrl; }
      set
      {
        BaseSettings.IDestination.SiteUrl = value;
        OnPropertyChanged("DestinationSiteUrl");
      }
    }

    public string SearchText
    {
      get { return searchText; }
      set
      {
        searchText = value;
        OnPropertyChanged("SearchText");
      }
    }

    public virtual bool CanSave { get { return true; } }

    public virtual async void SearchTree()
    {
      // As an async void method, the exception surfaces on the synchronization context rather than
      // at the command's caller.
      throw new NotImplementedException("Should not be executed");
    }

    public virtual async void BrowseDestination()
    {
      throw new NotImplementedException("Should not be executed");
    }

  }

}
