/*
 * Edits a classification index node, which holds a string index and a step value stored on a
 * ClassificationTypeIndex. Each change that is handled also raises Name and ErrDesc notices on the
 * parent node, so its label and error text are re-read.
 */
using CECommon;
using CECommon.Settings;
using CECommonUI;
using CEActClassification.Settings;
using System;
using VeltaRio;

namespace SolveRia
{
    public class ClassificationTypeIndexViewModel : TreeViewItemViewModel
    {
        #region Constructors
        public ClassificationTypeIndexViewModel(TreeViewItemViewModel parent, ClassificationTypeIndex type) : base(parent, false)
        {
            Settings = type;
        }
        #endregion

        #region Properties
        public ClassificationTypeIndex Settings { get; set; }

        public string IndexInParent
        {
            get
            {
                return Settings.IndexInParent;
            }
            set
            {
                // Work happens only when the stored value is null or differs from the new one; an
                // equal value is ignored.
                if (Settings.IndexInParent == null || !Settings.IndexInParent.Equals(value))
                {
                    try
                    {
                        // The new index is first passed to the process-page generator with a count
                        // of 5 and the current Step. If this call throws, the assignment and its
                        // notice are skipped and the old value stays.
                        ProcessPagesGenerator.GenerateProcessPages(value, 5, Step);
                        Settings.IndexInParent = value;
                        OnPropertyChanged(nameof(IndexInParent));
                    }
                    catch (Exception) { }

                    // These parent notices run whether or not the new value was accepted.
                    Parent.OnPropertyChanged(nameof(Name));
                    Parent.OnPropertyChanged(nameof(ClassificationPatternTreeViewModel.ErrDesc));
                }
            }
        }

        public int Step
        {
            get
            {
                return Settings.Step;
            }
            set
            {
                // Only a real change is stored and announced to this node and the parent.
                if (value != Settings.Step)
                {
                    Settings.Step = value;
                    OnPropertyChanged(nameof(Step));
                    Parent.OnPropertyChanged(nameof(Name));
                    Parent.OnPropertyChanged(nameof(ClassificationPatternTreeViewModel.ErrDesc));
                }
            }
        }
        #endregion
    }
}
