// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Diagrams.Core: the shape, connection,
// link and graph source interfaces, cap types, manipulation kinds, the serialization bag of the graph
// sources, the zoom limits and the Rect inflating extension.
using System.Collections;
using System.Collections.Generic;
using System.Windows;

namespace Telerik.Windows.Diagrams.Core
{
    public interface IShape
    {
        object Content { get; set; }
    }

    public interface IConnection
    {
        object Content { get; set; }
        string SourceConnectorPosition { get; set; }
    }

    public interface ILink
    {
        object Source { get; set; }
        object Target { get; set; }
    }

    /// <summary>
    /// What a diagram shows: its items as shapes, its links as connections.
    /// </summary>
    public interface IGraphSource
    {
        IEnumerable Items { get; }
        IEnumerable<ILink> Links { get; }
    }

    /// <summary>
    /// A graph source the diagram edits: links drawn and items or links deleted on the diagram.
    /// </summary>
    public interface IObservableGraphSource : IGraphSource
    {
        ILink CreateLink(object source, object target);
        void AddLink(ILink link);
        bool RemoveLink(ILink link);
        bool RemoveItem(object item);
    }

    public enum CapType
    {
        None,
        Arrow1,
        Arrow1Filled
    }

    public enum ManipulationStatus
    {
        Moving,
        Attaching,
        Detaching
    }

    public enum ManipulationPointType
    {
        Start,
        End
    }

    /// <summary>
    /// The values a graph source writes for one item; an absent key reads as null.
    /// </summary>
    public class SerializationInfo
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[string key]
        {
            get => values.TryGetValue(key, out object value) ? value : null;
            set => values[key] = value;
        }
    }

    public static class DiagramConstants
    {
        public static double MinimumZoom { get; set; } = 0.5;
    }

    public static class RectExtensions
    {
        /// <summary>
        /// The rect grown by size on each side.
        /// </summary>
        public static Rect InflateRect(this Rect rect, double size) => Rect.Inflate(rect, size, size);
    }
}
