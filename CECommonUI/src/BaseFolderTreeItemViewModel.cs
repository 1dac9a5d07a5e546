/*
 * Tree item for one folder at a given depth; it loads its children during construction, after the
 * folder and FolderLvl are set, and exposes the folder's field mappings for binding.
 */
using CECommon.Interfaces;
using CECommon.Structures;

namespace CECommonUI
{
  public abstract class BaseFolderTreeItemViewModel : TreeViewItemViewModel
  {
    private ICEFolder folder;
    private BaseFieldMappingsViewModel folderFieldMappingsVM;


    public BaseFolderTreeItemViewModel(bool bLazyLoadChildren, string name, TreeViewItemViewModel parent, ICEFolder folder, int folderLvl) : base(parent, bLazyLoadChildren, name)
    {
      this.folder = folder;
      FolderLvl = folderLvl;
      LoadChildren();
      Icon = "/CECommonUI;component/Images/a.folder.png";
    }

    public ICEFolder BaseFolder { get { return folder; } }

    public BaseFieldMappingsViewModel FolderFieldMappingsVM
    {
      get { return folderFieldMappingsVM; }
      set
      {
        folderFieldMappingsVM = value;
        OnPropertyChanged("FolderFieldMappingsVM");
      }
    }

    /// <summary>
    /// Depth in the folder tree; field mappings pass it to RefreshFolder when the {Name} field
    /// changes.
    /// </summary>
    public int FolderLvl { get; set; }

  }
}
