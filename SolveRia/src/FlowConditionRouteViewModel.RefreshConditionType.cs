using CECommon.Settings;

namespace SolveRia
{
    /// <summary>
    /// The piece of the route view model that shows the editor of the route's condition type.
    /// </summary>
    public partial class FlowConditionRouteViewModel
    {
        private void RefreshConditionType()
        {
            if (Settings.ConditionTypeObject is ActivityProcessTypeScript script)
                FlowConditionTypeVm = new FlowConditionTypeScriptViewModel(this, script);
            else
                FlowConditionTypeVm = new FlowConditionTypeFieldViewModel(this, Settings.ConditionTypeObject as ActivityProcessTypeField);
        }
    }
}
