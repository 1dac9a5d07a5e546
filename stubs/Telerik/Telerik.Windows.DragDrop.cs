// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.DragDrop: the drag-drop manager's
// routed events and handlers, their event arguments and the payload lookup.
using System.Windows;

namespace Telerik.Windows.DragDrop
{
    public delegate void DragInitializeEventHandler(object sender, DragInitializeEventArgs e);

    public delegate void DragEventHandler(object sender, DragEventArgs e);

    public class DragInitializeEventArgs : RadRoutedEventArgs
    {
        public object Data { get; set; }
        public bool Cancel { get; set; }
    }

    public class DragEventArgs : RadRoutedEventArgs
    {
        public object Data { get; set; }
    }

    /// <summary>
    /// The handlers are added to the element's routed events; the real drag engine raises them.
    /// </summary>
    public static class DragDropManager
    {
        public static readonly RoutedEvent DragInitializeEvent = EventManager.RegisterRoutedEvent("DragInitialize", RoutingStrategy.Bubble, typeof(DragInitializeEventHandler), typeof(DragDropManager));
        public static readonly RoutedEvent DragOverEvent = EventManager.RegisterRoutedEvent("DragOver", RoutingStrategy.Bubble, typeof(DragEventHandler), typeof(DragDropManager));
        public static readonly RoutedEvent DropEvent = EventManager.RegisterRoutedEvent("Drop", RoutingStrategy.Bubble, typeof(DragEventHandler), typeof(DragDropManager));

        public static void AddDragInitializeHandler(DependencyObject element, DragInitializeEventHandler handler, bool handledEventsToo) =>
            ((UIElement)element).AddHandler(DragInitializeEvent, handler, handledEventsToo);

        public static void AddDragOverHandler(DependencyObject element, DragEventHandler handler, bool handledEventsToo) =>
            ((UIElement)element).AddHandler(DragOverEvent, handler, handledEventsToo);

        public static void AddDropHandler(DependencyObject element, DragEventHandler handler, bool handledEventsToo) =>
            ((UIElement)element).AddHandler(DropEvent, handler, handledEventsToo);
    }

    public static class DragDropPayloadManager
    {
        /// <summary>
        /// The payload's data of the format, or null.
        /// </summary>
        public static object GetDataFromObject(object draggedData, string format) =>
            draggedData is IDataObject data && data.GetDataPresent(format) ? data.GetData(format) : null;
    }
}
