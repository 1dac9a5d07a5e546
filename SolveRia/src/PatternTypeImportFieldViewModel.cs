/*
 * Binds the FieldName of a PatternTypeImportField, writing each edit to the settings object,
 * raising a change notice and refreshing the parent view.
 */
using CECommon;
using CECommonUI;
using VeltaRio.Settings;
using CEImport.Settings;
using System;

namespace SolveRia
{
    public class PatternTypeImportFieldViewModel : PatternTypeSimpleViewModel
    {
        public PatternTypeImportFieldViewModel(TreeViewItemViewModel parent, PatternTypeSimple patternType)
            : base(parent, patternType)
        {
        }

        /// <summary>
        /// Null when the wrapped pattern type is not a PatternTypeImportField.
        /// </summary>
        public PatternTypeImportField PatternType
        {
            get { return base.PatternType as PatternTypeImportField; }
        }

        public String FieldName
        {
            get { return this.PatternType.FieldName; }
            set
            {
                this.PatternType.FieldName = value;
                this.OnPropertyChanged("FieldName");
                this.RefreshParentView();
            }
        }
    }
}
