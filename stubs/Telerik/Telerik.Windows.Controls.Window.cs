// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls: RadWindow (a WPF Window with
// a Header, PreviewClosed, Closed and the Alert dialog), DialogParameters and the Windows8 theme
// palette.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public class RadWindow : Window
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(nameof(Header), typeof(object), typeof(RadWindow),
                new PropertyMetadata((d, e) => ((RadWindow)d).Title = Convert.ToString(e.NewValue)));

        /// <summary>
        /// The header is the window's title.
        /// </summary>
        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        /// <summary>
        /// The owner, as Telerik types it; it is the window's owner.
        /// </summary>
        public new ContentControl Owner
        {
            get => base.Owner;
            set => base.Owner = value as Window;
        }

        /// <summary>
        /// The result read after ShowDialog; setting it does not close the window.
        /// </summary>
        public new bool? DialogResult { get; set; }

        public event EventHandler<WindowPreviewClosedEventArgs> PreviewClosed;

        public new event EventHandler<WindowClosedEventArgs> Closed;

        protected override void OnClosing(CancelEventArgs e)
        {
            PreviewClosed?.Invoke(this, new WindowPreviewClosedEventArgs());
            base.OnClosing(e);
        }

        public void BringToFront() => Activate();

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            Closed?.Invoke(this, new WindowClosedEventArgs());
        }

        /// <summary>
        /// Shows the content and header in a modal window over the owner.
        /// </summary>
        public static void Alert(DialogParameters dialogParameters)
        {
            var alert = new RadWindow
            {
                Header = dialogParameters.Header,
                Content = dialogParameters.Content,
                Owner = dialogParameters.Owner as Window,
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
