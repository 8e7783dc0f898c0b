/*
 * Turns a list of grid rows into a flat table that HierarchicalTableExportTable can export. The
 * row type's DataGridInfo column list supplies the columns. Header text comes from each column's
 * ColumnName. Cell text is read from the row by PropertyName and then turned into text by the
 * column's converter, its format string or ToString. DataColumnInfo and SimpleDataColumnInfo are
 * the read-only column descriptions. Their constructor overloads all end in one full constructor,
 * and GetDefaultFormat picks a format from the TypeCode when the caller gives none. The table has
 * one header level, no row-header columns and no title rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// Exports a list of grid rows as a one-level table using the row type's column layout.
    /// </summary>
    public class DataGridInfoExportTable<T>: HierarchicalTableExportTable
        where T : ISupportDataGridInfo, new()
    {
        /// <summary>
        /// The list is passed on by reference, so rows added to it later still show up in
        /// NumberOfRows and GetTableValue.
        /// </summary>
        public DataGridInfoExportTable(IList<T> listOfRows, string name)
            : base( new DataGridInfoHierarchicalTable<T>(listOfRows), name)
        {
        }
    }

    public class DataGridInfoHierarchicalTable<T> : IHierarchicalTable
        where T : ISupportDataGridInfo, new()
    {
        /// <summary>
        /// Rows are read by index for each cell, so the list must keep its order while an export
        /// runs.
        /// </summary>
        private readonly IList<T> _listOrRows;

        /// <summary>
        /// Every row is read with the columns of this one object, so all rows are expected to share
        /// the first row's layout.
        /// </summary>
        private ISupportDataGridInfo _dataGridInfo;

        /// <summary>
        /// A null listOfRows throws NullReferenceException at the Count check.
        /// </summary>
        public DataGridInfoHierarchicalTable( IList<T> listOfRows )
        {
            _listOrRows = listOfRows;
            // The layout comes from the first row, or from an instance made with the parameterless
            // constructor when the list is empty, so an empty list still yields headers.
            _dataGridInfo =
                ( ISupportDataGridInfo )( _listOrRows.Count > 0
                    ? _listOrRows[0]
                    : ( T )Activator.CreateInstance( typeof( T ), true ) );
        }

        public int NumberOfDataColumns
        {
            // The column count is the number of entries in the layout, e.g. 5 for a row type that
            // lists five columns.
            get { return _dataGridInfo.DataGridInfo.Count; }
        }

        public int NumberOfRows
        {
            get { return _listOrRows.Count; }
        }

        /// <summary>
        /// The table is flat: one header row and no leftmost row-header columns.
        /// </summary>
        public int NumberOfColumnHeaderLevels
        {
            get { return 1; }
        }

        public int NumberOfLeftmostColumnsToUseAsRowHeaders
        {
            get { return 0; }
        }

        /// <summary>
        /// Every header cell spans exactly one column and one row, whatever the level.
        /// </summary>
        public int GetColumnHeaderColumnSpan( int level, int dataColumnNumber )
        {
            return 1;
        }

        public int GetColumnHeaderRowSpan( int level, int dataColumnNumber )
        {
            return 1;
        }

        public string GetColumnHeaderText( int level, int dataColumnNumber )
        {
            // The level argument is ignored, and dataColumnNumber is used directly as the index
            // into the layout.
            return _dataGridInfo.DataGridInfo[dataColumnNumber].ColumnName;
        }

        /// <summary>
        /// The arguments come column first, then row, which is the reverse of the usual row-column
        /// order.
        /// </summary>
        public string GetTableValue( int dataColumnNumber, int row )
        {
            IDataColumnInfo columnInfo = _dataGridInfo.DataGridInfo[dataColumnNumber];
            // Value is read by property name, so a column whose PropertyName has no matching
            // property fails here.
            object value = PropertyAccessorCache.GetValue( _listOrRows[row], columnInfo.PropertyName );
            // A converter takes precedence over a format; a column with both is converted.
            // Numeric and DateTime columns without a converter get a default format, so they are formatted with it.
            if( columnInfo.TypeConverter != null )
            {
                // The converter gets the raw value, null included, and its text is used as it is.
                return columnInfo.TypeConverter.ConvertToString( value );
            }
            else if( columnInfo.TextFormat != null )
            {
                // Builds a composite format, e.g. "0.00" becomes "{0:0.00}".
                string format = "{0:" + columnInfo.TextFormat + "}";
                // A null value passed to string.Format becomes an empty string, so null never
                // reaches the format.
                return string.Format( format, value );
            }
            else if( value is string )
            {
                return ( string )value;
            }
            else if( value == null )
            {
                return string.Empty;
            }
            else
            {
            // Numbers with no format land here, e.g. an Int32 column uses ToString in the current
            // culture.
            return value.ToString();
        }
        }

        /// <summary>
        /// No cell is styled as a header, which matches having zero row-header columns.
        /// </summary>
        public bool ShouldRenderCellAsHeader( int dataColumnNumber, int row )
        {
            return false;
        }

        /// <summary>
        /// Returns null, not an empty list, to mean there are no title rows.
        /// </summary>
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
    /// Read-only column description: every field is readonly and set once in the full constructor.
    /// </summary>
    public class DataColumnInfo : IDataColumnInfo
    {
        #region Properties

        private readonly string _columnName;

        public string ColumnName
        {
            get { return _columnName; }
        }

        private readonly string _propertyName;

        public string PropertyName
        {
            get { return _propertyName; }
        }

        private readonly FieldAlignment _textAlignment;

        public FieldAlignment TextAlignment
        {
            get { return _textAlignment; }
        }

        private readonly string _textFormat;

        /// <summary>
        /// A null TextFormat means GetTableValue falls through to the string, null or ToString
        /// branches.
        /// </summary>
        public string TextFormat
        {
            get { return _textFormat; }
        }

        private readonly TypeCode _typeCode;

        public TypeCode TypeCode
        {
            get { return _typeCode; }
        }

        private readonly ColumnInfoOptions _options;

        public ColumnInfoOptions Options
        {
            get { return _options; }
        }

        /// <summary>
        /// Most overloads pass null here, so DropDownItems is often null.
        /// </summary>
        private readonly IEnumerable<object> _dropDownItems;

        public IEnumerable<object> DropDownItems
        {
            get { return _dropDownItems; }
        }

        private readonly TypeConverter _typeConverter;

        public TypeConverter TypeConverter
        {
            get { return _typeConverter; }
        }

        #endregion

        /// <summary>
        /// Default formats: DateTime uses the localized long format with milliseconds, floating
        /// point uses five decimals, others none.
        /// </summary>
        internal static string GetDefaultFormat(TypeCode typeCode)
        {
            // String, integer and all other type codes get no format. Double and Single get
            // "#,##0.00000", so 1234.5 becomes "1,234.50000" where "," groups digits and "." marks
            // decimals.
            switch( typeCode )
            {
            case TypeCode.String:
                return null;

            case TypeCode.DateTime:
                // The DateTime format is whatever string Localization supplies, not a fixed
                // pattern.
                return Localization.LongDateTimeWithMs;

            case TypeCode.Single:
            case TypeCode.Double:
                return "#,##0.00000";

            default:
                return null;
            }
        }

        /// <summary>
        /// Every overload chains into the eight-argument constructor. Overloads that take a
        /// TypeCode but no format string derive the format through GetDefaultFormat.
        /// </summary>
        public DataColumnInfo(string columnName, string propertyName, FieldAlignment textAlignment,
            TypeCode typeCode, ColumnInfoOptions options, IEnumerable<object> dropDownItems)
            : this( columnName, propertyName, textAlignment, GetDefaultFormat( typeCode ),  null, typeCode, options, dropDownItems )
        {
        }

        public DataColumnInfo(string columnName, string propertyName, FieldAlignment textAlignment, TypeCode typeCode, ColumnInfoOptions options)
            : this(columnName, propertyName, textAlignment, GetDefaultFormat(typeCode), null, typeCode, options, null)
        {
        }

        /// <summary>
        /// The column name is also used as the property name. Only the header is localized, so the
        /// reflection lookup still uses the unlocalized name.
        /// </summary>
        public DataColumnInfo(string columnName, FieldAlignment textAlignment, TypeCode typeCode, ColumnInfoOptions options)
            : this(columnName, columnName, textAlignment, GetDefaultFormat(typeCode), null, typeCode, options, null)
        {
        }

        /// <summary>
        /// The default format is stored, but in GetTableValue the converter takes precedence, so
        /// export never uses that format.
        /// </summary>
        public DataColumnInfo(string columnName, FieldAlignment textAlignment, TypeCode typeCode, TypeConverter typeConverter, ColumnInfoOptions options)
            : this(columnName, columnName, textAlignment, GetDefaultFormat(typeCode), typeConverter, typeCode, options, null)
        {
        }

        /// <summary>
        /// An explicit textFormat replaces the default; passing null here means no format at all,
        /// even for Double.
        /// </summary>
        public DataColumnInfo(string columnName, FieldAlignment textAlignment, string textFormat, TypeCode typeCode, ColumnInfoOptions options)
            : this(columnName, columnName, textAlignment, textFormat, null, typeCode, options, null)
        {
        }

        /// <summary>
        /// The typeConverter argument is passed on, so a column built with this overload uses the given
        /// converter.
        /// </summary>
        public DataColumnInfo(string columnName, FieldAlignment textAlignment, string textFormat, TypeCode typeCode, TypeConverter typeConverter, ColumnInfoOptions options)
            : this(columnName, columnName, textAlignment, textFormat, typeConverter, typeCode, options, null)
        {
        }

        /// <summary>
        /// Use this overload when the header text differs from the property that holds the value.
        /// </summary>
        public DataColumnInfo(string columnName, string propertyName, FieldAlignment textAlignment, string textFormat, TypeCode typeCode, ColumnInfoOptions options)
            : this(columnName, propertyName, textAlignment, textFormat, null, typeCode, options, null)
        {
        }

        /// <summary>
        /// Argument order differs from the public overloads: textFormat comes before typeConverter,
        /// and typeCode comes after it.
        /// </summary>
        public DataColumnInfo(string columnName, string propertyName, FieldAlignment textAlignment, string textFormat, TypeConverter typeConverter, TypeCode typeCode, ColumnInfoOptions options, IEnumerable<object> dropDownItems)
        {
            // Only the header text is localized; the property name stays as given for reflection.
            _columnName  = Localization.GetString(columnName);
            _propertyName   = propertyName;
            _textAlignment  = textAlignment;
            _textFormat     = textFormat;
            _typeConverter = typeConverter;
            _typeCode       = typeCode;
            _options        = options;
            _dropDownItems  = dropDownItems;
        }
    }

    /// <summary>
    /// Column whose header and property name are identical and unlocalized, with no options,
    /// converter or drop-down items.
    /// </summary>
    public class SimpleDataColumnInfo : IDataColumnInfo
    {
        #region Properties

        private readonly string _columnName;

        public string ColumnName
        {
            get { return _columnName; }
        }

        /// <summary>
        /// Returns the same field as ColumnName, so the header text must be the exact property
        /// name.
        /// </summary>
        public string PropertyName
        {
            get { return _columnName; }
        }

        private readonly FieldAlignment _textAlignment;

        public FieldAlignment TextAlignment
        {
            get { return _textAlignment; }
        }

        private readonly string _textFormat;

        public string TextFormat
        {
            get { return _textFormat; }
        }

        private readonly TypeCode _typeCode;

        public TypeCode TypeCode
        {
            get { return _typeCode; }
        }

        /// <summary>
        /// Options, drop-down items and converter are fixed, so this column is never sortable,
        /// filterable or converted.
        /// </summary>
        public ColumnInfoOptions Options
        {
            get { return ColumnInfoOptions.None; }
        }

        public IEnumerable<object> DropDownItems
        {
            get { return null; }
        }

        public TypeConverter TypeConverter
        {
            get { return null; }
        }
        #endregion
        /// <summary>
        /// The format is derived from typeCode just as in DataColumnInfo, but the name is kept as
        /// given rather than localized.
        /// </summary>
        public SimpleDataColumnInfo( string columnName, FieldAlignment textAlignment, TypeCode typeCode )
        {
            _columnName     = columnName;
            _textAlignment  = textAlignment;
            _textFormat     = DataColumnInfo.GetDefaultFormat( typeCode );
            _typeCode       = typeCode;
        }
    }
}
