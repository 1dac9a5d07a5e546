/*
 * Tree node that carries one function-file locator result. It also holds a string-to-string match
 * dictionary and a HasSubType flag, and does nothing beyond storing them.
 */
using CECommon;
using CECommon.Interfaces;
using CECommonUI;
using System.Collections.Generic;

namespace SolveRia
{

    #region class LocatorFunctionFileResultViewModel

    #region class LocatorFunctionFileResultViewModel : TreeViewItemViewModel

    public class LocatorFunctionFileResultViewModel : TreeViewItemViewModel
    {
        #region Constructor(s)

        #region LocatorFunctionFileResultViewModel(CECommon.Interfaces.IFunctionFileLocatorResult result, TreeViewItemViewModel parent)

        public LocatorFunctionFileResultViewModel(CECommon.Interfaces.IFunctionFileLocatorResult result, TreeViewItemViewModel parent)
            : base(parent, false)
        {
            // The result is stored as given. MatchList always starts empty, and since its setter
            // is private, callers fill this one instance.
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
        public IFunctionFileLocatorResult Result
        {
            get;
            set;
        }

        #region MatchList

        /// <summary>
        /// Created once in the constructor and never replaced, so any references to it stay valid
        /// for the node's lifetime.
        /// </summary>
        public Dictionary<string, string> MatchList
        {
            get;
            private set;
        }
        #endregion

        #region HasSubType

        #region HasSubType

        /// <summary>
        /// Plain flag, false unless a caller sets it. Nothing in this class reads it.
        /// </summary>
        public bool HasSubType
        {
            get;
            set;
        }
        #endregion

        #endregion

        #endregion
        #endregion

        #region Methods

        #endregion
    }
    #endregion

    #endregion
}
