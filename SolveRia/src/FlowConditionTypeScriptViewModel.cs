/*
 * Decides whether a flow condition's script can be removed by counting how many activities use the
 * same script class. The count covers this workflow and every other workflow profile.
 */
using System.Linq;
using CEActCondition.Settings;
using CECommon.Interfaces;
using CECommon.Settings;

namespace SolveRia
{
  public class FlowConditionTypeScriptViewModel : ActivityProcessTypeScriptViewModel
  {
    public FlowConditionTypeScriptViewModel(CECommonUI.TreeViewItemViewModel parent, ActivityProcessTypeScript type)
      : base(parent, type, "FlowConditions", "SampleFlowCondition")
    {
    }

    #region | Overrides |
    public override bool CanRemoveScript
    {
      get
      {
        // Without a script class, or without a workflow, removal is refused.
        if (string.IsNullOrWhiteSpace(Settings.ScriptClass)) { return false; }
        var wf = (Parent as FlowConditionRouteViewModel).Workflow; var cnt = 0;
        if (wf == null) { return false; }
        foreach (var act in wf.Activities) { cnt += act.HasScriptCnt(Settings.ScriptClass); }
        foreach (var otherWf in CEImport.Settings.ProfilesCollection.WorkflowProfiles.Where(p => !p.Id.Equals(wf.Id)))
        {
          foreach (var act in ((CEImport.Settings.Workflow)otherWf).Activities) { cnt += act.HasScriptCnt(Settings.ScriptClass); }
          // Scanning of other profiles stops as soon as the count passes one. For example, one use
          // here and one in another profile gives 2 and returns false.
          if (cnt > 1) { return false; }
        }
        if (cnt > 1) { return false; }
        return true;
      }
    }
    #endregion
  }
}
