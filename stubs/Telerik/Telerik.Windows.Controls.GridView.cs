// Stand-in for Telerik UI for WPF, the grid view: RadGridView (a WPF DataGrid), its columns, cells,
// rows, column widths and the BeginningEdit event arguments (namespaces Telerik.Windows.Controls and
// Telerik.Windows.Controls.GridView).
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    public class RadGridView : DataGrid
    {
        public RadGridView()
        {
            Items = new DataItemCollection(base.Items);
            Columns.CollectionChanged += (s, e) =>
            {
                foreach (GridViewColumn column in e.NewItems?.OfType<GridViewColumn>() ?? Enumerable.Empty<GridViewColumn>())
                    column.DataControl = this;
            };
        }

        public new DataItemCollection Items { get; }

        public new event EventHandler<GridViewBeginningEditRoutedEventArgs> BeginningEdit;

        protected override void OnBeginningEdit(DataGridBeginningEditEventArgs e)
        {
            var args = new GridViewBeginningEditRoutedEventArgs { Row = e.Row as GridViewRow };
            BeginningEdit?.Invoke(this, args);
            e.Cancel = args.Cancel;
            base.OnBeginningEdit(e);
        }

        protected override DependencyObject GetContainerForItemOverride() => new GridViewRow();
    }

    public class GridViewBeginningEditRoutedEventArgs : RadRoutedEventArgs
    {
        public GridViewRow Row { get; set; }
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// A grid column whose cells come from CreateCellElement.
    /// </summary>
    public class GridViewColumn : DataGridColumn
    {
        private RadGridView dataControl;

        public RadGridView DataControl
        {
            get => dataControl;
            internal set
            {
                dataControl = value;
                OnPropertyChanged(new PropertyChangedEventArgs("DataControl"));
            }
        }

        public bool IsVisible
        {
            get => Visibility == Visibility.Visible;
            set => Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        public virtual FrameworkElement CreateCellElement(GridViewCell cell, object dataItem) => new TextBlock();

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Creates the cells of the grid again.
        /// </summary>
        public void Refresh() => DataControl?.Items.Refresh();

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem) => CreateCellElement(cell as GridViewCell ?? new GridViewCell(), dataItem);

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem) => GenerateElement(cell, dataItem);
    }

    /// <summary>
    /// A column that shows DataMemberBinding as text and edits it in a text box.
    /// </summary>
    public class GridViewDataColumn : GridViewColumn
    {
        public Binding DataMemberBinding { get; set; }

        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            var textBlock = new TextBlock();
            textBlock.SetBinding(TextBlock.TextProperty, DataMemberBinding);
            return textBlock;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            var textBox = new TextBox();
            textBox.SetBinding(TextBox.TextProperty, DataMemberBinding);
            return textBox;
        }
    }

    public enum GridViewLengthUnitType
    {
        Star = DataGridLengthUnitType.Star
    }

    public struct GridViewLength
    {
        private readonly double value;
        private readonly GridViewLengthUnitType unitType;

        public GridViewLength(double value, GridViewLengthUnitType unitType)
        {
            this.value = value;
            this.unitType = unitType;
        }

        public static implicit operator DataGridLength(GridViewLength length) => new DataGridLength(length.value, (DataGridLengthUnitType)length.unitType);
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewRow : DataGridRow
    {
    }

    public class GridViewCell : DataGridCell
    {
        public bool IsInEditMode => IsEditing;
    }
}
