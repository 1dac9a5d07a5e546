/*
 * Shows an account connection test in a window. The constructor binds the given view model and
 * builds one read-only grid column per header the view model lists. Closing the window calls the
 * view model's CloseTest.
 */
using System.Windows;
using CECommonUI;
using Telerik.Windows.Controls;

namespace SolveRia;

/// <summary>
/// Interaction logic for AccountConnectionTestView.xaml
/// </summary>
public partial class AccountConnectionTestView : RadWindow
{
    public AccountConnectionTestView(AccountConnectionTestViewModel vm)
    {
        InitializeComponent();
        this.DataContext = vm;

        foreach (GridHeader x in vm.GridHeaders)
        {
            GridViewDataColumn dc = new GridViewDataColumn();
            dc.DataMemberBinding = new System.Windows.Data.Binding(x.BindingName);
            dc.Header = x.Label;
            dc.IsReadOnly = true;
            radGridViewItems.Columns.Add(dc);  
            // Every column except RulesString and ParentMailFolder gets a star width and shares
            // the remaining grid space. Those two keep the grid's default width.
            if (!x.BindingName.Equals("RulesString") &&
                !x.BindingName.Equals("ParentMailFolder"))
            {
                dc.Width = new GridViewLength(1, GridViewLengthUnitType.Star);
            }
        }
    }

    private void Window_Closing(object sender, Telerik.Windows.Controls.WindowClosedEventArgs e)
    {
        (this.DataContext as AccountConnectionTestViewModel).CloseTest();
    }
}
