/*
 * Two nearly identical dialog windows, each a thin shell over its own view model. Save executes
 * the view model's SaveCommand with the window as parameter. Cancel sets a false DialogResult and
 * closes. Double-clicks on the two lists execute add or remove commands with a null parameter. The
 * Closed handler disposes the view model, so the view model must not be reused after the window
 * closes.
 */
using System;
using SolveRia.ViewModels;
using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace SolveRia
{
    public partial class WorkflowDialog : RadWindow
    { 
        public WorkflowDialog()
        {
            InitializeComponent();
        }
        /// <summary>
        /// DialogResult is set before Close so the caller sees a cancelled result.
        /// </summary>
        private void btnCancel_Click(Object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
        private void btnSave_Click(Object sender, RoutedEventArgs e)
        {
            (DataContext as WorkflowDialogViewModel).SaveCommand.Execute(this);
        }
        /// <summary>
        /// Runs whenever the window closes, so the view model is disposed however the dialog was
        /// closed.
        /// </summary>
        private void RadWindow_Closed(object sender, Telerik.Windows.Controls.WindowClosedEventArgs e)
        {
            (DataContext as WorkflowDialogViewModel).Dispose();
        }
        /// <summary>
        /// A double-click on the available list adds and one on the assigned list removes; both
        /// pass null as the command parameter.
        /// </summary>
        private void AvailableActivities_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (DataContext as WorkflowDialogViewModel).AddAssignedCommand.Execute(null);
        }
        private void AssignedActivities_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (DataContext as WorkflowDialogViewModel).RemoveAssignedCommand.Execute(null);
        }
    }
    public partial class WorkflowPluginDialog : RadWindow
    {
        public WorkflowPluginDialog()
        {
            InitializeComponent();
        }
        private void btnCancel_Click(Object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
        private void btnSave_Click(Object sender, RoutedEventArgs e)
        {
            (DataContext as WorkflowPluginDialogViewModel).SaveCommand.Execute(this);
        }
        /// <summary>
        /// Same lifetime rule as WorkflowDialog: closing the window disposes the plugin view model.
        /// </summary>
        private void RadWindow_Closed(object sender, Telerik.Windows.Controls.WindowClosedEventArgs e)
        {
            (DataContext as WorkflowPluginDialogViewModel).Dispose();
        }
        private void AvailableActivities_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (DataContext as WorkflowPluginDialogViewModel).AddAssignedCommand.Execute(null);
        }
        private void AssignedActivities_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (DataContext as WorkflowPluginDialogViewModel).RemoveAssignedCommand.Execute(null);
        }
    }
}
