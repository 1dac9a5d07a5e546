// Stand-in for Telerik UI for WPF, the property grid: RadPropertyGrid (namespace
// Telerik.Windows.Controls) with its property definitions and the AutoGeneratingPropertyDefinition
// event arguments (namespace Telerik.Windows.Controls.Data.PropertyGrid).
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.Data.PropertyGrid;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    public class RadPropertyGrid : Control
    {
        public static readonly DependencyProperty ItemProperty =
            DependencyProperty.Register(nameof(Item), typeof(object), typeof(RadPropertyGrid));

        /// <summary>
        /// The object whose properties the grid edits.
        /// </summary>
        public object Item
        {
            get => GetValue(ItemProperty);
            set => SetValue(ItemProperty, value);
        }

        public RadObservableCollection<PropertyDefinition> PropertyDefinitions { get; } = new RadObservableCollection<PropertyDefinition>();

        public event EventHandler<AutoGeneratingPropertyDefinitionEventArgs> AutoGeneratingPropertyDefinition;
    }
}

namespace Telerik.Windows.Controls.Data.PropertyGrid
{
    public class PropertyDefinition
    {
        public string DisplayName { get; set; }
        public DataTemplate EditorTemplate { get; set; }
        public bool IsExpanded { get; set; }
    }

    public class AutoGeneratingPropertyDefinitionEventArgs : EventArgs
    {
        public PropertyDefinition PropertyDefinition { get; set; }
    }
}
