/*
 * Shows one splash window, created when the type is first used, and updates its status text during
 * startup. It closes the window for good once loading ends. The status label is repainted by
 * pushing a no-op through the dispatcher at render priority, so text changes appear even while the
 * UI thread stays busy.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using SolveRia.Properties;

namespace SolveRia;

/// <summary>
///   Interaction logic for Splash.xaml
/// </summary>
public partial class Splash
{
    private static Splash? splash = new();

    public Splash()
    {
        InitializeComponent();

        // Load Images
        imgDesignerLogo.Source = new BitmapImage(new Uri("pack://application:,,,/SolveRia;component/Resources/SolveRiaSplash.png"));

        statuslbl.Foreground = new SolidColorBrush(Colors.Black);
        versionlbl.Foreground = new SolidColorBrush(Colors.Black);

        // Display Version
        versionlbl.Text = $"{Properties.Resources.SplashScreen_Version} {Assembly.GetExecutingAssembly().GetName().Version.ToString()}";
    }

    public static void BeginDisplay()
    {
        // Display Splash
        splash.Show();
    }

    public static void EndDisplay()
    {
        splash?.Close();
        // Nulling the field makes later Loading calls skip silently.
        splash = null;
    }

    public static void Loading(string text)
    {
        if (splash != null && splash.IsVisible)
        {
            splash.statuslbl.Text = text;

            Refresh(splash.statuslbl);
        }
    }

    private delegate void RefreshDelegate();

    private static void Refresh(DependencyObject obj)
    {
        // Invoke blocks until the dispatcher reaches this render-priority item, so the pending
        // label redraw runs first.
        obj.Dispatcher.Invoke(DispatcherPriority.Render, new RefreshDelegate(Noop));
    }

    private static void Noop()
    {
        // Just do nothing
    }
}
