// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls: the combo box (with the
// selected items of multiple selection), radio and toggle buttons, masked text box and rich text
// box, each the WPF control of the same kind.
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    public class RadComboBox : ComboBox
    {
        public ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();
    }

    public class RadRadioButton : RadioButton
    {
    }

    public class RadToggleButton : ToggleButton
    {
    }

    /// <summary>
    /// A text box with its input mask; the stand-in does not apply the mask.
    /// </summary>
    public class RadMaskedTextBox : TextBox
    {
        public string Mask { get; set; }
    }

    public class RadRichTextBox : RichTextBox
    {
    }
}
