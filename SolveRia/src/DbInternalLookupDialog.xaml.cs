/*
 * Lookup dialog window with no code-behind logic beyond loading its XAML layout.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace SolveRia
{
    public partial class DbInternalLookupDialog : RadWindow
    {
        public DbInternalLookupDialog()
        {
            InitializeComponent();
        }
    }
}
