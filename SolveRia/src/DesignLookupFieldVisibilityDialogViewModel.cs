using CEActValidation;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// The lookup columns of a lookup's visibility dialog.
    /// </summary>
    public class DesignLookupFieldVisibilityDialogViewModel : ViewModelBase
    {
        public DesignLookupFieldVisibilityDialogViewModel(List<LookupFieldVisibility> fields)
        {
            Fields = fields;
        }

        public List<LookupFieldVisibility> Fields { get; }
    }
}
