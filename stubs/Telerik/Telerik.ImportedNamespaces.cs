// Stand-in for Telerik UI for WPF: namespaces that the project imports but calls nothing in. A
// namespace is seen by a referencing project only through a type, so each holds one empty marker.

namespace Telerik.Windows.Controls.DataControls
{
    public static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Diagrams.Core
{
    public static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Docking
{
    public static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.DragDrop
{
    public static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.FieldList
{
    public static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.FilteringUI
{
    public static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.NavigationView
{
    public static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Documents.Fixed.Model.Fonts
{
    public static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Input
{
    public static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Interactivity
{
    public static class NamespaceMarker
    {
    }
}
