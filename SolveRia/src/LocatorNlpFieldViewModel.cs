/*
 * Edits one NLP locator field from a tree node. The node keeps the sibling field list so that a
 * rename can be checked for clashes. Each setter writes straight through to the field and raises a
 * change notification only when the stored value changes.
 */
using CECommon;
using CECommon.Interfaces;
using CECommonUI;
using System.Collections.Generic;
using System.Linq;

namespace SolveRia
{

    #region class LocatorNlpFieldViewModel

    #region class LocatorNlpFieldViewModel : TreeViewItemViewModel

    public class LocatorNlpFieldViewModel : TreeViewItemViewModel
    {
        #region Constructor(s)

        #region LocatorNlpFieldViewModel(INlpLocatorField field, List<INlpLocatorField> fields, TreeViewItemViewModel parent)

        public LocatorNlpFieldViewModel(INlpLocatorField field, List<INlpLocatorField> fields, TreeViewItemViewModel parent)
            : base(parent, false)
        {
            LocatorField = field;
            LocatorFields = fields;
        }
        #endregion
        
        #endregion

        #region Properties

        #region LocatorField

        #region LocatorField

        public INlpLocatorField LocatorField
        {
            get;
            set;
        }
        #endregion

        #region LocatorFields

        public List<INlpLocatorField> LocatorFields
        {
            get;
            set;
        }
        #endregion

        #endregion

        #region Name

        public override string Name
        {
            get
            {
                return LocatorField.Name;
            }
            set
            {
                // A rename is rejected when it is blank, unchanged, or equal to a sibling's name.
                // Unlike the invoice field, this check is case-sensitive, so a sibling "Date"
                // blocks "Date" but not "date". Rejected names raise no notification.
                if (!string.IsNullOrWhiteSpace(value) && !LocatorField.Name.Equals(value) && !LocatorFields.Any(p=>p.Name.Equals(value)))
                {
                    LocatorField.Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        #endregion

        #region IsEnabled

        public bool IsEnabled
        {
            get
            {
                return LocatorField.IsEnabled;
            }
            set
            {
                // Writes and notifies only when the flag actually flips.
                if (LocatorField.IsEnabled != value)
                {
                    LocatorField.IsEnabled = value;
                    OnPropertyChanged("IsEnabled");
                }
            }
        }
        #endregion

        #endregion

        #region Methods

        #endregion
    }
    #endregion

    #endregion
}
