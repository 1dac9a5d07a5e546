/*
 * Progress window that logs timestamped messages to a list and shows either Cancel, while a cancel
 * action is set, or Close and Copy Text. UI work is queued on the window's Dispatcher at
 * Background priority, so UpdateProgress and BringToFrontInt can be called from other threads.
 * Pressing Cancel and closing the window both log "Cancelling..." and invoke the cancel action.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using Telerik.Windows.Controls;

namespace SolveRia
{
	public partial class TestSuiteProgressDialog : RadWindow
	{
		private Action actionCancel;

		public TestSuiteProgressDialog(Action actionCancel)
		{
			// InitializeComponent is deferred, so named controls do not exist until this runs.
			// UpdateProgress calls queued later at the same priority run after it.
			this.Dispatcher.BeginInvoke(() =>
			{
				InitializeComponent();
				this.ActionCancel = actionCancel;
				this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			}, DispatcherPriority.Background);
		}

		public Action ActionCancel
		{
			get { return this.actionCancel; }
			// A non-null action swaps the buttons at once, but a null one swaps them through the
			// dispatcher.
			set
			{
				this.actionCancel = value;

				if (this.actionCancel != null)
				{
					this.btnCancel.Visibility = Visibility.Visible;
					this.btnClose.Visibility = Visibility.Collapsed;
					this.btnCopyText.Visibility = Visibility.Collapsed;
				}
				else
				{
					this.Dispatcher.BeginInvoke(() =>
					{
						this.btnCancel.Visibility = Visibility.Collapsed;
						this.btnClose.Visibility = Visibility.Visible;
						this.btnCopyText.Visibility = Visibility.Visible;
					}, DispatcherPriority.Background);
				}
			}
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.UpdateProgress("Cancelling...");
			this.ActionCancel?.Invoke();
		}

		public void UpdateProgress(string message)
		{
			this.Dispatcher.BeginInvoke((string m) =>
			{
				this.lstLogging.Items.Add(DateTime.Now.ToString("HH:mm:ss") + " : " + m);
				// Selecting the last entry and scrolling to it keeps the newest message visible.
				this.lstLogging.SelectedIndex = this.lstLogging.Items.Count - 1;
				this.lstLogging.ScrollIntoView(this.lstLogging.SelectedItem);
			}, DispatcherPriority.Background, message);
		}

		internal void BringToFrontInt()
		{
			this.Dispatcher.BeginInvoke(() => { this.BringToFront(); }, DispatcherPriority.Background);
		}

		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			this.Dispatcher.BeginInvoke(() => { this.Close(); }, DispatcherPriority.Background);
		}

		private void btnCopyText_Click(object sender, RoutedEventArgs e)
		{
			var count = this.lstLogging.Items.Count;
			var text = new StringBuilder();

			for (var i = 0; i < count; i++)
			{
				text.AppendLine(this.lstLogging.Items[i].ToString());
			}

			Clipboard.SetText(text.ToString());
		}

		/// <summary>
		/// Closing the window cancels like the Cancel button. With no action set, it only queues
		/// the log line.
		/// </summary>
		private void RadWindow_Closed(object sender, WindowClosedEventArgs e)
		{
			this.UpdateProgress("Cancelling...");
			this.ActionCancel?.Invoke();
		}
	}
}
