/*
 * Holds one class-locator result as a tree node under a parent, together with a HasSubType flag.
 */
using CECommon.Interfaces;
using CECommonUI;
using System.Collections.Generic;

namespace SolveRia
{
  public class LocatorClassResultViewModel: TreeViewItemViewModel
  {
    #region Constructor
    public LocatorClassResultViewModel(IClassLocatorResult result, TreeViewItemViewModel parent) : base(parent, false)
    {
      Result = result;
      MatchList = new Dictionary<string, string>();
    }

    #endregion
    public IClassLocatorResult Result { get; set; }

    /// <summary>
    /// MatchList is created empty in the constructor. Its entries can change, but the private
    /// setter keeps the dictionary itself from being replaced.
    /// </summary>
    public Dictionary<string,string> MatchList { get; private set; }

    public bool HasSubType { get; set; }


  }
}
