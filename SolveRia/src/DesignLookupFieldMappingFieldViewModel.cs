/*
 * Binds one mapped field to a choice among the lookup's columns. The chosen column is read from
 * and written to the mapping object itself, so nothing else holds the selection.
 */
using CEActValidation;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// One field of a lookup's mapping: the lookup column that fills it.
    /// </summary>
    public class DesignLookupFieldMappingFieldViewModel : ViewModelBase
    {
        public DesignLookupFieldMappingFieldViewModel(LookupFieldMapping field, List<string> lookupFields)
        {
            Field = field;
            // The list reference is kept as given, so its entries stay shared with the caller.
            LookupFields = lookupFields;
        }

        public LookupFieldMapping Field { get; }

        public string FieldName => Field.FieldName;

        public List<string> LookupFields { get; }

        public string SelectedLookupField
        {
            get { return Field.LookupField; }
            set
            {
                Field.LookupField = value;
                OnPropertyChanged(nameof(SelectedLookupField));
            }
        }
    }
}
