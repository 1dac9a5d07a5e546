/*
 * Wraps one ZoneRemovalField so a tree or grid row can edit it. IsRemoveZones, IsClearField and
 * TextValue read and write straight through to the field object, so an edit lands in the settings
 * model at once. Each setter raises change notification only when the value really differs.
 * IsApplicable is the one value held in the wrapper itself, and ZoneRemovalViewModel sets it when
 * it builds its field list.
 */
using CECommonUI;
using CEActZoneRemoval.Settings;

namespace SolveRia
{
    public class ZoneRemovalFieldViewModel : TreeViewItemViewModel 
    {
        /// <summary>
        /// Kept on the wrapper, not on the field, so it lives only as long as this view model
        /// instance.
        /// </summary>
        bool isApplicable;

        public ZoneRemovalFieldViewModel(ZoneRemovalField field, ZoneRemovalSettings settings, TreeViewItemViewModel parent) : 
            base(parent, false)
        {
            Field = field;
            Settings = settings;
        }

        public ZoneRemovalField Field { get; set; }

        public ZoneRemovalSettings Settings { get; set; }

        /// <summary>
        /// The row label is the wrapped field's name, the same name the parent matches
        /// case-insensitively against extraction fields.
        /// </summary>
        public override string Name { get { return Field.Name; } }

        public bool IsRemoveZones 
        { 
            get
            {
                return Field.IsRemoveZones;
            }
            set
            {
                // Comparing first means that writing back the same value, as a binding can do on
                // focus loss, raises no notification.
                if (Field.IsRemoveZones != value)
                {
                    Field.IsRemoveZones = value;
                    OnPropertyChanged("IsRemoveZones");
                }
            }
        }

        public bool IsClearField
        {
            get
            {
                return Field.IsClearField;
            }
            set
            {
                if (Field.IsClearField != value)
                {
                    Field.IsClearField = value;
                    OnPropertyChanged("IsClearField");
                }
            }
        }

        public string TextValue
        {
            get
            {
                return Field.TextValue;
            }
            set
            {
                if (Field.TextValue != value)
                {
                    Field.TextValue = value;
                    OnPropertyChanged("TextValue");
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
                if (isApplicable != value) 
                {
                    isApplicable = value;
                    OnPropertyChanged("IsApplicable");
                }
            }
        }
    }
}
