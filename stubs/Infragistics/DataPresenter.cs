// Stand-in for the report control library's data grid (Infragistics.Windows.DataPresenter), which no
// registry serves: a small grid that shows each item of its data source as a record, with the
// item's fields as cells and the items of its collection property as child records under an
// expander. Records are created when the grid is measured, and each new one raises InitializeRecord.
namespace Infragistics.Windows.DataPresenter
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Infragistics.Windows.DataPresenter.Events;

    /// <summary>
    /// One item of the grid.
    /// </summary>
    public class Record
    {
        /// <summary>
        /// The library's Record is abstract and its records come from the grid, but this stub lets
        /// any code build one over any object.
        /// </summary>
        public Record(object dataItem)
        {
            DataItem = dataItem;
        }

        public object DataItem { get; }
        public bool IsExpanded { get; set; }
    }

    /// <summary>
    /// The commands that the grid executes.
    /// </summary>
    public static class DataPresenterCommands
    {
        public static readonly RoutedCommand ToggleRecordIsExpanded = new RoutedCommand("ToggleRecordIsExpanded", typeof(DataPresenterCommands));
    }

    /// <summary>
    /// A hierarchical grid over a data source.
    /// </summary>
    public class XamDataGrid : ContentControl
    {
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
            "DataSource", typeof(IEnumerable), typeof(XamDataGrid), new PropertyMetadata(null, (d, e) => ((XamDataGrid)d).OnDataChanged(null, null)));

        private readonly List<INotifyCollectionChanged> _WatchedCollections = new List<INotifyCollectionChanged>();
        private Dictionary<object, Record> _Records = new Dictionary<object, Record>();
        private bool _IsDirty;
        private bool _IsBuilding;

        public event EventHandler<InitializeRecordEventArgs> InitializeRecord;

        public IEnumerable DataSource
        {
            get { return (IEnumerable)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        /// <summary>
        /// Whether the cells share the grid's width instead of sizing to their text.
        /// </summary>
        public bool AutoFit { get; set; }

        public bool ExecuteCommand(RoutedCommand command, object parameter)
        {
            Record record = parameter as Record;
            // Only the toggle command is handled here. Any other command, or a parameter that is
            // not a Record, returns false, whereas the library's grid executes its whole set of
            // data presenter commands.
            if (command != DataPresenterCommands.ToggleRecordIsExpanded || record == null)
            {
                return false;
            }
            record.IsExpanded = !record.IsExpanded;
            if (!_IsBuilding)
            {
                OnDataChanged(null, null);
            }
            return true;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            if (_IsDirty)
            {
                BuildRecords();
            }
            return base.MeasureOverride(constraint);
        }

        private void OnDataChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            _IsDirty = true;
            InvalidateMeasure();
        }

        private void BuildRecords()
        {
            _IsBuilding = true;
            _IsDirty = false;
            _WatchedCollections.ForEach(collection => collection.CollectionChanged -= OnDataChanged);
            _WatchedCollections.Clear();
            Dictionary<object, Record> oldRecords = _Records;
            _Records = new Dictionary<object, Record>();
            StackPanel records = new StackPanel();
            Watch(DataSource);
            foreach (object item in DataSource ?? Enumerable.Empty<object>())
            {
                records.Children.Add(CreateRecordView(item, oldRecords));
            }
            Content = records;
            _IsBuilding = false;
        }

        private UIElement CreateRecordView(object item, Dictionary<object, Record> oldRecords)
        {
            Record record;
            bool isNew = !oldRecords.TryGetValue(item, out record);
            _Records[item] = record = record ?? new Record(item);

            Grid cells = new Grid();
            IEnumerable children = null;
            // Each cell is a plain text block for one browsable property of the item, whereas the
            // library's grid lays fields out through field layouts with editors.
            foreach (PropertyDescriptor field in TypeDescriptor.GetProperties(item, new Attribute[] { BrowsableAttribute.Yes }))
            {
                object value = field.GetValue(item);
                if (value is IEnumerable && !(value is string))
                {
                    children = (IEnumerable)value;
                    continue;
                }
                TextBlock cell = new TextBlock { Text = Convert.ToString(value), Margin = new Thickness(2) };
                cells.ColumnDefinitions.Add(new ColumnDefinition { Width = AutoFit ? new GridLength(1, GridUnitType.Star) : GridLength.Auto });
                Grid.SetColumn(cell, cells.ColumnDefinitions.Count - 1);
                cells.Children.Add(cell);
            }
            if (isNew)
            {
                InitializeRecord?.Invoke(this, new InitializeRecordEventArgs(record));
            }
            if (children == null)
            {
                return cells;
            }

            Watch(children);
            StackPanel childRecords = new StackPanel { Margin = new Thickness(20, 0, 0, 0) };
            foreach (object child in children)
            {
                childRecords.Children.Add(CreateRecordView(child, oldRecords));
            }
            Expander expander = new Expander { Header = cells, Content = childRecords, IsExpanded = record.IsExpanded };
            expander.Expanded += (sender, e) => record.IsExpanded = true;
            expander.Collapsed += (sender, e) => record.IsExpanded = false;
            return expander;
        }

        private void Watch(IEnumerable collection)
        {
            INotifyCollectionChanged observable = collection as INotifyCollectionChanged;
            if (observable != null)
            {
                observable.CollectionChanged += OnDataChanged;
                _WatchedCollections.Add(observable);
            }
        }
    }
}

namespace Infragistics.Windows.DataPresenter.Events
{
    using System;

    public class InitializeRecordEventArgs : EventArgs
    {
        public InitializeRecordEventArgs(Record record)
        {
            Record = record;
        }

        public Record Record { get; }
    }
}
