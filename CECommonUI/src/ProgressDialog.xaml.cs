/*
 * Shows a Telerik progress window whose bar, message and Cancel button are changed only through
 * work queued on the window's dispatcher at Background priority. Setting the cancel action decides
 * whether Cancel is shown, and clicking Cancel resets the display before running that action.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Telerik.Windows.Controls;

namespace CECommonUI
{
    /// <summary>
    /// Interaction logic for ProgressDialog.xaml
    /// </summary>
    public partial class ProgressDialog : RadWindow
    {
        private Action actionCancel;
        public Action ActionCancel
        {
            get { return actionCancel; }
            set
            {
                // The field is assigned inside the queued work, so the getter returns the previous
                // action until the dispatcher runs it.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    actionCancel = value;
                    if (actionCancel != null)
                        btnCancel.Visibility = Visibility.Visible;
                    else
                        btnCancel.Visibility = Visibility.Collapsed;
                }), DispatcherPriority.Background);
            }
        }

        public ProgressDialog(Action actionCancel)
        {
            InitializeComponent();
            ActionCancel = actionCancel;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Zero for both values sets the bar's maximum and value to 0; this update is queued,
            // while the action runs at once.
            UpdateProgress("Cancelling...", 0, 0);
            ActionCancel?.Invoke();
        }

        public void SetProgressBarType(bool indeterminate)
        {
            Dispatcher.BeginInvoke(new Action<bool>((m) => 
            {
                radProgressBar.IsIndeterminate = indeterminate;
            }), DispatcherPriority.Background, indeterminate);
        }

        public void UpdateProgress(string message, int current, int total)
        {
            Dispatcher.BeginInvoke(new Action<string, int, int>((m,v,t) =>
            {
                // Maximum is set before Value so a new value isn't clamped to the old maximum:
                // from maximum 10, the call (50, 100) keeps 50.
                radProgressBar.Maximum = Convert.ToDouble(t);
                radProgressBar.Value = Convert.ToDouble(v);
                lblMessage.Text = m;
            }), DispatcherPriority.Background, message, current, total);
        }
    }
}
