/*
 * Pairs a name with a value for a two-column grid of starting conditions. The layout has two
 * centered string columns, each marked sortable and default for sorting. It is built on the first
 * read and kept in a static field shared by every instance.
 */
using System;

namespace Elsalix.PowerView.Presentation.ClassLocalization
{
	public class LocalizedStartingCondition: ISupportDataGridInfo
	{
		private static DataGridInfo _columnInfoList;

		public string Name { get;}
		public string Value { get; }

		public LocalizedStartingCondition()
		{
		}

		public LocalizedStartingCondition(string name, string value)
		{
			Name = name;
			Value = value;
		}

		public virtual DataGridInfo DataGridInfo
		{
			get
			{
				if (_columnInfoList == null)
				{
					_columnInfoList = GetColumnInfoList();
				}

				return _columnInfoList;
			}
		}

		private DataGridInfo GetColumnInfoList()
		{
			return new DataGridInfo(
				new DataColumnInfo("Name", FieldAlignment.Center, TypeCode.String,
						   ColumnInfoOptions.Sort | ColumnInfoOptions.DefaultForSorting),
				new DataColumnInfo("Value", FieldAlignment.Center, TypeCode.String,
						   ColumnInfoOptions.Sort | ColumnInfoOptions.DefaultForSorting)
			);
		}
	}
}
