// Stand-in for Telerik UI for WPF, the diagram: RadDiagram (a WPF ListBox of shapes and
// connections on a canvas, showing and editing its graph source), RadDiagramShape,
// RadDiagramConnection (namespace Telerik.Windows.Controls), and from
// Telerik.Windows.Controls.Diagrams the diagram's event arguments and the shape geometry factory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;

namespace Telerik.Windows.Controls
{
    public class RadDiagram : ListBox
    {
        public static readonly DependencyProperty GraphSourceProperty =
            DependencyProperty.Register(nameof(GraphSource), typeof(object), typeof(RadDiagram),
                new PropertyMetadata((d, e) => ((RadDiagram)d).OnGraphSourceChanged(e.OldValue as IGraphSource)));

        /// <summary>
        /// The item whose container is made next: ItemsControl asks IsItemItsOwnContainer just before.
        /// </summary>
        private object containerItem;

        private RadDiagramShape pressedShape;
        private Point lastPoint;
        private bool connecting;

        public RadDiagram()
        {
            // Shapes stand where their Position puts them, on a canvas the scroll viewer scrolls over.
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(ItemsCanvas)));
        }

        /// <summary>
        /// Its items are shown as shapes and its links as connections, following its changes.
        /// </summary>
        public object GraphSource
        {
            get => GetValue(GraphSourceProperty);
            set => SetValue(GraphSourceProperty, value);
        }

        /// <summary>
        /// Styles the shapes; the stand-in's shapes are its item containers.
        /// </summary>
        public StyleSelector ShapeStyleSelector
        {
            get => ItemContainerStyleSelector;
            set => ItemContainerStyleSelector = value;
        }

        public event EventHandler<DiagramItemsChangedEventArgs> ItemsChanged;
        public event EventHandler<ManipulationRoutedEventArgs> ConnectionManipulationStarted;
        public event EventHandler<ManipulationRoutedEventArgs> ConnectionManipulationCompleted;
        public event EventHandler<ShapeRoutedEventArgs> ShapeDoubleClicked;
        public event EventHandler<DiagramZoomEventArgs> PreviewZoom;

        /// <summary>
        /// Removes every item; with a graph source, its links and items are removed from it.
        /// </summary>
        public void Clear()
        {
            if (GraphSource is IObservableGraphSource graph)
            {
                foreach (ILink link in graph.Links.ToList())
                    graph.RemoveLink(link);
                foreach (object item in graph.Items.Cast<object>().ToList())
                    graph.RemoveItem(item);
            }
            else
                Items.Clear();
        }

        /// <summary>
        /// The union of the shapes' bounds (Position and size) and of the connections' lines.
        /// </summary>
        public Rect CalculateEnclosingBounds(bool includeShapes, bool includeConnections)
        {
            Rect bounds = Rect.Empty;
            foreach (object item in Items)
            {
                DependencyObject container = ItemContainerGenerator.ContainerFromItem(item);
                if (includeShapes && container is RadDiagramShape shape)
                    bounds.Union(shape.Bounds);
                if (includeConnections && container is RadDiagramConnection connection)
                    bounds.Union(connection.Bounds);
            }
            return bounds;
        }

        /// <summary>
        /// The scroll viewer of its ListBox template, inside the template's border.
        /// </summary>
        private ScrollViewer ScrollHost =>
            (VisualTreeHelper.GetChildrenCount(this) > 0 ? VisualTreeHelper.GetChild(this, 0) as Decorator : null)?.Child as ScrollViewer;

        /// <summary>
        /// Scrolls the shapes' top left (less the padding) into view; the stand-in does not zoom.
        /// </summary>
        public void AutoFit(Thickness padding, bool useAnimation)
        {
            Rect bounds = CalculateEnclosingBounds(true, false);
            if (!bounds.IsEmpty)
            {
                ScrollHost?.ScrollToHorizontalOffset(bounds.Left - padding.Left);
                ScrollHost?.ScrollToVerticalOffset(bounds.Top - padding.Top);
            }
        }

        /// <summary>
        /// Moves the view by the offsets: positive ones show what lies left and up, as the wheel
        /// turned up (a positive delta) does.
        /// </summary>
        public void Scroll(double horizontalOffset, double verticalOffset)
        {
            ScrollViewer viewer = ScrollHost;
            viewer?.ScrollToHorizontalOffset(viewer.HorizontalOffset - horizontalOffset);
            viewer?.ScrollToVerticalOffset(viewer.VerticalOffset - verticalOffset);
        }

        private void OnGraphSourceChanged(IGraphSource oldSource)
        {
            foreach (INotifyCollectionChanged collection in Collections(oldSource))
                collection.CollectionChanged -= OnGraphChanged;
            foreach (INotifyCollectionChanged collection in Collections(GraphSource as IGraphSource))
                collection.CollectionChanged += OnGraphChanged;
            ShowGraph();
        }

        private static IEnumerable<INotifyCollectionChanged> Collections(IGraphSource source) =>
            source == null ? Enumerable.Empty<INotifyCollectionChanged>() : new object[] { source.Items, source.Links }.OfType<INotifyCollectionChanged>();

        private void OnGraphChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
                foreach (object item in e.NewItems)
                    Items.Add(item);
            else if (e.Action == NotifyCollectionChangedAction.Remove)
                foreach (object item in e.OldItems)
                    Items.Remove(item);
            else
                ShowGraph();
        }

        /// <summary>
        /// The graph source's items, then its links, whose connections find their shapes among them.
        /// </summary>
        private void ShowGraph()
        {
            Items.Clear();
            if (GraphSource is IGraphSource graph)
                foreach (object item in graph.Items.Cast<object>().Concat(graph.Links))
                    Items.Add(item);
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            ItemsChanged?.Invoke(this, new DiagramItemsChangedEventArgs { Action = e.Action, NewItems = e.NewItems, OldItems = e.OldItems });
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            containerItem = item;
            return item is ContentControl;
        }

        protected override DependencyObject GetContainerForItemOverride() =>
            containerItem is ILink ? new RadDiagramConnection() : new RadDiagramShape();

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (element is RadDiagramConnection connection && item is ILink link)
            {
                connection.Source = ItemContainerGenerator.ContainerFromItem(link.Source) as IShape;
                connection.Target = ItemContainerGenerator.ContainerFromItem(link.Target) as IShape;
            }
        }

        /// <summary>
        /// A double click opens the shape (ShapeDoubleClicked); a drag moves it; a drag with Shift
        /// held draws a connection from it to another shape where the mouse is let go, as the real
        /// diagram draws one from a shape's connector.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            pressedShape = ContainerFromElement((DependencyObject)e.OriginalSource) as RadDiagramShape;
            lastPoint = e.GetPosition(this);
            connecting = pressedShape != null && Keyboard.Modifiers == ModifierKeys.Shift;
            if (pressedShape != null && e.ClickCount == 2)
            {
                ShapeDoubleClicked?.Invoke(this, new ShapeRoutedEventArgs { Shape = pressedShape });
                pressedShape = null;
            }
            else if (connecting && IsRefused(ConnectionManipulationStarted, pressedShape, new RadDiagramConnection { Source = pressedShape }, ManipulationPointType.Start))
                pressedShape = null;
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            if (pressedShape == null || connecting || e.LeftButton != MouseButtonState.Pressed)
                return;
            Point point = e.GetPosition(this);
            // SetCurrentValue keeps the style's two-way binding, which carries the move to the node.
            pressedShape.SetCurrentValue(RadDiagramShape.PositionProperty, pressedShape.Position + (point - lastPoint));
            lastPoint = point;
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            var target = ContainerFromElement((DependencyObject)e.OriginalSource) as RadDiagramShape;
            if (connecting && pressedShape != null && target != null && target != pressedShape && GraphSource is IObservableGraphSource graph)
            {
                ILink link = graph.CreateLink(pressedShape.Content, target.Content);
                var connection = new RadDiagramConnection { Content = link, Source = pressedShape, Target = target };
                if (!IsRefused(ConnectionManipulationCompleted, target, connection, ManipulationPointType.End))
                    graph.AddLink(link);
            }
            pressedShape = null;
        }

        /// <summary>
        /// Raises a connection manipulation of attaching to the shape; true when a handler refuses it.
        /// </summary>
        private bool IsRefused(EventHandler<ManipulationRoutedEventArgs> handler, RadDiagramShape shape, RadDiagramConnection connection, ManipulationPointType point)
        {
            var args = new ManipulationRoutedEventArgs
            {
                Shape = shape,
                Connection = connection,
                ManipulationStatus = ManipulationStatus.Attaching,
                ManipulationPoint = new ConnectionManipulationPoint { Type = point }
            };
            handler?.Invoke(this, args);
            return args.Handled;
        }

        /// <summary>
        /// Delete removes the selected item from the graph source, a shape with its connections.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            object selected = SelectedItem;
            if (e.Key == Key.Delete && selected != null && GraphSource is IObservableGraphSource graph)
            {
                foreach (ILink link in graph.Links.Where(l => l == selected || l.Source == selected || l.Target == selected).ToList())
                    graph.RemoveLink(link);
                graph.RemoveItem(selected);
                e.Handled = true;
            }
            else
                base.OnKeyDown(e);
        }

        /// <summary>
        /// A canvas as large as its children reach (the largest Left + width and Top + height), so
        /// the diagram's scroll viewer scrolls over them.
        /// </summary>
        private class ItemsCanvas : Canvas
        {
            protected override Size MeasureOverride(Size constraint)
            {
                base.MeasureOverride(constraint);
                var size = new Size();
                foreach (UIElement child in InternalChildren)
                {
                    double left = GetLeft(child), top = GetTop(child);
                    size.Width = Math.Max(size.Width, (double.IsNaN(left) ? 0 : left) + child.DesiredSize.Width);
                    size.Height = Math.Max(size.Height, (double.IsNaN(top) ? 0 : top) + child.DesiredSize.Height);
                }
                return size;
            }
        }
    }

    public class RadDiagramShape : ListBoxItem, IShape
    {
        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.Register(nameof(Position), typeof(Point), typeof(RadDiagramShape),
                new FrameworkPropertyMetadata(new Point(), FrameworkPropertyMetadataOptions.AffectsParentMeasure, (d, e) =>
                {
                    Canvas.SetLeft((UIElement)d, ((Point)e.NewValue).X);
                    Canvas.SetTop((UIElement)d, ((Point)e.NewValue).Y);
                }));

        public Point Position
        {
            get => (Point)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        internal Rect Bounds => new Rect(Position, new Size(ActualWidth, ActualHeight));
    }

    /// <summary>
    /// A line with an arrow head from its source shape's edge to its target shape's edge; its
    /// content (the link's text) stands at the middle.
    /// </summary>
    public class RadDiagramConnection : ListBoxItem, IConnection
    {
        private Point start;
        private Point end;

        public RadDiagramConnection()
        {
            LayoutUpdated += (sender, e) => FollowShapes();
        }

        public IShape Source { get; set; }
        public IShape Target { get; set; }
        public string SourceConnectorPosition { get; set; }
        public string TargetConnectorPosition { get; set; }
        public CapType SourceCapType { get; set; }
        public CapType TargetCapType { get; set; }

        internal Rect Bounds => Source == null || Target == null ? Rect.Empty : new Rect(start, end);

        private Point Middle => start + (end - start) / 2;

        /// <summary>
        /// Moves the line after its shapes, once they have been laid out.
        /// </summary>
        private void FollowShapes()
        {
            if (!(Source is RadDiagramShape source) || !(Target is RadDiagramShape target))
                return;
            Rect from = source.Bounds;
            Rect to = target.Bounds;
            Vector direction = Center(to) - Center(from);
            if (direction.Length == 0)
                return;
            Point newStart = Center(from) + direction * EdgeScale(from, direction);
            Point newEnd = Center(to) - direction * EdgeScale(to, direction);
            if (newStart == start && newEnd == end)
                return;
            start = newStart;
            end = newEnd;
            Canvas.SetLeft(this, Middle.X);
            Canvas.SetTop(this, Middle.Y);
            InvalidateVisual();
        }

        private static Point Center(Rect rect) => new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);

        /// <summary>
        /// The share of the direction from the rect's center to its edge.
        /// </summary>
        private static double EdgeScale(Rect rect, Vector direction) =>
            Math.Min(direction.X == 0 ? double.PositiveInfinity : rect.Width / 2 / Math.Abs(direction.X),
                direction.Y == 0 ? double.PositiveInfinity : rect.Height / 2 / Math.Abs(direction.Y));

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            Vector offset = (Vector)Middle;
            Point from = start - offset;
            Point to = end - offset;
            var pen = new Pen(Foreground, 1);
            drawingContext.DrawLine(pen, from, to);
            Vector back = from - to;
            if (back.Length == 0)
                return;
            back.Normalize();
            var side = new Vector(-back.Y, back.X) * 4;
            var head = new StreamGeometry();
            using (StreamGeometryContext context = head.Open())
            {
                context.BeginFigure(to, true, true);
                context.PolyLineTo(new[] { to + back * 10 + side, to + back * 10 - side }, true, false);
            }
            drawingContext.DrawGeometry(Foreground, pen, head);
        }
    }
}

namespace Telerik.Windows.Controls.Diagrams
{
    public class DiagramItemsChangedEventArgs : RadRoutedEventArgs
    {
        public NotifyCollectionChangedAction Action { get; set; }
        public IList NewItems { get; set; }
        public IList OldItems { get; set; }
    }

    public class ManipulationRoutedEventArgs : RadRoutedEventArgs
    {
        public IShape Shape { get; set; }
        public IConnection Connection { get; set; }
        public ManipulationStatus ManipulationStatus { get; set; }
        public ConnectionManipulationPoint ManipulationPoint { get; set; }
    }

    public class ConnectionManipulationPoint
    {
        public ManipulationPointType Type { get; set; }
    }

    public class ShapeRoutedEventArgs : RadRoutedEventArgs
    {
        public IShape Shape { get; set; }
    }

    public class DiagramZoomEventArgs : RadRoutedEventArgs
    {
    }

    public enum CommonShapeType
    {
        RectangleShape,
        EllipseShape
    }

    public static class ShapeFactory
    {
        /// <summary>
        /// The outline of the shape type in a unit square.
        /// </summary>
        public static Geometry GetShapeGeometry(CommonShapeType shapeType) =>
            shapeType == CommonShapeType.EllipseShape
                ? new EllipseGeometry(new Rect(0, 0, 1, 1))
                : new RectangleGeometry(new Rect(0, 0, 1, 1));
    }
}
