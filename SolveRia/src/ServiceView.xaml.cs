/*
 * Turns the service view model's service check on while the view is loaded and off when it
 * unloads, keeping a reference to that model between the two events.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolveRia;

/// <summary>
///   Interaction logic for ServiceView.xaml
/// </summary>
public partial class ServiceView
{
    private ServiceViewModel? vm;

    /// <summary>
    ///   Initializes a new instance of the <see cref="ServiceView"/> class.
    /// </summary>
    public ServiceView()
    {
        InitializeComponent();

        Loaded += OnLoaded;
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        vm = (ServiceViewModel)DataContext;
    }

    private void UserControl_Unloaded(object sender, RoutedEventArgs e)
    {
        if (vm != null)
        {
            // The flag is cleared before the reference is dropped, so a second unload finds vm
            // null and does nothing.
            vm.EnableServiceCheck = false;
            vm = null;
        }
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
        if (DataContext != null)
        {
            vm = DataContext as ServiceViewModel;
            vm.EnableServiceCheck = true;
        }
    }
}
