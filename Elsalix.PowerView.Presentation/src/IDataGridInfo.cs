using System.Collections;
using System.Collections.Generic;
namespace Elsalix.PowerView.Presentation
{
	/// <summary>
	/// The value of the item
	/// </summary>
	public enum ChkState
	{
		/// <summary>
		/// the item is unchecked
		/// </summary>
		Unchecked,

		/// <summary>
		/// the item is checked
		/// </summary>
		Checked,

		/// <summary>
		/// the item is in an indeterminate (grayed) state
		/// </summary>
		Indeterminate
	};

	/// <summary>
	/// The alignment of a list view item
	/// </summary>
	public enum FieldAlignment
	{
		/// <summary>
		/// Item is left-aligned.
		/// </summary>
		Left = 0,

		/// <summary>
		/// Item is centered.
		/// </summary>
		Center = 1,

		/// <summary>
		/// Item is right-aligned.
		/// </summary>
		Right = 2,
	}

	/// <summary>
	/// This interface declares methods that return different data column properties.
	/// </summary>
	public interface IDataGridInfo
	{
		/// <summary>
		/// Each index i from 0 to GetNumberOfColumns minus 1 selects one column for all the indexed
		/// methods below.
		/// </summary>
		string GetColumnName(int i);

		string GetPropertyName(int i);

		string DefaultSortedPropertyName
		{
			get;
		}

		string GetColumnFormat(int i);
		int GetNumberOfColumns();

		bool ShouldFilterProperty(int i);
		bool ShouldSortProperty(int i);
		FieldAlignment GetPropertyAlignment(int i);

		// Drop Down List Methods
		bool IsColumnDropDown(int i);
		/// <summary>
		/// Only relevant for columns where IsColumnDropDown returns true.
		/// </summary>
		IEnumerable<object> GetDropDownItemsList(int i);
	}

}
