using System;
using CECommon.Settings;

namespace CEActCondition.Settings
{
    /// <summary>
    /// One route of a workflow condition and what decides it.
    /// </summary>
    [Serializable]
    public class FlowConditionRoute
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public FlowConditionTypes FlowConditionType { get; set; }

        /// <summary>
        /// The settings of FlowConditionType: FlowConditionTypeField or
        /// ActivityProcessTypeScript.
        /// </summary>
        public ActivityProcessType ConditionTypeObject { get; set; } = new FlowConditionTypeField();

        /// <summary>
        /// Sets the condition type with new settings of its kind.
        /// </summary>
        public void UpdateFlowConditionType(FlowConditionTypes type)
        {
            FlowConditionType = type;
            ConditionTypeObject = type == FlowConditionTypes.Script ? new ActivityProcessTypeScript() : new FlowConditionTypeField();
        }
    }
}
