/*
 * Wraps one ZoneSelectionField for editing. Both confidence bounds, the initial description and
 * the two extrapolation flags read and write straight through to the field object, so edits reach
 * the settings at once. Each setter raises change notification only when the value really differs.
 * IsApplicable is the one value stored in the wrapper instead of on the field, and Name is taken
 * from the field.
 */
using CECommonUI;
using CEActZoneSelection.Settings;

namespace SolveRia
{
    public class ZoneSelectionFieldViewModel : TreeViewItemViewModel  
    {
        /// <summary>
        /// Lives only on this wrapper; it is not written to the wrapped field.
        /// </summary>
        bool isApplicable;

        public ZoneSelectionFieldViewModel(ZoneSelectionField field, ZoneSelectionSettings settings, TreeViewItemViewModel parent) :
            base(parent, false)
        {
            Field = field;
            Settings = settings;
        }

        public ZoneSelectionField Field { get; set; }

        public ZoneSelectionSettings Settings { get; set; }

        public override string Name { get { return Field.Name; } }

        /// <summary>
        /// Stored without range checks; how the upper and lower bounds relate is left to callers.
        /// </summary>
        public int ValidConfidenceUpper
        {
            get
            {
                return Field.ValidConfidenceUpper;
            }
            set
            {
                // Writing back an equal value, such as a binding refresh, raises no notification.
                if (Field.ValidConfidenceUpper != value)
                {
                    Field.ValidConfidenceUpper = value;
                    OnPropertyChanged("ValidConfidenceUpper");
                }
            }
        }

        public int ValidConfidenceLower
        {
            get
            {
                return Field.ValidConfidenceLower;
            }
            set
            {
                if (Field.ValidConfidenceLower != value)
                {
                    Field.ValidConfidenceLower = value;
                    OnPropertyChanged("ValidConfidenceLower");
                }
            }
        }

        /// <summary>
        /// Plain string pass-through; null and empty are stored as given.
        /// </summary>
        public string InitialDescriptionValue
        {
            get
            {
                return Field.InitialDescriptionValue;
            }
            set
            {
                if (Field.InitialDescriptionValue != value)
                {
                    Field.InitialDescriptionValue = value;
                    OnPropertyChanged("InitialDescriptionValue");
                }
            }
        }

        /// <summary>
        /// Independent of IsExtrapolateParts here; setting one flag never changes the other.
        /// </summary>
        public bool IsExtrapolateFull
        {
            get
            {
                return Field.IsExtrapolateFull;
            }
            set
            {
                if (Field.IsExtrapolateFull != value)
                {
                    Field.IsExtrapolateFull = value;
                    OnPropertyChanged("IsExtrapolateFull");
                }
            }
        }

        public bool IsExtrapolateParts
        {
            get
            {
                return Field.IsExtrapolateParts;
            }
            set
            {
                if (Field.IsExtrapolateParts != value)
                {
                    Field.IsExtrapolateParts = value;
                    OnPropertyChanged("IsExtrapolateParts");
                }
            }
        }

        public bool IsApplicable
        {
            get
            {
                return isApplicable;
            }
            set
            {
                // Compared before writing, so repeatedly marking a field applicable raises the
                // change only once.
                if (isApplicable != value)
                {
                    isApplicable = value;
                    OnPropertyChanged("IsApplicable");
                }
            }
        }
    }
}
