using System;
using System.Windows;

namespace SolveRia
{
    public class EntryPoint
    {
        private static App app;

        /// <summary>
        /// Entry point when starting the designer. Exceptions thrown while building the App or
        /// escaping Run are shown in one error box, and Main then returns, ending the process.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            try
            {
                app = new App();
                app.InitializeComponent();
                app.Run();
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Application cannot be started. Message : {ex.Message}{Environment.NewLine}{Environment.NewLine}Inner Exception:{ex.InnerException?.Message}{Environment.NewLine}{Environment.NewLine}Stacktrace:{ex.StackTrace}", $"Error starting Brateria designer", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
            }
        }
    }
}
