// Stand-in for Telerik UI for WPF, the property grid: RadPropertyGrid (namespace
// Telerik.Windows.Controls), a row with an editor for each public property of its item, with its
// property definitions and the AutoGeneratingPropertyDefinition event arguments (namespace
// Telerik.Windows.Controls.Data.PropertyGrid).
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Telerik.Windows.Controls.Data.PropertyGrid;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    public class RadPropertyGrid : ContentControl
    {
        public static readonly DependencyProperty ItemProperty =
            DependencyProperty.Register(nameof(Item), typeof(object), typeof(RadPropertyGrid),
                new PropertyMetadata((d, e) => ((RadPropertyGrid)d).GenerateDefinitions()));

        /// <summary>
        /// Checked, the rows stand in their groups; else in the order of their names.
        /// </summary>
        private readonly RadRadioButton groupButton = new RadRadioButton { Name = "groupButton", Content = "Categorized" };

        private readonly StackPanel rows = new StackPanel();

        public RadPropertyGrid()
        {
            var sortButton = new RadRadioButton { Content = "Alphabetical", IsChecked = true };
            groupButton.Checked += (sender, e) => ShowRows();
            sortButton.Checked += (sender, e) => ShowRows();
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, Children = { groupButton, sortButton } };
            DockPanel.SetDock(buttons, Dock.Top);
            Content = new DockPanel { Children = { buttons, new ScrollViewer { Content = rows } } };
        }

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

        /// <summary>
        /// A definition for each browsable public property of the item, named, grouped and ordered by
        /// its Display attribute, which may also leave it out.
        /// </summary>
        private void GenerateDefinitions()
        {
            // Definitions are cleared and generated again whenever Item changes, so any added by
            // hand are lost; this stub has no AutoGeneratePropertyDefinitions switch, unlike
            // Telerik's grid.
            PropertyDefinitions.Clear();
            if (Item != null)
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(Item))
                {
                    DisplayAttribute display = property.Attributes.OfType<DisplayAttribute>().FirstOrDefault();
                    if (!property.IsBrowsable || display?.GetAutoGenerateField() == false)
                        continue;
                    var args = new AutoGeneratingPropertyDefinitionEventArgs
                    {
                        PropertyDefinition = new PropertyDefinition
                        {
                            DisplayName = display?.GetName() ?? property.DisplayName,
                            Property = property,
                            GroupName = display?.GetGroupName() ?? property.Category,
                            Order = display?.GetOrder() ?? 0
                        }
                    };
                    AutoGeneratingPropertyDefinition?.Invoke(this, args);
                    PropertyDefinitions.Add(args.PropertyDefinition);
                }
            ShowRows();
        }

        private void ShowRows()
        {
            rows.Children.Clear();
            bool grouped = groupButton.IsChecked == true;
            var definitions = grouped
                ? PropertyDefinitions.OrderBy(d => d.GroupName).ThenBy(d => d.Order).ThenBy(d => d.DisplayName)
                : PropertyDefinitions.OrderBy(d => d.DisplayName);
            string group = null;
            foreach (PropertyDefinition definition in definitions)
            {
                if (grouped && definition.GroupName != group)
                    rows.Children.Add(new TextBlock { Text = group = definition.GroupName, FontWeight = FontWeights.Bold });
                var label = new TextBlock { Text = definition.DisplayName, Width = 120 };
                DockPanel.SetDock(label, Dock.Left);
                rows.Children.Add(new DockPanel { Children = { label, Editor(definition) } });
            }
        }

        /// <summary>
        /// The definition's editor template over the item, else a check box, a list of the enum's
        /// values or a text box bound to the property, two-way unless it is read-only.
        /// </summary>
        private FrameworkElement Editor(PropertyDefinition definition)
        {
            if (definition.EditorTemplate != null)
                return new ContentPresenter { Content = Item, ContentTemplate = definition.EditorTemplate };
            PropertyDescriptor property = definition.Property;
            FrameworkElement editor;
            DependencyProperty target;
            if (property.PropertyType == typeof(bool))
            {
                editor = new CheckBox { IsEnabled = !property.IsReadOnly };
                target = ToggleButton.IsCheckedProperty;
            }
            else if (property.PropertyType.IsEnum)
            {
                editor = new ComboBox { ItemsSource = Enum.GetValues(property.PropertyType), IsEnabled = !property.IsReadOnly };
                target = Selector.SelectedItemProperty;
            }
            else
            {
                editor = new TextBox { IsReadOnly = property.IsReadOnly };
                target = TextBox.TextProperty;
            }
            editor.SetBinding(target, new Binding(property.Name) { Source = Item, Mode = property.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay });
            return editor;
        }
    }
}

namespace Telerik.Windows.Controls.Data.PropertyGrid
{
    public class PropertyDefinition
    {
        public string DisplayName { get; set; }
        public DataTemplate EditorTemplate { get; set; }
        /// <summary>
        /// Nothing here reads IsExpanded, and no nested property rows are shown, while Telerik's
        /// grid expands a definition's nested properties.
        /// </summary>
        public bool IsExpanded { get; set; }

        internal PropertyDescriptor Property { get; set; }
        /// <summary>
        /// GroupName and Order are internal here, unlike the public GroupName and OrderIndex of
        /// Telerik's PropertyDefinition.
        /// </summary>
        internal string GroupName { get; set; }
        internal int Order { get; set; }
    }

    /// <summary>
    /// These arguments have no Cancel, unlike Telerik's, so a handler cannot leave a property out.
    /// </summary>
    public class AutoGeneratingPropertyDefinitionEventArgs : EventArgs
    {
        public PropertyDefinition PropertyDefinition { get; set; }
    }
}
