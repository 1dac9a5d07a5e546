/*
 * Makes a Border zoom its child with left Ctrl plus the mouse wheel and pan it by dragging with
 * the left button. Assigning a new child runs Initialize, which gives the child a group holding a
 * scale and then a translation, and hooks the border's mouse events. Every later method finds
 * those two transforms by type, so the child's RenderTransform must stay that group. Wheel zoom
 * stores its pointer position and calls PerformZoom, while a drag keeps its starting pointer and
 * translation in shared fields until MouseMove uses them. Right-clicking with left Ctrl held
 * resets the view.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SolveRia
{
  public class ZoomBorder : Border
  {
    private UIElement child = null;
    /// <summary>
    /// Translation the child had when the current drag began.
    /// </summary>
    private Point origin;
    /// <summary>
    /// Pointer position, relative to this border, when the current drag began.
    /// </summary>
    private Point start;
    /// <summary>
    /// Last wheel position in the child's coordinates; (0,0) counts as not yet set.
    /// </summary>
    private Point lastZoomCenter;

    /// <summary>
    /// Casting to TransformGroup and calling First both throw if the group Initialize built has
    /// been replaced.
    /// </summary>
    TranslateTransform GetTranslateTransform(UIElement element)
    {
      TransformGroup group = (TransformGroup)element.RenderTransform;
      return (TranslateTransform)group.Children.First(tr => tr is TranslateTransform);
    }

    ScaleTransform GetScaleTransform(UIElement element)
    {
      TransformGroup group = (TransformGroup)element.RenderTransform;
      return (ScaleTransform)group.Children.First(tr => tr is ScaleTransform);
    }

    public override UIElement Child
    {
      get { return base.Child; }
      set
      {
        // Initialize runs only for a non-null child that differs from the current one, before the
        // base property stores it.
        if (value != null && value != this.Child)
        {
          this.Initialize(value);
        }
        base.Child = value;
      }
    }

    public void Initialize(UIElement element)
    {
      this.child = element;
      if (child != null)
      {
        TransformGroup group = new TransformGroup();
        ScaleTransform st = new ScaleTransform();
        // Scale comes before translation, so translation values are in unscaled parent pixels.
        group.Children.Add(st);
        TranslateTransform tt = new TranslateTransform();
        group.Children.Add(tt);
        child.RenderTransform = group;
        // Scaling about the top-left corner is what PerformZoom's formulas assume.
        child.RenderTransformOrigin = new Point(0.0, 0.0);
        this.MouseWheel += new MouseWheelEventHandler(child_MouseWheel);
        this.MouseLeftButtonDown += new MouseButtonEventHandler(child_MouseLeftButtonDown);
        this.MouseLeftButtonUp += new MouseButtonEventHandler(child_MouseLeftButtonUp);
        this.MouseMove += new MouseEventHandler(child_MouseMove);
        this.PreviewMouseRightButtonDown += new MouseButtonEventHandler(child_PreviewMouseRightButtonDown);
        (this.child as Canvas).DataContextChanged += Canvas_DataContextChanged;
      }
    }

    private void Canvas_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      _ = (this.child as Canvas).DataContext;
    }

    /// <summary>
    /// zoomFactor is a percentage: with ScaleX 1.2 and zoomFactor 150, the delta passed on is 0.3,
    /// giving scale 1.5; zoomFactor 120 returns early.
    /// </summary>
    private void ZoomBorder_ZoomFactorChanged(int zoomFactor)
    {
      Canvas innerCanvas = this.child as Canvas;
      ScaleTransform newTransform = GetScaleTransform(this.child);

      if (Math.Round(newTransform.ScaleX, 5) * 100 == zoomFactor)
      {
        //nothing to do
        return;
      }
      UIElement panel = VisualTreeHelper.GetParent(innerCanvas) as UIElement;
      // With no wheel position recorded, zooms about the canvas centre in its parent's
      // coordinates.
      if (lastZoomCenter.X == 0 && lastZoomCenter.Y == 0)
      {
        lastZoomCenter = innerCanvas.TranslatePoint(new Point(innerCanvas.ActualWidth / 2, innerCanvas.ActualHeight / 2), panel);
      }
      PerformZoom(lastZoomCenter, (zoomFactor / 100.0 - newTransform.ScaleX));
    }

    public void Reset()
    {
      // Only acts while left Ctrl is down, so a plain right-click leaves the view alone.
      if (child != null && Keyboard.IsKeyDown(Key.LeftCtrl))
      {
        UIElement panel = VisualTreeHelper.GetParent(this) as UIElement;
        Point pan = TranslatePoint(new Point(0, 0), panel);

        ScaleTransform zoom = GetScaleTransform(child);
        zoom.ScaleX = 1;
        zoom.ScaleY = 1;

        TranslateTransform pant = GetTranslateTransform(child);
        pant.X = 0;
        pant.Y = 0;
      }
    }

    /// <summary>
    /// Adds zoom to both scales and shifts the translation so the point relative stays under the
    /// same screen spot. Example: relative.X 100, scale 1, pan 0 gives x 100; zoom 0.2 makes scale
    /// 1.2 and pan min(100 - 120, 0) = -20, and 100 * 1.2 - 20 is 100 again.
    /// </summary>
    private void PerformZoom(Point relative, double zoom)
    {
      Canvas inner = this.child as Canvas;
      ScaleTransform zoomTransform = GetScaleTransform(this.child);
      TranslateTransform panTransform = GetTranslateTransform(this.child);
      double x = relative.X * zoomTransform.ScaleX + panTransform.X;
      double y = relative.Y * zoomTransform.ScaleY + panTransform.Y;
      zoomTransform.ScaleX += zoom;
      zoomTransform.ScaleY += zoom;

      Point bottomRight = new Point(
        inner.ActualWidth * zoomTransform.ScaleX + panTransform.X,
        inner.ActualHeight * zoomTransform.ScaleY + panTransform.Y);

      // Capping at zero keeps the content's top-left edge from moving right or down past its
      // origin.
      panTransform.X = Math.Min(x - relative.X * zoomTransform.ScaleX, 0);
      panTransform.Y = Math.Min(y - relative.Y * zoomTransform.ScaleY, 0);

      Point bottomRight2 = new Point(
        inner.ActualWidth * zoomTransform.ScaleX + panTransform.X,
        inner.ActualHeight * zoomTransform.ScaleY + panTransform.Y);

      // When the scaled right edge falls short of the canvas width, the gap times the scale is
      // added back. With width 200, scale 0.8 and pan -20 the edge is at 140, so pan gains 160 -
      // 112 = 48.
      if (bottomRight2.X < inner.ActualWidth)
      {
        panTransform.X = panTransform.X + (inner.ActualWidth * zoomTransform.ScaleX - bottomRight2.X * zoomTransform.ScaleX);
      }
      if (bottomRight2.Y < inner.ActualHeight)
      {
        panTransform.Y = panTransform.Y + (inner.ActualHeight * zoomTransform.ScaleY - bottomRight2.Y * zoomTransform.ScaleY);

      }
      Point bottomRight3 = new Point(
        inner.ActualWidth * zoomTransform.ScaleX + panTransform.X,
        inner.ActualHeight * zoomTransform.ScaleY + panTransform.Y);
    }

    private void child_MouseWheel(object sender, MouseWheelEventArgs e)
    {
      if (child != null && Keyboard.IsKeyDown(Key.LeftCtrl))
      {
        ScaleTransform zoomTransform = GetScaleTransform(this.child);
        TranslateTransform panTransform = GetTranslateTransform(this.child);
        // Each notch moves the scale by 0.2 whatever the size of Delta.
        double dRelativeDelta = e.Delta > 0 ? (0.2) : (-0.2); // determines how much "zoom" to zoom in each "wheel click" of the mouse


        if (e.Delta <= 0)
        {
          // Zooming out stops once either scale is below 0.4, so the smallest reachable scale is
          // about 0.2.
          if (zoomTransform.ScaleX < 0.4 || zoomTransform.ScaleY < 0.4)
          {
            return;
          }
        }

        lastZoomCenter = e.GetPosition(child);
        PerformZoom(e.GetPosition(child), dRelativeDelta);
      }
    }

    private void child_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      if (child != null)
      {
        TranslateTransform panTransform = GetTranslateTransform(this.child);
        start = e.GetPosition(this);
        origin = new Point(panTransform.X, panTransform.Y);
        this.Cursor = Cursors.Hand;
        // Capturing on the child keeps move and release events arriving during the drag; they
        // bubble up to this border's handlers.
        child.CaptureMouse();
      }
    }

    private void child_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      if (child != null)
      {
        child.ReleaseMouseCapture();
        this.Cursor = Cursors.Arrow;
      }
    }

    void child_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
      this.Reset();
    }

    private void child_MouseMove(object sender, MouseEventArgs e)
    {
      if (child != null)
      {
        Canvas inner = this.child as Canvas;
        if (child.IsMouseCaptured)
        {
          TranslateTransform panTransform = GetTranslateTransform(this.child);
          ScaleTransform zoomTransform = GetScaleTransform(this.child);
          // v is how far the pointer has moved left and up since the drag began.
          Vector v = start - e.GetPosition(this);
          UIElement panel = VisualTreeHelper.GetParent(inner) as UIElement;

          Point bottomRight = inner.TranslatePoint(
            new Point(
              inner.ActualWidth,
              inner.ActualHeight),
              panel);

          // bottomRight.X minus the width is how far the scaled canvas reaches past its right
          // edge. A drag within that distance moves by v; a longer one moves only by that
          // distance. Both results are capped at zero.
          if (bottomRight.X - inner.ActualWidth >= v.X)
            panTransform.X = Math.Min(origin.X - v.X, 0);
          else
            panTransform.X = Math.Min(origin.X - (bottomRight.X - inner.ActualWidth), 0);


          if (bottomRight.Y - inner.ActualHeight >= v.Y)
            panTransform.Y = Math.Min(origin.Y - v.Y, 0);
          else
            panTransform.Y = Math.Min(origin.Y - (bottomRight.Y - inner.ActualHeight), 0);
        }
      }
    }

    /// <summary>
    /// Rounds half up: 2.5 becomes 3 and -2.5 becomes -2. Point is a struct, so the caller's value
    /// is unchanged.
    /// </summary>
    private Point RoundCoord(Point src)
    {
      src.X = System.Math.Floor(src.X + 0.5);
      src.Y = System.Math.Floor(src.Y + 0.5);
      return src;
    }
  }
}
