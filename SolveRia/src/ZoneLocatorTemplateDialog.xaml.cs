/*
 * A RadWindow dialog that shows content inside zoomAndPanControl and edits zone rectangles with
 * the mouse. Mouse-down handlers on the zoom control choose a MouseHandlingMode, and the move and
 * up handlers act on it. Rectangle handlers select, toggle and drag the view model's
 * SelectedItems. Window handlers clear the selection and track a drag-selection gesture. Right
 * mouse up stores a normalised point in the view model, and the context menu is rebuilt from the
 * view model each time it opens. The view model is disposed when the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolveRia
{
   /// <summary>
   /// Interaction logic for ZoneLocatorTemplateDialog.xaml
   /// </summary>
   public partial class ZoneLocatorTemplateDialog : RadWindow
   {
      /// <summary>
      /// Distance in content coordinates that the pointer must move from the press point before a
      /// press becomes a drag. For example, a move of (3,4) has length 5, which is not greater than
      /// 5, so it still counts as a click.
      /// </summary>
      private static readonly double DragThreshold = 5;

      public enum MouseHandlingMode
      {
         None,

         DraggingRectangles,
         Panning,
         Zooming,
         TextSelection
      }

      /// <summary>
      /// Set in ZoomAndPanControl_MouseDown and FitToWidthButton_Click, and reset to None in
      /// ZoomAndPanControl_MouseUp.
      /// </summary>
      private MouseHandlingMode mouseHandlingMode = MouseHandlingMode.None;

      private Point origZoomAndPanControlMouseDownPoint;
      /// <summary>
      /// Panning measures drift from this content-space point. The control-space point above is
      /// recorded but not read by the handlers here.
      /// </summary>
      private Point origContentMouseDownPoint;

      /// <summary>
      /// Read on mouse up to choose between zooming in (left) and zooming out (right).
      /// </summary>
      private MouseButton mouseButtonDown;

      private bool isLeftMouseButtonDownOnWindow = false;
      private bool isDraggingSelectionRect = false;

      /// <summary>
      /// This is shared by rectangle dragging, which advances it on every move, and by window drag
      /// selection, which keeps it fixed as the rectangle's anchor.
      /// </summary>
      private Point origMouseDownPoint;

      private bool isLeftMouseDownOnRectangle = false;
      private bool isLeftMouseAndControlDownOnRectangle = false;
      private bool isDraggingRectangle = false;

      public ZoneLocatorTemplateDialog()
      {
         InitializeComponent();

         // Configure the ZoomAndPanControl extents.  Note that the image may be
         // slightly larger than the canvas in order to provide some space around
         // the edges for drag selection.
         this.zoomAndPanControl.MinContentScale = 0.5;
         // These are the scale bounds given to the zoom control; ZoomIn and ZoomOut themselves
         // change the scale without checking them.
         this.zoomAndPanControl.MaxContentScale = 5;
      }

      private void ZoomAndPanControl_MouseDown(object sender, MouseButtonEventArgs e)
      {
         // Save starting point, used later when determining how much to scroll.
         this.content.Focus();
         Keyboard.Focus(this.content);

         this.mouseButtonDown = e.ChangedButton;
         this.origZoomAndPanControlMouseDownPoint = e.GetPosition(this.zoomAndPanControl);
         this.origContentMouseDownPoint = e.GetPosition(this.content);

         // The equality test means Ctrl must be the only modifier. Ctrl+Shift fails here and falls
         // through to the Shift bitmask test, so it zooms. Text selection returns before capture
         // and leaves the event unhandled.
         if (Keyboard.Modifiers == ModifierKeys.Control)
         {
            // Ctrl + mouse down initiates text selection mode.
            this.mouseHandlingMode = MouseHandlingMode.TextSelection;
            return;
         }

         if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0 &&
             (e.ChangedButton == MouseButton.Left ||
              e.ChangedButton == MouseButton.Right))
         {
            // Shift + left- or right-down initiates zooming mode.
            this.mouseHandlingMode = MouseHandlingMode.Zooming;
         } else if (this.mouseButtonDown == MouseButton.Left)
         {
            // Just a plain old left-down initiates panning mode.
            this.mouseHandlingMode = MouseHandlingMode.Panning;
         }

         // A right press without Shift leaves the mode unchanged, so it is neither captured nor
         // handled unless a mode was already set.
         if (this.mouseHandlingMode != MouseHandlingMode.None)
         {
            // Capture the mouse so that we eventually receive the mouse up event.
            this.zoomAndPanControl.CaptureMouse();
            e.Handled = true;
         }
      }

      private void ZoomAndPanControl_MouseUp(object sender, MouseButtonEventArgs e)
      {
         // The point is stored as a fraction of the content size. For example, (200,150) on
         // 800x600 content gives (0.25,0.25). This happens whatever mode is active.
         if (e.ChangedButton == MouseButton.Right)
         {
            Point pt = e.GetPosition(this.content);

            if (this.DataContext is ZoneLocatorTemplateDialogViewModel vm) vm.ContextPointF =
                     new System.Drawing.PointF(
                  (float)(pt.X / content.ActualWidth),
                  (float)(pt.Y / content.ActualHeight));
         }

         if (this.mouseHandlingMode != MouseHandlingMode.None)
         {
            if (this.mouseHandlingMode == MouseHandlingMode.Zooming)
            {
               if (this.mouseButtonDown == MouseButton.Left)
               {
                  // Shift + left-click zooms in on the content.
                  ZoomIn();
               }
               else if (this.mouseButtonDown == MouseButton.Right)
               {
                  // Shift + right-click zooms out from the content.
                  ZoomOut();
               }

            }

            this.zoomAndPanControl.ReleaseMouseCapture();
            this.mouseHandlingMode = MouseHandlingMode.None;
            e.Handled = true;
         }
      }

      private void ZoomAndPanControl_MouseMove(object sender, MouseEventArgs e)
      {
         if (this.mouseHandlingMode == MouseHandlingMode.TextSelection)
         {
            e.Handled = true;
         }

         // The drift is subtracted to keep the originally pressed content point under the cursor.
         // After the offset moves, the cursor's content position returns to that point, so the
         // reference point is never reset.
         if (this.mouseHandlingMode == MouseHandlingMode.Panning)
         {
            //
            // The user is left-dragging the mouse.
            // Pan the viewport by the appropriate amount.
            //
            Point content = e.GetPosition(this.content);
            Vector dragOffset = content - this.origContentMouseDownPoint;

            this.zoomAndPanControl.ContentOffsetX -= dragOffset.X;
            this.zoomAndPanControl.ContentOffsetY -= dragOffset.Y;

            e.Handled = true;
         }
      }

      private void ZoomAndPanControl_MouseWheel(object sender, MouseWheelEventArgs e)
      {
         // Always marked handled. A plain wheel scrolls by a fixed 18 units per event whatever the
         // size of Delta, so Delta values of 120 and 240 scroll the same.
         e.Handled = true;

         if (Keyboard.Modifiers == ModifierKeys.Control)
         {
            if (e.Delta > 0) ZoomIn();
            else if (e.Delta < 0) ZoomOut();
         }
         else
         {
            if (e.Delta > 0) zoomAndPanControl.ContentOffsetY -= 3 * 6;
            else if (e.Delta < 0) zoomAndPanControl.ContentOffsetY += 3 * 6;
         }
      }

      private void ZoomIn_Executed(object sender, ExecutedRoutedEventArgs e)
      {
         ZoomIn();
      }

      private void ZoomOut_Executed(object sender, ExecutedRoutedEventArgs e)
      {
         ZoomOut();
      }

      /// <summary>
      /// Fixed steps of 0.1 in ContentScale, for example 1.0 to 0.9 here and 1.0 to 1.1 in ZoomIn.
      /// </summary>
      private void ZoomOut()
      {
         this.zoomAndPanControl.ContentScale -= 0.1;
      }
      private void ZoomIn()
      {
         this.zoomAndPanControl.ContentScale += 0.1;
      }

      private void FitToPageButton_Click(object sender, RoutedEventArgs e)
      {
         this.zoomAndPanControl.ScaleToFit();
      }

      private void FitToWidthButton_Click(object sender, RoutedEventArgs e)
      {
         this.zoomAndPanControl.ScaleToWidth();

         this.mouseHandlingMode = MouseHandlingMode.Panning;  // so user can move image up and down
      }

      private void ZoomOutButton_Click(object sender, RoutedEventArgs e)
      {
         ZoomOut();
      }

      private void ZoomInButton_Click(object sender, RoutedEventArgs e)
      {
         ZoomIn();
      }

      private void Rectangle_MouseDown(object sender, MouseButtonEventArgs e)
      {
         // This and the other rectangle and window handlers do nothing unless the DataContext is a
         // ZoneLocatorTemplateDialogViewModel.
         if (!(this.DataContext is ZoneLocatorTemplateDialogViewModel vm)) return;

         if (e.ChangedButton != MouseButton.Left) return;

         FrameworkElement rectangle = (FrameworkElement)sender;
         LocatorZoneItemViewModel zone = (LocatorZoneItemViewModel)rectangle.DataContext;

         this.isLeftMouseDownOnRectangle = true;

         // A Ctrl toggle is only flagged here and applied in Rectangle_MouseUp. A Ctrl press that
         // turns into a drag therefore never toggles.
         if ((Keyboard.Modifiers & ModifierKeys.Control) != 0)
         {
            //Ctrl + left mouse down - Toggle selection
            this.isLeftMouseAndControlDownOnRectangle = true;
         }
         else
         {
            this.isLeftMouseAndControlDownOnRectangle = false;

            // When the selection is empty, the zone is added but SelectedItem is not set on this
            // path.
            if (vm.SelectedItems.Count == 0)
            {
               vm.SelectedItems.Add(zone);
            }
            else
            {
               //New selected item
               vm.SelectedItems.ForEach(p => p.IsSelected = false);
               vm.SelectedItems.Clear();

               vm.SelectedItems.Add(zone);
               vm.SelectedItem = zone;
            }
         }

         // Capture and track the mouse.
         rectangle.CaptureMouse();
         // Content-space press point, used for the drag threshold and as the base for incremental
         // drag offsets.
         this.origMouseDownPoint = e.GetPosition(this.content);

         // Handling the press keeps it from bubbling to outer handlers such as Window_MouseDown,
         // which would clear the selection just made.
         e.Handled = true;
      }

      private void Rectangle_MouseUp(object sender, MouseButtonEventArgs e)
      {
         if (!(this.DataContext is ZoneLocatorTemplateDialogViewModel vm)) return;

         if (this.isLeftMouseDownOnRectangle)
         {
            FrameworkElement rectangle = (FrameworkElement)sender;
            LocatorZoneItemViewModel zone = (LocatorZoneItemViewModel)rectangle.DataContext;

            // Selection changes on release only when no drag happened, so dragging a group leaves
            // the selection intact.
            if (!this.isDraggingRectangle)
            {
               if (this.isLeftMouseAndControlDownOnRectangle)
               {
                  if (vm.SelectedItems.Contains(zone))
                  {
                     vm.SelectedItems.Remove(zone);
                     zone.IsSelected = false;
                  }
                  else
                  {
                     vm.SelectedItems.Add(zone);
                     vm.SelectedItem = zone;
                  }
               }
               else if (vm.SelectedItems.Count != 1 || vm.SelectedItem != zone)
               {
                  vm.SelectedItems.Clear();
                  vm.SelectedItems.Add(zone);
                  vm.SelectedItem = zone;
               }
            }

            rectangle.ReleaseMouseCapture();
            this.isLeftMouseDownOnRectangle = false;
            this.isLeftMouseAndControlDownOnRectangle = false;
            e.Handled = true;
         }

         // The drag flag is cleared on every release, even one that did not start on a rectangle.
         this.isDraggingRectangle = false;
      }

      private void Rectangle_MouseMove(object sender, MouseEventArgs e)
      {
         if (!(this.DataContext is ZoneLocatorTemplateDialogViewModel vm)) return;

         if (this.isDraggingRectangle)
         {
            // Rectangle dragging
            Point position = e.GetPosition(this.content);
            // The offset is incremental, because the reference point moves to the current
            // position. For example, moving from (100,100) to (103,98) shifts every selected zone
            // by (+3,-2) and makes (103,98) the new reference.
            Vector offset = position - this.origMouseDownPoint;
            this.origMouseDownPoint = position;

            vm.SelectedItems.ForEach(zone => { zone.X += offset.X; zone.Y += offset.Y; });
         }
         else if (this.isLeftMouseDownOnRectangle)
         {
            Point position = e.GetPosition(this.content);

            // Until the pointer passes DragThreshold, moves only set the flag; no zone moves yet.
            if (Math.Abs((position - this.origMouseDownPoint).Length) > DragThreshold)
            {
               this.isDraggingRectangle = true;
            }

            e.Handled = true;
         }
      }

      private void Window_MouseDown(object sender, MouseButtonEventArgs e)
      {
         if (!(this.DataContext is ZoneLocatorTemplateDialogViewModel vm)) return;

         if (e.ChangedButton != MouseButton.Left) return;

         // Pressing empty window space drops the selection at once and starts tracking a possible
         // drag selection. The window captures the mouse so that it receives the release.
         vm.SelectedItems.Clear();
         vm.SelectedItem = null;

         this.isLeftMouseButtonDownOnWindow = true;
         this.origMouseDownPoint = e.GetPosition(this.content);
         this.CaptureMouse();
         e.Handled = true;
      }

      private void Window_MouseUp(object sender, MouseButtonEventArgs e)
      {
         if (!(this.DataContext is ZoneLocatorTemplateDialogViewModel vm)) return;

         if (e.ChangedButton != MouseButton.Left) return;

         // A release counts as a click unless a drag selection just ended. A click clears the
         // selection again, after mouse down already cleared it.
         bool isClick = true;

         if (this.isDraggingSelectionRect)
         {
            // Drag selection has ended
            this.isDraggingSelectionRect = false;
            ApplyDragSelectionRect();

            e.Handled = true;

            isClick = false;
         }

         if (this.isLeftMouseButtonDownOnWindow)
         {
            // Release the mouse capture and stop tracking it.
            this.isLeftMouseButtonDownOnWindow = false;
            this.ReleaseMouseCapture();

            e.Handled = true;
         }

         if (isClick)
         {
            vm.SelectedItems.Clear();
            vm.SelectedItem = null;
         }
      }

      private void Window_MouseMove(object sender, MouseEventArgs e)
      {
         if (!(this.DataContext is ZoneLocatorTemplateDialogViewModel vm)) return;

         if (this.isDraggingSelectionRect)
         {
            // Drag selection is in progress.
            Point currentPoint = e.GetPosition(this.content);
           // Unlike rectangle dragging, the anchor stays at the press point, so each update spans
           // from the original press to the current position.
           UpdateDragSelectionRect(this.origMouseDownPoint, currentPoint);

            e.Handled = true;
         }
         else if (this.isLeftMouseButtonDownOnWindow)
         {
            // The user is left-dragging the mouse, but don't initiate drag selection until
            // they have dragged past the threshold value.
            Point dragPoint = e.GetPosition(this.content);

            // The first move beyond DragThreshold switches to drag selection. Later moves take the
            // branch above.
            if (Math.Abs((dragPoint - this.origMouseDownPoint).Length) > DragThreshold)
            {
               // When the mouse has been dragged more than the threshold value commence drag selection.
               this.isDraggingSelectionRect = true;
              InitDragSelectionRect(this.origMouseDownPoint, dragPoint);
            }

            e.Handled = true;
         }
      }

      private void InitDragSelectionRect(Point pt1, Point pt2)
      {
         //Ignore drag selection
      }

      private void UpdateDragSelectionRect(Point pt1, Point pt2)
      {
         //Ignore drag selection
      }

      private void ApplyDragSelectionRect()
      {
         //Ignore drag selection
      }

      /// <summary>
      /// Disposes the view model when the window closes, assuming the DataContext is a
      /// ZoneLocatorTemplateDialogViewModel.
      /// </summary>
      private void TemplateEditor_Closed(object sender, WindowClosedEventArgs e)
      {
         (this.DataContext as ZoneLocatorTemplateDialogViewModel).Dispose();
      }

      private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
      {
         // Work around bug received from legacy project.
         // Here the textbox gets the focus and lose it after the window is open
         if (!(sender as TextBox).IsFocused)
         {
            (sender as TextBox).Focus(); 
         }
      }

      /// <summary>
      /// Put the context menu into the vm, with events
      /// </summary>
      private void RadContextMenu_Opening(object sender, RadRoutedEventArgs e)
      {
         var viewModel = this.DataContext as ZoneLocatorTemplateDialogViewModel;

         // The menu is composed again on every opening, before its items are bound, so it reflects
         // the view model's current state.
         viewModel.ComposeContextMenu();

         (sender as RadContextMenu).ItemsSource = viewModel.ContextMenuItems;
      }
   }
}
