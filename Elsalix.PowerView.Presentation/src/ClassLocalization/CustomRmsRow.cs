/*
 * Describes an RMS table row that shows a caller-given name with an empty symbol and unit. Its
 * phase and total values are plain settable strings.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.ClassLocalization
{
	public class CustomRmsRow : LocalizedRmsSingleRow
	{
		private readonly string _name;

		public CustomRmsRow(string name)
		{
			_name = name;
		}

		public override DataGridInfo DataGridInfo
		{
			get
			{
				// Builds a fresh one-column layout on each read instead of caching it.
				return new DataGridInfo(
					new DataColumnInfo("RmsTableSymbol", "Custom", FieldAlignment.Center, TypeCode.String, ColumnInfoOptions.DefaultForSorting)
					);
			}
		}

		public override string Symbol
		{
			get { return ""; }
		}

		public override string Name
		{
			get { return _name; }
		}

		public override string RowUnit
		{
			get { return ""; }
		}

		public override string L1 { get; set; }
		public override string L2 { get; set; }
		public override string L3 { get; set; }
		public override string LN { get; set; }
		public override string Total { get; set; }
	}
}
