/*
 * Edits one invoice locator field from a tree node. The node keeps both the field and the list of
 * its sibling fields, so that a rename can be checked for clashes. Each setter writes straight
 * through to the field and raises a change notification when the stored value changes. Rename
 * attempts that fail the checks are dropped silently, with no notification.
 */
using SolveRia.Properties;
using CECommon;
using CECommonUI;
using System.Collections.Generic;
using System.Linq;
using CECommon.Interfaces;

namespace SolveRia
{
    #region class LocatorInvoiceFieldViewModel

    #region class LocatorInvoiceFieldViewModel : TreeViewItemViewModel

    public class LocatorInvoiceFieldViewModel : TreeViewItemViewModel
    {
        #region Constructor(s)

        #region LocatorInvoiceFieldViewModel(IInvoiceLocatorField field, List<IInvoiceLocatorField> fields, TreeViewItemViewModel parent)

        /// <summary>
        /// fields is the collection that Name checks for duplicate names. The field itself is not
        /// added to it here.
        /// </summary>
        public LocatorInvoiceFieldViewModel(IInvoiceLocatorField field, List<IInvoiceLocatorField> fields, TreeViewItemViewModel parent)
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

        public IInvoiceLocatorField LocatorField
        {
            get;
            set;
        }
        #endregion

        #region LocatorFields

        public List<IInvoiceLocatorField> LocatorFields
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
                // A rename is rejected when it is blank, when it equals the current name exactly,
                // or when any entry in LocatorFields has the same name ignoring case via ToLower.
                // Example: with a sibling named "Amount", setting "amount" is dropped. If
                // LocatorFields also contains this field, a case-only rename such as "Total" to
                // "TOTAL" is dropped as well.
                if (!string.IsNullOrWhiteSpace(value) && !LocatorField.Name.Equals(value) && !LocatorFields.Any(p=>p.Name.ToLower().Equals(value.ToLower())))
                {
                    LocatorField.Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        #endregion

        #region MaxAlternatives

        public int MaxAlternatives
        {
            get
            {
                return LocatorField.MaxAlternatives;
            }
            set
            {
                // No range check is made, so any int, including negative values, is stored as
                // given.
                if (LocatorField.MaxAlternatives != value)
                {
                    LocatorField.MaxAlternatives = value;
                    OnPropertyChanged("MaxAlternatives");
                }
            }
        }

        #endregion

        #region AlternativeIndex

        public int AlternativeIndex
        {
            get
            {
                return LocatorField.AlternativeIndex;
            }
            set
            {
                if (LocatorField.AlternativeIndex != value)
                {
                    LocatorField.AlternativeIndex = value;
                    OnPropertyChanged("AlternativeIndex");
                }
            }
        }
        #endregion

        #region DefaultValue

        public string DefaultValue
        {
            get
            {
                return LocatorField.DefaultValue;
            }
            set
            {
                // When the stored value is null, any assignment writes and notifies, including
                // null again. When it is not null, assigning null also writes, because
                // Equals(null) is false.
                if (LocatorField.DefaultValue == null || !LocatorField.DefaultValue.Equals(value))
                {
                    LocatorField.DefaultValue = value;
                    OnPropertyChanged("DefaultValue");
                }
            }
        }
        #endregion

        #region AlternativeSortTypesList

        /// <summary>
        /// Same enum value and description pairs as the locator filter view model, rebuilt on each
        /// read.
        /// </summary>
        public IEnumerable<System.Collections.Generic.KeyValuePair<string, string>> AlternativeSortTypesList
        {
            get { return EnumHelper.GetAllValuesAndDescriptions<AlternativeSortTypes>(); }
        }
        #endregion

        #region MergeChars

        public string MergeChars
        {
            get
            {
                return LocatorField.MergeChars;
            }
            set
            {
                // Uses the same null and equality rule as DefaultValue.
                if (LocatorField.MergeChars == null || !LocatorField.MergeChars.Equals(value))
                {
                    LocatorField.MergeChars = value;
                    OnPropertyChanged("MergeChars");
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
