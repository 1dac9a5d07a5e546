/*
 * Image viewer window with zoom and pan over a zoomAndPanControl that hosts a content element. A
 * mouse press records the pointer position and chooses a mode in mouseHandlingMode: Shift with the
 * left or right button means zooming, and a plain left button means panning. A chosen mode
 * captures the mouse. Moves while panning shift the content offset. The release applies one zoom
 * step in zooming mode, then releases capture and resets the mode to None. Wheel, buttons and
 * commands also zoom in 0.1 steps, with limits of 0.5 and 5.0 given to the control. Escape closes
 * the window, and closing disposes the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for DocumentViewerImageDialog.xaml
    /// </summary>
    public partial class DocumentViewerImageDialog : RadWindow
    {
        public enum MouseHandlingMode
        {
            None, DraggingRectangles, Panning, Zooming
        }

        /// <summary>
        /// Set on a matching press and reset to None on release, so it is None between gestures.
        /// </summary>
        MouseHandlingMode mouseHandlingMode;
        Point origZoomAndPanControlMouseDownPoint;
        /// <summary>
        /// Press position in content coordinates; panning measures each move against this fixed
        /// anchor.
        /// </summary>
        Point origContentMouseDownPoint;
        /// <summary>
        /// MouseUp uses the button of the press, not the one released, to choose between zooming in
        /// and out.
        /// </summary>
        MouseButton mouseButtonDown;

        public DocumentViewerImageDialog()
        {
            InitializeComponent();
            this.zoomAndPanControl.MinContentScale = 0.5;
            this.zoomAndPanControl.MaxContentScale = 5.0;
        }


        private void ZoomAndPanControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Focus canvas
            this.content.Focus();
            // Both logical focus and keyboard focus move to the content element.
            Keyboard.Focus(this.content);
            mouseButtonDown = e.ChangedButton;

            // Record current mouse position
            origZoomAndPanControlMouseDownPoint = e.GetPosition(this.zoomAndPanControl);
            // Record current mouse position on the content
            origContentMouseDownPoint = e.GetPosition(this.content);

            //detect the mouse mode
            if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0 && (e.ChangedButton == MouseButton.Left ||
            e.ChangedButton == MouseButton.Right))
            {
                // When Shift-key is pressed, mouse clicks have zooming effect
                this.mouseHandlingMode = MouseHandlingMode.Zooming;
            }
            else if (mouseButtonDown == MouseButton.Left)
            {
                // Any other button without Shift leaves the mode as it was, which is None after a
                // finished gesture, so such a press starts nothing.
                this.mouseHandlingMode = MouseHandlingMode.Panning;
            }
            if (this.mouseHandlingMode != MouseHandlingMode.None)
            {
                // Capture the mouse so that we eventually receive the mouse up event
                this.zoomAndPanControl.CaptureMouse();
                // Only presses that start a gesture are marked handled.
                e.Handled = true;
            }
        }

        private void ZoomAndPanControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // A release with no tracked gesture is left unhandled.
            if (this.mouseHandlingMode != MouseHandlingMode.None)
            {
                if (this.mouseHandlingMode == MouseHandlingMode.Zooming)
                {
                    // Zooming happens on release, not on press: Shift+left adds 0.1 to the scale
                    // and Shift+right subtracts 0.1.
                    if (mouseButtonDown == MouseButton.Left)
                    {
                        //zoom in
                        this.ZoomIn();
                    }
                    else if (mouseButtonDown == MouseButton.Right)
                    {
                        //zoom out
                        this.ZoomOut();
                    }
                }
                // Capture is released and the mode reset for both zooming and panning, which ends
                // the gesture.
                this.zoomAndPanControl.ReleaseMouseCapture();
                this.mouseHandlingMode = MouseHandlingMode.None;
                e.Handled = true;
            }
        }

        private void ZoomAndPanControl_MouseMove(object sender, MouseEventArgs e)
        {
            // Example: a press at content point (100,50) followed by a move to (110,45) gives a
            // vector of (10,-5). ContentOffsetX then drops by 10 and ContentOffsetY rises by 5.
            if (this.mouseHandlingMode == MouseHandlingMode.Panning)
            {
                //pan (scroll inside the image)
                Vector vector = e.GetPosition(this.content) - origContentMouseDownPoint;
                this.zoomAndPanControl.ContentOffsetX -= vector.X;
                this.zoomAndPanControl.ContentOffsetY -= vector.Y;
                e.Handled = true;
            }
        }

        private void ZoomAndPanControl_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The event is marked handled even when Delta is zero. Only the sign of Delta counts:
            // 120 and 240 both zoom in by one 0.1 step.
            e.Handled = true;
            if (e.Delta > 0)
            {
                //zoom in
                this.ZoomIn();
            }
            else if (e.Delta < 0)
            {
                //zoom out
                this.ZoomOut();
            }

        }
        /// <summary>
        /// The command handlers use the same 0.1 step as the buttons, the wheel and Shift-clicks.
        /// </summary>
        private void ZoomIn_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ZoomIn();
        }

        private void ZoomOut_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ZoomOut();
        }
        /// <summary>
        /// Steps are added, not multiplied: five ZoomIn calls from 1.0 give about 1.5, and one
        /// ZoomOut from 0.6 reaches about 0.5.
        /// </summary>
        private void ZoomOut()
        {
            zoomAndPanControl.ContentScale -= 0.1;
        }
        private void ZoomIn()
        {
            zoomAndPanControl.ContentScale += 0.1;
        }

        /// <summary>
        /// Rounds each coordinate half up to a whole number, so (2.5, -2.5) becomes (3, -2). Point
        /// is a struct, so the caller's value is not changed.
        /// </summary>
        Point RoundCoord(Point src)
        {
            src.X = Math.Floor(src.X + 0.5);
            src.Y = Math.Floor(src.Y + 0.5);
            return src;
        }

        private void XViewCanvasPaintRectangleOrEllipseDraw(Point point)
        {
            //Did nothing
        }
        private void XViewCanvasPaintILineDraw(Point point)
        {
            //Did nothing
        }
        private void XViewCanvasPaintPolygonDrawPoint(Point point, int clickCount)
        {
            //Did nothing
        }
        private void XViewCanvasPaintPolygonDraw(Point point)
        {
            //Did nothing
        }

        private void FinalizeCurrentSelection()
        {
            //Did nothing
        }


        public void SelectionMouseClick(object sender, MouseEventArgs e)
        {
            //Did nothing
        }

        private void XViewCanvasMoveSelection(Point point)
        {
            //Did nothing
        }

        /// <summary>
        /// Only Escape is acted on, and only when the key is released.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Runs after any close, including one started by Escape.
        /// </summary>
        private void RadWindow_Closed(object sender, Telerik.Windows.Controls.WindowClosedEventArgs e)
        {
            (this.DataContext as DocumentViewerImageDialogViewModel).Dispose();
        }

        /// <summary>
        /// The fit methods are left to the control; later 0.1 steps continue from whatever scale
        /// they set.
        /// </summary>
        private void FitToPageButton_Click(object sender, RoutedEventArgs e)
        {
            this.zoomAndPanControl.ScaleToFit();
        }

        internal void FitToWidthButton_Click(object sender, RoutedEventArgs e)
        {
            this.zoomAndPanControl.ScaleToWidth();
        }
        private void ZoomOutButton_Click(object sender, RoutedEventArgs e)
        {
            ZoomOut();
        }

        private void ZoomInButton_Click(object sender, RoutedEventArgs e)
        {
            ZoomIn();
        }

        private void Rectangle_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            //Did nothing
        }

        /// <summary>
        /// The cast throws if the sender's DataContext is some other non-null type; a null
        /// DataContext sets SelectedZone to null.
        /// </summary>
        private void Rectangle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The zone pressed is the one Delete Zone removes.
            (this.DataContext as DocumentViewerImageDialogViewModel).SelectedZone = (SelectionZone)((FrameworkElement)sender).DataContext;
        }

    }
}
