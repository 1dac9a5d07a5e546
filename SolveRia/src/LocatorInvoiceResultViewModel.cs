/*
 * Tree node that carries one invoice locator result, together with an empty string-to-string match
 * dictionary for callers to fill.
 */
using CECommon;
using CECommon.Interfaces;
using CECommonUI;
using System.Collections.Generic;

namespace SolveRia
{
    #region class LocatorInvoiceResultViewModel

    #region class LocatorInvoiceResultViewModel : TreeViewItemViewModel

    public class LocatorInvoiceResultViewModel : TreeViewItemViewModel
    {
        #region Constructor(s)

        #region LocatorInvoiceResultViewModel(CECommon.Interfaces.IInvoiceLocatorResult result, TreeViewItemViewModel parent)

        public LocatorInvoiceResultViewModel(CECommon.Interfaces.IInvoiceLocatorResult result, TreeViewItemViewModel parent)
            : base(parent, false)
        {
            // MatchList starts empty. Its setter is private, so it is created once here and never
            // replaced.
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
        public IInvoiceLocatorResult Result
        {
            get;
            set;
        }

        #region MatchList

        /// <summary>
        /// Callers add entries to this instance, since it is created once and the setter is
        /// private.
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
