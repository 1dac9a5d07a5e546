/*
 * Tree node that carries one NLP locator result, together with an empty match dictionary and a
 * HasSubType flag. The class is sealed and holds no logic of its own.
 */
using CECommon;
using CECommon.Interfaces;
using CECommonUI;
using System.Collections.Generic;

namespace SolveRia
{

    #region class LocatorNlpResultViewModel

    #region class LocatorNlpResultViewModel : TreeViewItemViewModel

    public sealed class LocatorNlpResultViewModel : TreeViewItemViewModel
    {
        #region Constructor(s)

        #region LocatorNlpResultViewModel(CECommon.Interfaces.INlpLocatorResult result, TreeViewItemViewModel parent)

        public LocatorNlpResultViewModel(INlpLocatorResult result, TreeViewItemViewModel parent)
            : base(parent, false)
        {
            // The result is stored as given. MatchList starts empty and, with its private setter,
            // is never swapped for another instance.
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
        public INlpLocatorResult Result
        {
            get;
            set;
        }

        #region MatchList

        public Dictionary<string, string> MatchList
        {
            get;
            private set;
        }
        #endregion

        #region HasSubType

        #region HasSubType

        /// <summary>
        /// Plain flag, false by default. Nothing in this class reads or sets it.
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
