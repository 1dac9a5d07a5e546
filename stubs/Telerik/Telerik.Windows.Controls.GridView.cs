// Stand-in for Telerik UI for WPF, the grid view: RadGridView (a WPF DataGrid), its columns (found
// by unique name), cells, rows, column widths, sort and filter descriptors and the event arguments of
// its events (namespaces Telerik.Windows.Controls and Telerik.Windows.Controls.GridView).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Imitates the Telerik grid on top of WPF's DataGrid. RadGridView hides DataGrid's Items,
    /// Columns and editing events behind Telerik-named members and raises those events from
    /// DataGrid's virtual hooks. Its columns build their cells through CreateCellElement. In
    /// Telerik, RadGridView does not derive from DataGrid, but in this stub a cast to DataGrid
    /// reaches the base members.
    /// </summary>
    [ContentProperty(nameof(Columns))]
    public class RadGridView : DataGrid
    {
        public RadGridView()
        {
            Items = new DataItemCollection(base.Items);
            Columns = new GridViewColumnCollection(base.Columns);
            base.Columns.CollectionChanged += (s, e) =>
            {
                foreach (GridViewColumn column in e.NewItems?.OfType<GridViewColumn>() ?? Enumerable.Empty<GridViewColumn>())
                    column.DataControl = this;
            };
            // In this stub only added descriptors reach the view's SortDescriptions, so removing
            // or clearing SortDescriptors leaves the rows sorted. In Telerik, the grid sorts again
            // whenever this collection changes.
            SortDescriptors.CollectionChanged += (s, e) =>
            {
                foreach (ColumnSortDescriptor descriptor in e.NewItems?.OfType<ColumnSortDescriptor>() ?? Enumerable.Empty<ColumnSortDescriptor>())
                    base.Items.SortDescriptions.Add(new SortDescription(descriptor.Column.UniqueName, descriptor.SortDirection));
            };
        }

        /// <summary>
        /// Like the real grid, changes made to the items on a background thread reach the grid on
        /// its own thread.
        /// </summary>
        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            if (newValue != null)
                BindingOperations.EnableCollectionSynchronization(newValue, newValue);
            base.OnItemsSourceChanged(oldValue, newValue);
        }

        public new DataItemCollection Items { get; }

        public new GridViewColumnCollection Columns { get; }

        public ObservableCollection<ColumnSortDescriptor> SortDescriptors { get; } = new ObservableCollection<ColumnSortDescriptor>();

        /// <summary>
        /// The current cell; setting null clears it.
        /// </summary>
        public GridViewCellInfo CurrentCellInfo
        {
            get => CurrentCell.IsValid ? new GridViewCellInfo(CurrentCell.Item, CurrentCell.Column as GridViewColumn) : null;
            set => CurrentCell = value == null ? new DataGridCellInfo() : new DataGridCellInfo(value.Item, value.Column);
        }

        public new event EventHandler<GridViewBeginningEditRoutedEventArgs> BeginningEdit;

        public new event EventHandler<GridViewAutoGeneratingColumnEventArgs> AutoGeneratingColumn;

        /// <summary>
        /// Raised when the selected rows are about to be deleted; Cancel keeps them.
        /// </summary>
        public event EventHandler<GridViewDeletingEventArgs> Deleting;

        public event EventHandler<RowLoadedEventArgs> RowLoaded;

        public event EventHandler<GridViewRowEditEndedEventArgs> RowEditEnded;

        protected override void OnBeginningEdit(DataGridBeginningEditEventArgs e)
        {
            var args = new GridViewBeginningEditRoutedEventArgs { Row = e.Row as GridViewRow };
            BeginningEdit?.Invoke(this, args);
            e.Cancel = args.Cancel;
            base.OnBeginningEdit(e);
        }

        /// <summary>
        /// A generated column is a GridViewDataColumn bound to the property.
        /// </summary>
        protected override void OnAutoGeneratingColumn(DataGridAutoGeneratingColumnEventArgs e)
        {
            var args = new GridViewAutoGeneratingColumnEventArgs { Column = new GridViewDataColumn { DataMemberBinding = new Binding(e.PropertyName), Header = e.Column.Header } };
            AutoGeneratingColumn?.Invoke(this, args);
            e.Column = args.Column;
            e.Cancel = args.Cancel;
            base.OnAutoGeneratingColumn(e);
        }

        protected override void OnExecutedDelete(ExecutedRoutedEventArgs e)
        {
            var args = new GridViewDeletingEventArgs { Items = SelectedItems.Cast<object>().ToList() };
            Deleting?.Invoke(this, args);
            if (!args.Cancel)
                base.OnExecutedDelete(e);
        }

        protected override void OnLoadingRow(DataGridRowEventArgs e)
        {
            base.OnLoadingRow(e);
            RowLoaded?.Invoke(this, new RowLoadedEventArgs { Row = e.Row as GridViewRow });
        }

        protected override void OnRowEditEnding(DataGridRowEditEndingEventArgs e)
        {
            base.OnRowEditEnding(e);
            if (!e.Cancel)
                RowEditEnded?.Invoke(this, new GridViewRowEditEndedEventArgs { Row = e.Row as GridViewRow });
        }

        protected override DependencyObject GetContainerForItemOverride() => new GridViewRow();
    }

    /// <summary>
    /// The grid's columns; a string index finds a column by its UniqueName.
    /// </summary>
    public class GridViewColumnCollection : Collection<DataGridColumn>
    {
        public GridViewColumnCollection(IList<DataGridColumn> columns) : base(columns)
        {
        }

        public GridViewColumn this[string uniqueName] => this.OfType<GridViewColumn>().FirstOrDefault(c => c.UniqueName == uniqueName);
    }

    public class GridViewCellInfo
    {
        public GridViewCellInfo(object item, GridViewColumn column)
        {
            Item = item;
            Column = column;
        }

        public object Item { get; }
        public GridViewColumn Column { get; }
    }

    public class GridViewAutoGeneratingColumnEventArgs : RadRoutedEventArgs
    {
        public GridViewColumn Column { get; set; }
        public bool Cancel { get; set; }
    }

    public class GridViewDeletingEventArgs : RadRoutedEventArgs
    {
        public IEnumerable<object> Items { get; set; }
        public bool Cancel { get; set; }
    }

    public class GridViewRowEditEndedEventArgs : RadRoutedEventArgs
    {
        public GridViewRow Row { get; set; }
    }

    public class GridViewBeginningEditRoutedEventArgs : RadRoutedEventArgs
    {
        public GridViewRow Row { get; set; }
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// A grid column whose cells come from CreateCellElement.
    /// </summary>
    [RuntimeNameProperty(nameof(Name))]
    public class GridViewColumn : DataGridColumn
    {
        private RadGridView dataControl;

        public string Name { get; set; }

        public virtual string UniqueName { get; set; }

        public StyleSelector CellStyleSelector { get; set; }

        public DataTemplate CellEditTemplate { get; set; }

        public IColumnFilterDescriptor ColumnFilterDescriptor { get; } = new ColumnFilterDescriptor();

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

        /// <summary>
        /// Unless set, the path of DataMemberBinding.
        /// </summary>
        public override string UniqueName
        {
            get => base.UniqueName ?? DataMemberBinding?.Path?.Path;
            set => base.UniqueName = value;
        }

        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            var textBlock = new TextBlock();
            textBlock.SetBinding(TextBlock.TextProperty, DataMemberBinding);
            return textBlock;
        }

        /// <summary>
        /// CellEditTemplate shows the item when set; else a text box edits DataMemberBinding.
        /// </summary>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            if (CellEditTemplate != null)
                return new ContentPresenter { ContentTemplate = CellEditTemplate, Content = dataItem };
            var textBox = new TextBox();
            textBox.SetBinding(TextBox.TextProperty, DataMemberBinding);
            return textBox;
        }
    }

    /// <summary>
    /// This stub has only Star, while Telerik also has Auto, Pixel, SizeToCells and SizeToHeader.
    /// </summary>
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
        /// <summary>
        /// The row's cells that are grid view cells.
        /// </summary>
        public IEnumerable<GridViewCellBase> Cells =>
            this.ParentOfType<RadGridView>()?.Columns.Select(c => c.GetCellContent(this)?.Parent).OfType<GridViewCellBase>() ?? Enumerable.Empty<GridViewCellBase>();
    }

    public class GridViewCellBase : DataGridCell
    {
    }

    public class GridViewCell : GridViewCellBase
    {
        public bool IsInEditMode => IsEditing;

        public GridViewDataColumn DataColumn => Column as GridViewDataColumn;

        /// <summary>
        /// Setting true makes the cell the grid's current cell.
        /// </summary>
        public bool IsCurrent
        {
            // In this stub the check compares only the column, so every cell in the current cell's
            // column reads true. In Telerik, only the current cell itself is current.
            get => this.ParentOfType<DataGrid>()?.CurrentCell.Column == Column;
            set
            {
                if (value && this.ParentOfType<DataGrid>() is DataGrid grid)
                    grid.CurrentCell = new DataGridCellInfo(this);
            }
        }
    }

    public class RowLoadedEventArgs : RadRoutedEventArgs
    {
        public GridViewRow Row { get; set; }
    }

    public class ColumnSortDescriptor
    {
        public GridViewColumn Column { get; set; }
        public ListSortDirection SortDirection { get; set; }
    }

    public interface IColumnFilterDescriptor
    {
        IDistinctValuesFilterDescriptor DistinctFilter { get; }
        void SuspendNotifications();
        void ResumeNotifications();
    }

    public interface IDistinctValuesFilterDescriptor
    {
        void Clear();
        void AddDistinctValue(object value);
    }

    /// <summary>
    /// Holds a column's distinct-value filter; the stand-in grid does not filter its rows.
    /// </summary>
    public class ColumnFilterDescriptor : IColumnFilterDescriptor, IDistinctValuesFilterDescriptor
    {
        private readonly List<object> distinctValues = new List<object>();

        public IDistinctValuesFilterDescriptor DistinctFilter => this;

        public void SuspendNotifications()
        {
        }

        public void ResumeNotifications()
        {
        }

        public void Clear() => distinctValues.Clear();

        public void AddDistinctValue(object value) => distinctValues.Add(value);
    }
}
