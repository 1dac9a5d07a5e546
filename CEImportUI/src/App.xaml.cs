/*
 * Starts the import GUI and provides its application-wide message display. On startup it records
 * which program is running, hooks the popup message and error events of MessageHandler to Telerik
 * alert dialogs, creates the main window, copies theme colours from a resource dictionary into
 * both the Telerik Windows8 palette and the application's own Palette singleton, and then shows
 * the window. Any failure in that sequence ends in a fatal-error box and shutdown. Unhandled
 * dispatcher exceptions are reported in a message box and marked handled.
 */
using CECommon;
using CECommon.Structures;
using CECommonUI;
using System;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Documents;

namespace CEImportUI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The main window, created in OnStartup and shown once both palettes are filled.
        /// </summary>
        private MainWindow app;
        private readonly object thisLock = new object();

        /// <summary>
        /// Shows the exception message and stack trace, then sets Handled so WPF does not terminate
        /// the process, and the dispatcher keeps running after the box is closed.
        /// </summary>
        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            MessageBox.Show($"An unhandled exception just occurred: {e.Exception.Message}{Environment.NewLine}{Environment.NewLine}{e.Exception.StackTrace}", "CEImport Exception", MessageBoxButton.OK, MessageBoxImage.Warning);
            e.Handled = true;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                // Set first, so the shared value is in place before any handler or window is
                // created.
                Global.ExecutingAssembly = ExecutingAssembly.CEImportGuiAdvanced;
                base.OnStartup(e);

                // Popup messages go through this lambda and errors through ShowPopupError. Both
                // end in an alert built on the UI thread.
                Action<string, string> messageErrorAction = (header, content) =>
                {
                    HandlePopupMessage(header, content);
                };
                MessageHandler.SendPopupMessage += messageErrorAction;
                MessageHandler.SendPopupError += ShowPopupError;

                // Create and show the main window
                app = new MainWindow();
                // Loads the theme dictionary. If the cast yields null or a key read below is
                // missing, the indexer's null result makes ToString throw, and the catch block
                // ends startup.
                ResourceDictionary defaults = Application.LoadComponent(new Uri("Styles/Templates.xaml", UriKind.RelativeOrAbsolute)) as ResourceDictionary;
                // Prefix for the theme keys, for example "BrateriaSolidColorHeader1". The Telerik
                // accent and SolidColorHeader1 both come from that key, while the Marker, Strong,
                // Basic, Main and Validation colours use unprefixed keys.
                String definition = "Brateria";
                // Telerik palette
                Windows8Palette.Palette.AccentColor = (Color)System.Windows.Media.ColorConverter.ConvertFromString(defaults[definition + "SolidColorHeader1"].ToString());
                // The other Telerik colours use unprefixed keys. Each string is parsed by
                // ColorConverter, so a malformed value also throws and aborts startup.
                Windows8Palette.Palette.MarkerColor = (Color)System.Windows.Media.ColorConverter.ConvertFromString(defaults["MarkerColor"].ToString());
                Windows8Palette.Palette.StrongColor = (Color)System.Windows.Media.ColorConverter.ConvertFromString(defaults["StrongColor"].ToString());
                Windows8Palette.Palette.BasicColor = (Color)System.Windows.Media.ColorConverter.ConvertFromString(defaults["BasicColor"].ToString());
                Windows8Palette.Palette.MainColor = (Color)System.Windows.Media.ColorConverter.ConvertFromString(defaults["MainColor"].ToString());
                Windows8Palette.Palette.ValidationColor = (Color)System.Windows.Media.ColorConverter.ConvertFromString(defaults["ValidationColor"].ToString());

                // Application palette
                CEImportUI.Palette.Instance.SolidColorHeader1 = (Color)System.Windows.Media.ColorConverter.ConvertFromString(defaults[definition + "SolidColorHeader1"].ToString());
                CEImportUI.Palette.Instance.SolidColorHeader2 = (Color)System.Windows.Media.ColorConverter.ConvertFromString(defaults[definition + "SolidColorHeader2"].ToString());
                CEImportUI.Palette.Instance.SolidColorBackground = (Color)System.Windows.Media.ColorConverter.ConvertFromString(defaults[definition + "SolidColorBackground"].ToString());
                CEImportUI.Palette.Instance.SolidColorAccent1 = (Color)System.Windows.Media.ColorConverter.ConvertFromString(defaults[definition + "SolidColorAccent1"].ToString());

                // The window is shown only after both palettes have been assigned.
                app.Show();
            }
            catch (Exception ex)
            {
                // HandleFatalError shows the message and calls Shutdown itself before this line
                // runs.
                var msg = ex.Message;
                HandleFatalError(msg);
                Shutdown();
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
        }

        /// <summary>
        /// Uses an off-screen, borderless, topmost 1x1 window at (-100, -100) with no taskbar entry
        /// as the owner of the error box. This gives the box a topmost owner even when no main
        /// window exists. The application is shut down after the box is closed.
        /// </summary>
        private void HandleFatalError(string msg)
        {
            Window window = new Window()
            {
                Left = -100.00,
                Top = -100.00,
                WindowStyle = WindowStyle.None,
                Height = 1.00,
                Width = 1.00,
                WindowState = WindowState.Normal,
                ShowInTaskbar = false,
                Topmost = true
            };
            window.Show();
            MessageBox.Show(window, $"A fatal error occurred before the application could start.\n\nTechnical Details: {msg}", "Fatal Error", MessageBoxButton.OK, MessageBoxImage.Error);
            this.Shutdown();
        }

        /// <summary>
        /// Dispatcher.Invoke runs the dialog code synchronously on the UI thread, whichever thread
        /// raised the event, so the caller waits until it returns. Unlike HandlePopupError, it adds
        /// the message icon template.
        /// </summary>
        private void HandlePopupMessage(string header, string content)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                DialogParameters parameters = new DialogParameters();
                parameters.Content = FormatMessageContent(content);
                parameters.Header = header;

                parameters.IconTemplate = this.Resources["IconTemplatePopupMessage"] as DataTemplate;
                try
                {
                    // The owner is the active window, or else the first open window. With no
                    // windows, First throws, and the catch shows the alert without an owner. If
                    // the first Alert call itself throws, it is retried once with no owner.
                    parameters.Owner = (Application.Current.Windows.OfType<Window>().FirstOrDefault(x => x.IsActive) ?? Application.Current.Windows.OfType<Window>().First()) as ContentControl;
                    RadWindow.Alert(parameters);
                }
                catch (Exception)
                {
                    parameters.Owner = null;
                    RadWindow.Alert(parameters);
                }
            });
        }

        /// <summary>
        /// Same path as HandlePopupMessage, but without an icon template.
        /// </summary>
        private void HandlePopupError(string header, string content)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                DialogParameters parameters = new DialogParameters();
                parameters.Content = FormatMessageContent(content);
                parameters.Header = header;
                try
                {
                    parameters.Owner = (Application.Current.Windows.OfType<Window>().FirstOrDefault(x => x.IsActive) ?? Application.Current.Windows.OfType<Window>().First()) as ContentControl;
                    RadWindow.Alert(parameters);
                }
                catch (Exception)
                {
                    parameters.Owner = null;
                    RadWindow.Alert(parameters);
                }
            });
        }
      
        /// <summary>
        /// Builds a wrapped TextBlock up to 420 wide. Lines are separated by the two-character text
        /// backslash-n, not by a real newline. A line that begins with backslash-t loses those two
        /// characters, is made bold and gets an extra blank line, and every line ends with a line
        /// break.
        /// </summary>
        private TextBlock FormatMessageContent(string content)
        {
            TextBlock textBlock = new TextBlock() { Style = Resources["TextBlockStyle"] as Style, TextWrapping = System.Windows.TextWrapping.Wrap, MaxWidth = 420, Margin = new Thickness(10, 0, 5, 0) };

            // For the text \tTitle\nRow 1, with literal backslashes, the parts are \tTitle and Row
            // 1. These give a bold Title, a blank line, then Row 1 and a break. Empty content
            // yields one empty Run and one break.
            String[] parts = content.Split(new string[] { "\\n" }, StringSplitOptions.None);

            foreach (String part in parts)
            {
                if (part.StartsWith("\\t"))
                {
                    textBlock.Inlines.Add(new Run { Text = part.Substring(2), FontWeight = FontWeights.Bold });
                    textBlock.Inlines.Add(new LineBreak());
                    textBlock.Inlines.Add(new LineBreak());
                }
                else
                {
                    textBlock.Inlines.Add(new Run { Text = part });
                    textBlock.Inlines.Add(new LineBreak());
                }
            }

            return textBlock;
        }

        /// <summary>
        /// Subscribed to MessageHandler.SendPopupError in OnStartup and forwards to
        /// HandlePopupError.
        /// </summary>
        private void ShowPopupError(string header, string content)
        {
            HandlePopupError(header, content);
        }
    }
}
