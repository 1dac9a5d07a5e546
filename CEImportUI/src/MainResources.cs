using System.Windows;

namespace CEImportUI
{
    /// <summary>
    /// Interaction logic for Templates.xaml
    /// </summary>
    public partial class MainResources : ResourceDictionary
    {
        /// <summary>
        /// Loads the Templates.xaml content into this dictionary.
        /// </summary>
        public MainResources()
        {
            this.InitializeComponent();
        }
    }
}
