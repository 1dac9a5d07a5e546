/*
 * Edits the origin type of a classification pattern element and offers all OriginTypes values with
 * their descriptions for selection.
 */
using CECommon;
using CECommon.Settings;
using CECommonUI;
using CEActClassification.Settings;
using System.Collections.Generic;

namespace SolveRia
{
    public class ClassificationTypeOriginViewModel : TreeViewItemViewModel
    {
        #region Constructors
        public ClassificationTypeOriginViewModel(TreeViewItemViewModel parent, ClassificationTypeOrigin type) : base(parent, false)
        {
            Settings = type;
        }
        #endregion

        #region Properties
        public ClassificationTypeOrigin Settings { get; set; }

        public OriginTypes OriginType
        {
            get
            {
                return Settings.OriginType;
            }
            set
            {
                // Only a real change is stored; it then notifies this node and asks the parent to
                // re-read its Name and ErrDesc.
                if (value != Settings.OriginType)
                {
                    Settings.OriginType = value;
                    OnPropertyChanged(nameof(OriginType));
                    Parent.OnPropertyChanged(nameof(Name));
                    Parent.OnPropertyChanged(nameof(ClassificationPatternTreeViewModel.ErrDesc));
                }
            }
        }

        /// <summary>
        /// Static, so every instance binds to the same value-and-description pairs built from the
        /// enum.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> OriginTypesList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<OriginTypes>();
            }
        }
        #endregion
    }
}
