using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.Export;
using Elsalix.PowerView.Presentation.PQProperties;

namespace Elsalix.PowerView.Presentation.ClassLocalization
{
    /// <summary>
    /// Class representing columns info used in data grids and exported data in excel.
    /// </summary>
    public class DataGridInfo : System.Collections.ObjectModel.ReadOnlyCollection<IDataColumnInfo>
    {
        private readonly IDataColumnInfo _defaultColumnForSorting;
        private readonly bool _enableSorting;
        /// <summary>
        /// Gets the default column for sorting used in data grid.
        /// </summary>
        /// <value>
        /// The default column for sorting.
        /// </value>
        public IDataColumnInfo DefaultColumnForSorting
        {
            get { return _defaultColumnForSorting; }
        }

        /// <summary>
        /// Gets a value indicating whether the sorting of the data grid is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enable sorting]; otherwise, <c>false</c>.
        /// </value>
        public bool EnableSorting
        {
            get { return _enableSorting; }
        }

        public DataGridInfo(params IDataColumnInfo[] list)
            : this((IList<IDataColumnInfo>)list)
        {
        }

        /// <summary>
        /// The default sort column is the first column flagged DefaultForSorting. Failing that, it
        /// is the first column, once any Sort column has been seen. Sorting is enabled if a Sort
        /// flag appears up to that point.
        /// </summary>
        public DataGridInfo(IList<IDataColumnInfo> list)
            : base(list)
        {
            foreach (var column in list)
            {
                if ((column.Options & ColumnInfoOptions.Sort) > 0)
                {
                    _enableSorting = true;
                }

                if ((column.Options & ColumnInfoOptions.DefaultForSorting) > 0)
                {
                    _defaultColumnForSorting = column;
                    // Stops the scan, so Sort flags and DefaultForSorting flags after this column
                    // are not checked.
                    break;
                }

                if (_defaultColumnForSorting == null && _enableSorting)
                {
                    // The first column is chosen even if it lacks the Sort flag itself.
                    _defaultColumnForSorting = list[0];
                }
            }
        }

        /// <summary>
        /// Creates a new data grid info by removing columns with specified names.
        /// </summary>
        /// <param name="columnNames">The list of column names to remove.</param>
        /// <returns>New grid data info without specified columns.</returns>
        public DataGridInfo WithoutColumns(params string[] columnNames)
        {
            // Works on a copy, so this instance is unchanged. Columns are matched by PropertyName,
            // not ColumnName.
            var list = new List<IDataColumnInfo>(this);
            foreach (var columnName in columnNames)
            {
                list.RemoveAll(item => item.PropertyName == columnName);
            }

            return new DataGridInfo(list);
        }
    }

    /// <summary>
    /// Provides both the string representation (current culture) and raw data for particular data column.
    /// </summary>
    public class DataGridInfoExportTable<T> : HierarchicalTableExportTable where T : ISupportDataGridInfo, new()
    {
        public DataGridInfoExportTable(IList<T> listOfRows, string name) :
            base(new DataGridInfoHierarchicalTable<T>(listOfRows), name)
        {
        }
    }

    /// <summary>
    /// Multi-level export support from "DataGridInfo" used by data grids
    /// </summary>
    public class DataGridInfoHierarchicalTable<T> : IHierarchicalTable where T : ISupportDataGridInfo, new()
    {
        private readonly IList<T> _listOrRows;
        private ISupportDataGridInfo _dataGridInfo;

        public DataGridInfoHierarchicalTable(IList<T> listOfRows)
        {
            _listOrRows = listOfRows;
            // The layout comes from the first row, or from a new T when there are no rows, so
            // headers still export. All rows are read with that one layout.
            _dataGridInfo = _listOrRows.Count > 0 ? _listOrRows[0] : new T();
        }

        public int NumberOfDataColumns => _dataGridInfo.DataGridInfo.Count;

        public int NumberOfRows => _listOrRows.Count;

        public int NumberOfColumnHeaderLevels => 1;

        public int NumberOfLeftmostColumnsToUseAsRowHeaders => 0;

        public int GetColumnHeaderColumnSpan(int level, int dataColumnNumber)
        {
            return 1;
        }

        public int GetColumnHeaderRowSpan(int level, int dataColumnNumber)
        {
            return 1;
        }

        public string GetColumnHeaderText(int level, int dataColumnNumber)
        {
            return _dataGridInfo.DataGridInfo[dataColumnNumber].ColumnName;
        }

        public string GetTableValue(int dataColumnNumber, int row)
        {
            var item = _dataGridInfo.DataGridInfo[dataColumnNumber];

            // Values are read by property name through the cached accessor.
            var value = PropertyAccessorCache.GetValue(_listOrRows[row], item.PropertyName);

            // Precedence: text format, then converter, then string, then null becomes empty, else
            // ToString. The format uses the current culture; for example, "0.00" turns 50 into
            // "50.00".
            if (item.TextFormat != null)
            {
                return string.Format("{0:" + item.TextFormat + "}", value);
            }

            if (item.TypeConverter != null)
            {
                return item.TypeConverter.ConvertToString(value);
            }

            if(value is string)
            {
                return (string)value;
            }
            else if(value == null)
            {
                return string.Empty;
            }

            return value.ToString();

        }

        public bool ShouldRenderCellAsHeader(int dataColumnNumber, int row)
        {
            return false;
        }

        public List<TitleRow> GetTitleRows()
        {
            return null;
        }

        public List<TitleRow> GetHeaderTitleRows()
        {
            return null;
        }
    }

    /// <summary>
    /// This class is a simple implementation of the IDataColumnInfo interface
    /// </summary>
    public class SimpleDataColumnInfo : IDataColumnInfo
    {
        /// <summary>
        /// Gets the name of the column.
        /// </summary>
        /// <value>
        /// The name of the column.
        /// </value>
        public string ColumnName { get; }

        /// <summary>
        /// Gets the name of the property to which this column refers in the data source.
        /// </summary>
        /// <value>
        /// The name of the property.
        /// </value>
        public string PropertyName => ColumnName;

        /// <summary>
        /// Gets the text alignment.
        /// </summary>
        /// <value>
        /// The text alignment.
        /// </value>
        public FieldAlignment TextAlignment { get; }

        /// <summary>
        /// Gets the text format.
        /// </summary>
        /// <value>
        /// The text format.
        /// </value>
        public string TextFormat { get; }

        /// <summary>
        /// Gets the type code.
        /// </summary>
        /// <value>
        /// The type code.
        /// </value>
        public System.TypeCode TypeCode { get; }

        /// <summary>
        /// Gets the options.
        /// </summary>
        /// <value>
        /// The options.
        /// </value>
        public ColumnInfoOptions Options => ColumnInfoOptions.None;

        /// <summary>
        /// Gets the drop down items.
        /// </summary>
        /// <value>
        /// The drop down items.
        /// </value>
        public IEnumerable<object> DropDownItems => null;

        /// <summary>
        /// Gets the type converter.
        /// </summary>
        /// <value>
        /// The type converter.
        /// </value>
        public TypeConverter TypeConverter => null;

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleDataColumnInfo"/> class.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="textAlignment">The text alignment.</param>
        /// <param name="typeCode">The type code.</param>
        public SimpleDataColumnInfo(string columnName, FieldAlignment textAlignment, System.TypeCode typeCode)
        {
            ColumnName = columnName;
            TextAlignment = textAlignment;
            // The format is derived from the type code, not passed in.
            TextFormat = DataColumnInfo.GetDefaultFormat(typeCode);
            TypeCode = typeCode;
        }
    }

    /// <summary>
    /// PQ event threshold for presentation (with localized names)
    /// </summary>
    public class LocalizedEventThreshold : IEventThreshold
    {

        /// <summary>
        /// Gets the name of the event.
        /// </summary>
        /// <value>
        /// The name of the event.
        /// </value>
        public string Description { get; }

        /// <summary>
        /// Gets the type of the quantity.
        /// </summary>
        /// <value>
        /// The type of the quantity.
        /// </value>
        public QuantityType QuantityType { get; }

        /// <summary>
        /// Gets the type of the event.
        /// </summary>
        /// <value>
        /// The type of the event.
        /// </value>
        public EventType EventType { get; }

        public double Threshold { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizedEventThreshold"/> class.
        /// </summary>
        /// <param name="quantityType">Type of the quantity.</param>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="threshold">The threshold.</param>
        public LocalizedEventThreshold(QuantityType quantityType, EventType eventType, double threshold)
        {
            EventType = eventType;
            QuantityType = quantityType;
            Threshold = threshold;
            // The description is fixed at construction, in the language active at that time.
            Description = Localization.GetEventType(eventType);
        }
    }
}
