using System.ComponentModel;

namespace SolveRia.Helper_Classes
{
    /// <summary>
    /// An entry of a combo box whose entries are ticked each on its own.
    /// </summary>
    public class MultiSelectComboboxItem : INotifyPropertyChanged
    {
        private bool isSelected;

        public MultiSelectComboboxItem(string text, bool isSelected)
        {
            Text = text;
            this.isSelected = isSelected;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Text { get; }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
            }
        }
    }
}
