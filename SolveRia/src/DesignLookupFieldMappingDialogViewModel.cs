using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// The fields of a lookup's mapping dialog.
    /// </summary>
    public class DesignLookupFieldMappingDialogViewModel : ViewModelBase
    {
        public DesignLookupFieldMappingDialogViewModel(List<DesignLookupFieldMappingFieldViewModel> fields)
        {
            Fields = fields;
        }

        public List<DesignLookupFieldMappingFieldViewModel> Fields { get; }
    }
}
