/*
 * Classification variant of the script node, bound to the "Classification" script folder with
 * "SampleClassification" as its default name. It decides whether the selected script class may be
 * removed by counting its uses across the patterns of this and every other classification profile.
 */
using CECommon;
using CECommon.Settings;
using CECommonUI;
using CEActClassification.Settings;
using System.Linq;

namespace SolveRia
{
    public class ClassificationTypeScriptViewModel : ActivityProcessTypeScriptViewModel
    {
        #region Constructors
        public ClassificationTypeScriptViewModel(TreeViewItemViewModel parent, ActivityProcessTypeScript type) : base(parent, type, "Classification", "SampleClassification")
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns false when no script is chosen or when the count passes 1. Example: one use in a
        /// pattern of the current profile gives 1, so true. One more use in another profile gives
        /// 2, so false, and the loop stops at that profile.
        /// </summary>
        public override bool CanRemoveScript
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Settings.ScriptClass))
                {
                    return false;
                }

                var p = this as TreeViewItemViewModel;
                // Requires a ClassificationViewModel ancestor, since the walk has no null check.
                while (p is not ClassificationViewModel)
                {
                    p = p.Parent;
                }
                ClassificationSettings currProfile = (p as ClassificationViewModel).Settings;

                var count = 0;
                foreach (ClassificationPattern pat in currProfile.Patterns)
                {
                    count += pat.HasScript(Settings.ScriptClass);
                }
                var profileList = CEImport.Settings.ProfilesCollection.ClassificationSettingsProfiles;

                foreach (ClassificationSettings cs in profileList.Where(p => !p.Id.Equals(currProfile.Id)))
                {
                    foreach (ClassificationPattern pat in cs.Patterns)
                    {
                        count += pat.HasScript(Settings.ScriptClass);
                    }

                    if (count > 1)
                    {
                        return false;
                    }
                }

                if (count > 1)
                {
                    return false;
                }
                return true;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Makes the bound buttons re-query their can-execute predicates.
        /// </summary>
        internal void RefreshView()
        {
            EditScriptCommand.InvalidateCanExecute();
            RemoveScriptCommand.InvalidateCanExecute();
            RenameScriptCommand.InvalidateCanExecute();
        }
        #endregion
    }
}
