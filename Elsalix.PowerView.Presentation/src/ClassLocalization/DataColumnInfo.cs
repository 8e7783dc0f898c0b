/*
 * Holds the fixed description of one data grid column: its localized header, the property it binds
 * to, alignment, display format, value type, options, optional drop-down items and optional type
 * converter. Each shorter constructor forwards to the full one. When no bound property is given,
 * the column name fills it, and when no format is given, GetDefaultFormat supplies one. The full
 * constructor sets every value once, and after that the values are only read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Elsalix.PowerView.Presentation.ClassLocalization
{
	public class DataColumnInfo : IDataColumnInfo
	{
		private readonly string _columnName;
		private readonly string _propertyName;
		private readonly FieldAlignment _textAlignment;
		private readonly string _textFormat;
		private readonly TypeCode _typeCode;
		private readonly ColumnInfoOptions _options;
		private readonly IEnumerable<object> _dropDownItems;
		private readonly TypeConverter _typeConverter;

		public string ColumnName
		{
			get { return _columnName; }
		}

		public string PropertyName
		{
			get { return _propertyName; }
		}

		public FieldAlignment TextAlignment
		{
			get { return _textAlignment; }
		}

		public string TextFormat
		{
			get { return _textFormat; }
		}

		public TypeCode TypeCode
		{
			get { return _typeCode; }
		}

		public ColumnInfoOptions Options
		{
			get { return _options; }
		}

		public IEnumerable<object> DropDownItems
		{
			get { return _dropDownItems; }
		}

		public TypeConverter TypeConverter
		{
			get { return _typeConverter; }
		}

		/// <summary>
		/// Picks the display format for a type when the caller gives none. DateTime gets a
		/// localized long date-time with milliseconds, and Single or Double get five decimals with
		/// group separators, so 1234.5 shows as 1,234.50000 where commas group digits. Strings and
		/// every other type get null, meaning no format.
		/// </summary>
		internal static string GetDefaultFormat(TypeCode typeCode)
		{
			switch (typeCode)
			{
				case TypeCode.String:
					return null;

				case TypeCode.DateTime:
					return Localization.LongDateTimeWithMs;

				case TypeCode.Single:
				case TypeCode.Double:
					return "#,##0.00000";

				default:
					return null;
			}
		}

		public DataColumnInfo(
			string columnName,
			string propertyName,
			FieldAlignment textAlignment,
			TypeCode typeCode,
			ColumnInfoOptions options,
			IEnumerable<object> dropDownItems)
			: this(columnName, propertyName, textAlignment, GetDefaultFormat(typeCode), null, typeCode, options, dropDownItems)
		{
		}

		public DataColumnInfo(
			string columnName,
			string propertyName,
			FieldAlignment textAlignment,
			TypeCode typeCode,
			ColumnInfoOptions options)
			: this(columnName, propertyName, textAlignment, GetDefaultFormat(typeCode), null, typeCode, options, null)
		{
		}

		/// <summary>
		/// In this form and the shorter forms below it, the column name also serves as the bound
		/// property name.
		/// </summary>
		public DataColumnInfo(
			string columnName,
			FieldAlignment textAlignment,
			TypeCode typeCode,
			ColumnInfoOptions options)
			: this(columnName, columnName, textAlignment, GetDefaultFormat(typeCode), null, typeCode, options, null)
		{
		}

		public DataColumnInfo(
			string columnName,
			FieldAlignment textAlignment,
			TypeCode typeCode,
			TypeConverter typeConverter,
			ColumnInfoOptions options)
			: this(columnName, columnName, textAlignment, GetDefaultFormat(typeCode), typeConverter, typeCode, options, null)
		{
		}

		public DataColumnInfo(
			string columnName,
			FieldAlignment textAlignment,
			string textFormat,
			TypeCode typeCode,
			ColumnInfoOptions options)
			: this(columnName, columnName, textAlignment, textFormat, null, typeCode, options, null)
		{
		}

		public DataColumnInfo(
			string columnName,
			FieldAlignment textAlignment,
			string textFormat,
			TypeCode typeCode,
			TypeConverter typeConverter,
			ColumnInfoOptions options)
			: this(columnName, columnName, textAlignment, textFormat, typeConverter, typeCode, options, null)
		{
		}

		public DataColumnInfo(
			string columnName,
			string propertyName,
			FieldAlignment textAlignment,
			string textFormat,
			TypeConverter typeConverter,
			TypeCode typeCode,
			ColumnInfoOptions options,
			IEnumerable<object> dropDownItems)
		{
			// Only the header is localized and the property name keeps the raw key, so the forms
			// that reuse the column name still bind to the real property.
			_columnName = Localization.GetString(columnName);
			_propertyName = propertyName;
			_textAlignment = textAlignment;
			_textFormat = textFormat;
			_typeConverter = typeConverter;
			_typeCode = typeCode;
			_options = options;
			_dropDownItems = dropDownItems;
		}
	}
}
