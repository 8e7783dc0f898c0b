using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
namespace Elsalix.PowerView.Presentation
{
	/// <summary>
	/// Defines options used when some data column are used in grid views.
	/// </summary>
	[Flags]
	public enum ColumnInfoOptions : int
	{
		/// <summary>
		/// None option
		/// </summary>
		None = 0,

		/// <summary>
		/// Data column is sortable
		/// </summary>
		Sort = 1,

		/// <summary>
		/// Data column is filterable
		/// </summary>
		Filter = 2,

        /// <summary>
        /// The column sorted by default.
        /// </summary>
        DefaultForSorting = 4,

		/// <summary>
		/// The value 8 is unused between these flags, and they can be combined, such as Sort |
		/// Filter = 3.
		/// </summary>
		Editable =	16,
		/// <summary>
		/// Data column is a drop down list.
		/// </summary>
		DropDownList = 4096
	}

	/// <summary>
	/// This interface declares methods for grid view integration.
	/// </summary>
	public interface IDataColumnInfo
	{
		string ColumnName { get; }

		string PropertyName { get; }

		FieldAlignment TextAlignment { get; }

		string TextFormat { get; }

		TypeConverter TypeConverter { get; }

		TypeCode TypeCode { get; }

		ColumnInfoOptions Options { get; }

		/// <summary>
		/// Used for columns whose Options include DropDownList.
		/// </summary>
		IEnumerable<object> DropDownItems { get; }
	}
}
