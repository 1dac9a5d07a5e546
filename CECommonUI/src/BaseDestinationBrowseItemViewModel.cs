/*
 * Wraps one browsable destination TreeNode as a tree item, choosing its icon from the node's
 * container type and keeping the import helper and export settings that child view models read
 * through its properties. LoadSubFolders builds the node's browse address and hands the helper a
 * fresh cancellation token.
 */
using System;
using CECommon.Interfaces;
using CECommon.Structures;
using System.Threading;

namespace CECommonUI
{
  public abstract class BaseDestinationBrowseItemViewModel : TreeViewItemViewModel
  {
    private TreeNode node;
    private IImportHelper helper;
    private IExportSettings settings;
    private CancellationTokenSource cts;

    public BaseDestinationBrowseItemViewModel(bool bLazyLoadChildren, string name,
      TreeViewItemViewModel parent, TreeNode node, IImportHelper helper, 
      IExportSettings settings): base(parent, bLazyLoadChildren, name)
    {
      this.helper = helper;
      this.settings = settings;
      IsLoadOnDemand = bLazyLoadChildren;
      this.node = node;
      // Folders and mail folders show the folder image; every other container type falls back to
      // the template image.
      switch (node.ContainerType)
      {
        case TreeNode.ContainerTypes.Folder:
        case TreeNode.ContainerTypes.MailFolder:
         Icon = "/CECommonUI;component/Images/a.folder.png";
          break;
        default:
          Icon = "/CECommonUI;component/Images/a.template.png";
          break;
      }
    }

    public TreeNode Node
    {
      get { return node; }
    }

    public IImportHelper Helper
    {
      get { return helper; }
    }

    public bool IsLoadOnDemand { get; set; }

    public IExportSettings Settings
    {
      get { return settings; }
    }


    public void LoadSubFolders()
    {
      // Built before the try, so an invalid base or relative url throws to the caller instead of
      // being reported as a browse error.
      Uri browseUri = new Uri(node.ServerUri, node.ServerRelativeUrl);
      try
      {
        cts = new CancellationTokenSource();
        helper.CancellationToken=cts.Token;
      }

      catch (OperationCanceledException)
      {
        MessageHandler.SendMessage("Task cancelled");
      }
      catch (Exception ex)
      {
        MessageHandler.SendError(string.Format("Error browsing {0} : {1}", 
          browseUri.ToString(), ex.Message));
      }
      finally
      {
        // The token source is disposed as the method returns, whichever path was taken.
        cts.Dispose();
      }
  
    }

  }

}
