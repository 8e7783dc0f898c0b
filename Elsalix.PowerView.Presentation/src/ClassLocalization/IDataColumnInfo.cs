using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Elsalix.PowerView.Presentation.ClassLocalization
{
	/// <summary>
	/// Bit flags; 8 and the bits between 16 and 4096 are unused, and values combine with OR.
	/// </summary>
	[Flags]
	public enum ColumnInfoOptions 
	{
		None = 0, 
		Sort = 1, 
		Filter = 2, 
		DefaultForSorting = 4,
		Editable = 16,
		/// <summary>
		/// Shown only; a column is read-only whenever Editable is not set.
		/// </summary>
		ReadOnly = 32,
		/// <summary>
		/// Left out when the grid is exported.
		/// </summary>
		ExportIgnore = 64,
		/// <summary>
		/// When set, DropDownItems supplies the choices.
		/// </summary>
		DropDownList = 4096
	}

	public enum FieldAlignment
	{
		Left, Center, Right
	}

	/// <summary>
	/// How a grid column binds to a property and is shown, sorted and edited.
	/// </summary>
	public interface IDataColumnInfo
	{
		string ColumnName { get; }
		string PropertyName { get; }
	    FieldAlignment TextAlignment { get; }
	    string TextFormat { get; }
		TypeConverter TypeConverter { get; }
		/// <summary>
		/// TypeCode of the column's values, for sorting and formatting.
		/// </summary>
		TypeCode TypeCode { get; }
		ColumnInfoOptions Options { get; }
		IEnumerable<object> DropDownItems { get; }
	}
}
