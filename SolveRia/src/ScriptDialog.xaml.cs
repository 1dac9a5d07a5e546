/*
 * Script editor RadWindow that sends Save and Save As to commands on its
 * ScriptEditorDialogViewModel, passing the window as the parameter. Cancel closes with a false
 * dialog result, and any close disposes the view model.
 */
using System.Windows;

using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for ScriptDialog.xaml
    /// </summary>
    public partial class ScriptDialog : RadWindow
    {
        public ScriptDialog()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Neither save handler closes the window; each command receives the window.
        /// </summary>
        private void btnSaveAs_Click(object sender, RoutedEventArgs e)
        {
            (this.DataContext as ScriptEditorDialogViewModel).SaveAsCommand.Execute(this);
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            (this.DataContext as ScriptEditorDialogViewModel).SaveCommand.Execute(this);
        }

        /// <summary>
        /// PreviewClosed is raised before the window closes and the close can still be cancelled.
        /// The view model is disposed at that point, whatever started the close.
        /// </summary>
        private void RadWindow_PreviewClosed(object sender, Telerik.Windows.Controls.WindowPreviewClosedEventArgs e)
        {
            (this.DataContext as ScriptEditorDialogViewModel).Dispose();
        }

    }
}
