/*
 * Tree-view node for a condition-type activity script. It gives the base class fixed group and
 * sample names. It decides whether the script may be deleted by counting how often activities in
 * all workflow profiles use its script class.
 */
using System;
using System.Linq;
using System.Windows;
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommonUI;
using CEImport.Settings;
using CEScripting;
using SolveRia.Properties;

namespace SolveRia
{
    public class ActivityConditionTypeScriptViewModel : ActivityProcessTypeScriptViewModel
    {
        public ActivityConditionTypeScriptViewModel(TreeViewItemViewModel parent, ActivityProcessTypeScript type)
            : base(parent, type, "ActivityConditions", "SampleActivityCondition")
        {
        }
        /// <summary>
        /// True only when the script class is used by at most one activity overall. One use in the
        /// current workflow plus one in another workflow gives 2 and returns false.
        /// </summary>
        public override bool CanRemoveScript
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Settings.ScriptClass))
                    return false;
                CEImport.Settings.Workflow wf = (this.Parent as DocumentTypesDialogViewModel)!.workflow!;
                int cnt = 0;
                if (wf == null)
                    return false;
                // check current rule
                foreach (IActivityContainer a in wf.Activities)
                {
                    cnt += a.HasScriptCnt(this.Settings.ScriptClass);
                }
                // check other rules
                foreach (CEImport.Settings.Workflow wfX in ProfilesCollection.WorkflowProfiles.Where(p => !p.Id.Equals(wf.Id)))
                {
                    foreach (IActivityContainer a in wfX.Activities)
                    {
                        cnt += a.HasScriptCnt(this.Settings.ScriptClass);
                    }
                    // Stops scanning further workflows as soon as a second use is found.
                    if (cnt > 1)
                        return false;
                }
                if (cnt > 1)
                    return false;
                return true;
            }
        }
    }
}
