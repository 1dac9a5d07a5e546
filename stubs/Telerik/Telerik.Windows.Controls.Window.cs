// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls: RadWindow (a control with a
// Header that Show and ShowDialog place in a host WPF Window, PreviewClosed, Closed and the Alert
// dialog), DialogParameters and the Windows8 theme palette.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public class RadWindow : ContentControl
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(nameof(Header), typeof(object), typeof(RadWindow),
                new PropertyMetadata((d, e) => ((RadWindow)d).Title = Convert.ToString(e.NewValue)));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(nameof(Title), typeof(string), typeof(RadWindow),
                new PropertyMetadata(string.Empty, (d, e) => ((RadWindow)d).host?.SetValue(Window.TitleProperty, e.NewValue)));

        private static readonly DependencyProperty[] HostSizes = { WidthProperty, HeightProperty, MaxWidthProperty, MaxHeightProperty };

        private Window host;

        /// <summary>
        /// The size and size limits set on the RadWindow are the host window's; while it is shown
        /// the RadWindow itself fills the host.
        /// </summary>
        static RadWindow()
        {
            foreach (var property in HostSizes)
            {
                property.OverrideMetadata(typeof(RadWindow), new FrameworkPropertyMetadata(property.DefaultMetadata.DefaultValue, null,
                    (d, value) => ((RadWindow)d).SizeToHost(property, value)));
            }
        }

        private object SizeToHost(DependencyProperty property, object value)
        {
            if (host == null)
                return value;
            host.SetValue(property, value);
            // The RadWindow fills the host; it keeps its limits, which the host's client area is
            // within, so reading them gives what was set.
            return property == WidthProperty || property == HeightProperty ? double.NaN : value;
        }

        /// <summary>
        /// The header is the window's title.
        /// </summary>
        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        /// <summary>
        /// The owner, as Telerik types it: a window, or a RadWindow whose host becomes the owner.
        /// </summary>
        public ContentControl Owner { get; set; }

        /// <summary>
        /// The result read after ShowDialog; setting it does not close the window.
        /// </summary>
        public bool? DialogResult { get; set; }

        public WindowState WindowState { get; set; }

        public WindowStartupLocation WindowStartupLocation { get; set; }

        public SizeToContent SizeToContent { get; set; }

        public ResizeMode ResizeMode { get; set; } = ResizeMode.CanResize;

        /// <summary>
        /// The host window's top, once it is shown.
        /// </summary>
        public double Top
        {
            get => host?.Top ?? double.NaN;
            set
            {
                if (host != null)
                    host.Top = value;
            }
        }

        public event EventHandler<WindowPreviewClosedEventArgs> PreviewClosed;

        public event EventHandler<WindowClosedEventArgs> Closed;

        /// <summary>
        /// The host window the RadWindow is shown in: its Content is the RadWindow, so
        /// Application.Current.Windows finds it by its content or title.
        /// </summary>
        private Window Host()
        {
            if (host != null)
                return host;
            host = new Window
            {
                Title = Title,
                Owner = Owner == null ? null : Window.GetWindow(Owner),
                WindowStartupLocation = WindowStartupLocation,
                SizeToContent = SizeToContent,
                ResizeMode = ResizeMode,
                WindowState = WindowState
            };
            foreach (var property in HostSizes)
                CoerceValue(property);
            host.Content = this;
            host.Closing += (s, e) => PreviewClosed?.Invoke(this, new WindowPreviewClosedEventArgs());
            host.Closed += (s, e) =>
            {
                host.Content = null;
                host = null;
                foreach (var property in HostSizes)
                    CoerceValue(property);
                Closed?.Invoke(this, new WindowClosedEventArgs());
            };
            return host;
        }

        public void Show() => Host().Show();

        public bool? ShowDialog()
        {
            Host().ShowDialog();
            return DialogResult;
        }

        public void Close() => host?.Close();

        public bool Activate() => host?.Activate() ?? false;

        public void BringToFront() => Activate();

        /// <summary>
        /// Shows the content and header in a modal window over the owner.
        /// </summary>
        public static void Alert(DialogParameters dialogParameters)
        {
            var alert = new RadWindow
            {
                Header = dialogParameters.Header,
                Content = dialogParameters.Content,
                Owner = dialogParameters.Owner,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            alert.ShowDialog();
        }
    }

    public class WindowPreviewClosedEventArgs : EventArgs
    {
    }

    public class WindowClosedEventArgs : EventArgs
    {
    }

    public class DialogParameters
    {
        public object Content { get; set; }
        public object Header { get; set; }
        public DataTemplate IconTemplate { get; set; }
        public ContentControl Owner { get; set; }
    }

    public class Windows8Palette
    {
        public static Windows8Palette Palette { get; } = new Windows8Palette();

        public Color AccentColor { get; set; }
        public Color MarkerColor { get; set; }
        public Color StrongColor { get; set; }
        public Color BasicColor { get; set; }
        public Color MainColor { get; set; }
        public Color ValidationColor { get; set; }
    }
}
