using CECommon;
using CECommonUI;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The recent configuration files (MainSettings.MRU), one a line, kept between runs.
        /// </summary>
        private static readonly string mruFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Brateria", "SolveRia.mru.txt");

        private MainWindow mainWindow;

        /// <summary>
        /// Marking the exception handled keeps the dispatcher loop alive, so the designer continues
        /// after the warning instead of closing.
        /// </summary>
        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            MessageBox.Show($"An unhandled exception just occurred: {e.Exception.Message}{Environment.NewLine}{Environment.NewLine}{e.Exception.StackTrace}", "Designer Exception", MessageBoxButton.OK, MessageBoxImage.Warning);
            e.Handled = true;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                Global.ExecutionMode = ExecutionModes.Designer;
                base.OnStartup(e);
                Splash.BeginDisplay();

                MessageHandler.SendPopupMessage += HandlePopupMessage;
                MessageHandler.SendPopupError += HandlePopupError;
                MessageHandler.SendConfirm = HandleConfirm;
                MessageHandler.Log = (message, level) => Trace.WriteLine(message);
                VeltaRio.Settings.ExtractionTypes.SelectionListModelLocator.Engine = CESelectionListModel.SelectionListModelLocatorEngine.Execute;

                // Colours of the theme, prefixed by the build's colour scheme (e.g.
                // "BrateriaSolidColorHeader1"); the Marker, Strong, Basic, Main and Validation
                // colours use unprefixed keys.
                Splash.Loading("Palette");
                string definition = OEMBuildsUI.ColorSchemePrefix();
                Windows8Palette.Palette.AccentColor = (Color)Resources[definition + "SolidColorHeader1"];
                Windows8Palette.Palette.MarkerColor = (Color)Resources["MarkerColor"];
                Windows8Palette.Palette.StrongColor = (Color)Resources["StrongColor"];
                Windows8Palette.Palette.BasicColor = (Color)Resources["BasicColor"];
                Windows8Palette.Palette.MainColor = (Color)Resources["MainColor"];
                Windows8Palette.Palette.ValidationColor = (Color)Resources["ValidationColor"];
                Palette.Instance.SolidColorAccent1 = (Color)Resources[definition + "SolidColorAccent1"];

                Splash.Loading("Recent configurations");
                MainSettings.MRU = new System.Collections.Specialized.StringCollection();
                if (File.Exists(mruFile))
                    MainSettings.MRU.AddRange(File.ReadAllLines(mruFile));
                MRUManager.LoadAllMRU();

                // The main window is the first window opened after the splash closes, so dialogs
                // find it as Application.Current.Windows[0].
                Splash.Loading("Main window");
                mainWindow = new MainWindow();
                Splash.EndDisplay();
                MainWindow = mainWindow;
                mainWindow.Show();
            }
            catch (Exception ex)
            {
                Splash.EndDisplay();
                MessageBox.Show($"The designer could not start: {ex.Message}", "Fatal Error", MessageBoxButton.OK, MessageBoxImage.Error);
                Shutdown();
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(mruFile));
            File.WriteAllLines(mruFile, MainSettings.MRU.Cast<string>());
            base.OnExit(e);
        }

        private bool HandleConfirm(string header, string content)
        {
            return Application.Current.Dispatcher.Invoke(() => MessageBox.Show(Application.Current.MainWindow, content, header, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes);
        }

        private void HandlePopupMessage(string header, string content)
        {
            Alert(header, content, this.Resources["IconTemplatePopupMessage"] as DataTemplate);
        }

        private void HandlePopupError(string header, string content)
        {
            Alert(header, content, null);
        }

        /// <summary>
        /// Shows the message on the UI thread over the active window, or else the first open
        /// window; without any, it shows without an owner.
        /// </summary>
        private void Alert(string header, string content, DataTemplate iconTemplate)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                DialogParameters parameters = new DialogParameters();
                parameters.Content = FormatMessageContent(content);
                parameters.Header = header;
                parameters.IconTemplate = iconTemplate;
                parameters.Owner = Application.Current.Windows.OfType<Window>().FirstOrDefault(x => x.IsActive) ?? Application.Current.Windows.OfType<Window>().FirstOrDefault();
                RadWindow.Alert(parameters);
            });
        }

        /// <summary>
        /// Lines are separated by the literal two characters backslash and n; a part starting with
        /// backslash and t is a bold heading.
        /// </summary>
        private TextBlock FormatMessageContent(string content)
        {
            TextBlock textBlock = new TextBlock() { Style = Resources["TextBlockStyle"] as Style, TextWrapping = TextWrapping.Wrap, MaxWidth = 420, Margin = new Thickness(10, 0, 5, 0) };
            foreach (string part in (content ?? "").Split(new string[] { "\\n" }, StringSplitOptions.None))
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
    }
}
