/*
 * Lets the status bar repaint at once. The view registers itself with its view model on load, and
 * UpdateStatusBar forces pending render work by invoking an empty delegate at render priority.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CECommonUI;

namespace SolveRia
{
    public static class ExtensionMethods
    {
        private static Action EmptyDelegate = () => { };

        public static void Refresh(this UIElement uiElement)
        {
            try
            {
                // Invoke waits until the dispatcher reaches this item, so queued layout and render
                // work finishes before it returns; exceptions are discarded.
                uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Interaction logic for StatusBarView.xaml
    /// </summary>
    public partial class StatusBarView
    {
        public StatusBarView()
        {
            InitializeComponent();
        }

        public void UpdateStatusBar()
        {
            this.Refresh();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ((StatusBarViewModel)DataContext).View = this;
        }
    }
}
