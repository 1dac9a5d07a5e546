/*
 * Tree node that carries one mail-header locator result, together with an empty string-to-string
 * match dictionary for callers to fill.
 */
using CECommon;
using CECommon.Interfaces;
using CECommonUI;
using System.Collections.Generic;

namespace SolveRia
{
    #region class LocatorMailHeaderResultViewModel

    #region class LocatorMailHeaderResultViewModel : TreeViewItemViewModel

    public class LocatorMailHeaderResultViewModel : TreeViewItemViewModel
    {
        #region Constructor(s)

        #region LocatorMailHeaderResultViewModel(CECommon.Interfaces.IMailHeaderLocatorResult result, TreeViewItemViewModel parent)

        public LocatorMailHeaderResultViewModel(CECommon.Interfaces.IMailHeaderLocatorResult result, TreeViewItemViewModel parent)
            : base(parent, false)
        {
            // The result is stored as given. The dictionary is created here once, and its private
            // setter keeps it from being replaced.
            Result = result;
            MatchList = new Dictionary<string, string>();
        }

        #endregion

        #endregion

        #region Properties

        #region Result
        /// <summary>
        /// Gets or sets the locator result.
        /// </summary>
        /// <value>The locator result.</value>
        public IMailHeaderLocatorResult Result
        {
            get;
            set;
        }

        #region MatchList

        /// <summary>
        /// Always non-null after construction, so callers can add entries to it without a null
        /// check.
        /// </summary>
        public Dictionary<string, string> MatchList
        {
            get;
            private set;
        }
        #endregion

        #endregion
        #endregion

        #region Methods
        #endregion
    }
    #endregion

    #endregion
}
