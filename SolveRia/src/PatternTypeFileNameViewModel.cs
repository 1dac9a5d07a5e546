/*
 * Binds the Pattern text of a PatternTypeFileName, writing each edit to the settings object,
 * raising a change notice and refreshing the parent view.
 */
using CECommon;
using CECommonUI;
using VeltaRio.Settings;
using VeltaRio.Settings.Patterns.PatternTypes;
using System;

namespace SolveRia
{
    public class PatternTypeFileNameViewModel : PatternTypeSimpleViewModel
    {
        public PatternTypeFileNameViewModel(TreeViewItemViewModel parent, PatternTypeSimple patternType)
            : base(parent, patternType)
        {
        }

        /// <summary>
        /// Null when the wrapped pattern type is not a PatternTypeFileName.
        /// </summary>
        public PatternTypeFileName PatternType
        {
            get { return base.PatternType as PatternTypeFileName; }
        }

        public String Pattern
        {
            get { return this.PatternType.Pattern; }
            set
            {
                this.PatternType.Pattern = value;
                this.OnPropertyChanged("Pattern");
                this.RefreshParentView();
            }
        }
    }
}
