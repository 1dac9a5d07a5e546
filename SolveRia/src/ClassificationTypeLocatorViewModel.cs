/*
 * Classification variant of the locator node; it adds nothing and hands the parent and locator
 * settings to its base class.
 */
using CECommon;
using CECommon.Settings;
using CECommonUI;
using CEActClassification.Settings;
using Telerik.Windows.Controls;

namespace SolveRia
{
    public sealed class ClassificationTypeLocatorViewModel : ActivityProcessTypeLocatorViewModel
    {
        #region Constructors
        public ClassificationTypeLocatorViewModel(TreeViewItemViewModel parent, ActivityProcessTypeLocator type) : base(parent, type)
        {
        }
        #endregion
    }
}
