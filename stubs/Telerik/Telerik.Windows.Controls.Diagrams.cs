// Stand-in for Telerik UI for WPF, the diagram: RadDiagram (a WPF ListBox of shapes and
// connections), RadDiagramShape, RadDiagramConnection (namespace Telerik.Windows.Controls), and from
// Telerik.Windows.Controls.Diagrams the diagram's event arguments and the shape geometry factory.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;

namespace Telerik.Windows.Controls
{
    public class RadDiagram : ListBox
    {
        public static readonly DependencyProperty GraphSourceProperty =
            DependencyProperty.Register(nameof(GraphSource), typeof(object), typeof(RadDiagram));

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

        public void Clear() => Items.Clear();

        /// <summary>
        /// The union of the shapes' bounds (Position and size).
        /// </summary>
        public Rect CalculateEnclosingBounds(bool onlySelected, bool includeConnections)
        {
            Rect bounds = Rect.Empty;
            foreach (RadDiagramShape shape in Items.OfType<RadDiagramShape>().Where(s => !onlySelected || s == SelectedItem))
                bounds.Union(new Rect(shape.Position, new Size(shape.Width, shape.Height)));
            return bounds;
        }

        /// <summary>
        /// Zoom and scrolling are the real diagram's own; the stand-in keeps the view as it is.
        /// </summary>
        public void AutoFit(Thickness padding, bool useAnimation)
        {
        }

        public void Scroll(double horizontalOffset, double verticalOffset)
        {
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            ItemsChanged?.Invoke(this, new DiagramItemsChangedEventArgs { Action = e.Action, NewItems = e.NewItems, OldItems = e.OldItems });
        }

        protected override bool IsItemItsOwnContainerOverride(object item) => item is ContentControl;
    }

    public class RadDiagramShape : ContentControl, IShape
    {
        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.Register(nameof(Position), typeof(Point), typeof(RadDiagramShape));

        public Point Position
        {
            get => (Point)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }
    }

    public class RadDiagramConnection : ContentControl, IConnection
    {
        public IShape Source { get; set; }
        public IShape Target { get; set; }
        public string SourceConnectorPosition { get; set; }
        public string TargetConnectorPosition { get; set; }
        public CapType SourceCapType { get; set; }
        public CapType TargetCapType { get; set; }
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
