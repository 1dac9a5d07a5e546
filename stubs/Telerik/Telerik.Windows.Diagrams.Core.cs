// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Diagrams.Core: the shape and connection
// interfaces, cap types, manipulation kinds, the serialization bag of the graph sources, the zoom
// limits and the Rect inflating extension.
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
