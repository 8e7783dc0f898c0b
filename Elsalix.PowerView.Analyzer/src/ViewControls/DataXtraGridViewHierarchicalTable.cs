/*
 * Adapts either a grid view's visible data or a supplied DataTable to the IHierarchicalTable
 * interface as a flat table with one header level. The grid constructor copies the display text of
 * each data row and visible column into a string-typed DataTable once, so later changes in the
 * grid are not reflected. Every header cell spans one row and one column, no body cell renders as
 * a header, and both title row lists come back as null.
 */
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Elsalix.PowerView.Common;
using TitleRow = Elsalix.PowerView.Common.TitleRow;

namespace Elsalix.PowerView.Analyzer.ViewControls
{
	public class DataXtraGridViewHierarchicalTable : IHierarchicalTable
	{
        private readonly DataTable _dataTable;
        private readonly bool _rowHeadersVisible;

        public DataXtraGridViewHierarchicalTable(GridView gridControl)
		{
			_dataTable = GetDataTable(gridControl);
		}

        public DataXtraGridViewHierarchicalTable(DataTable dataTable)
        {
            _dataTable = dataTable;
        }

		/// <summary>
		/// Column names come from GridColumn.Name, and headers come from Caption. When Caption is
		/// empty, the DataColumn caption falls back to its column name. Cell values are the grid's
		/// formatted display text, so numbers arrive already formatted as strings.
		/// </summary>
		private DataTable GetDataTable(GridView gridView1) 
		{
			DataTable retDataTable = new DataTable();
			
			foreach (GridColumn col in gridView1.VisibleColumns)
			{
				DataColumn dataColumn = retDataTable.Columns.Add(col.Name, typeof(string));
				if (!string.IsNullOrEmpty(col.Caption))
				{
					dataColumn.Caption = col.Caption;
				}
			}

			// Indexes 0 to DataRowCount-1 are used as row handles, so rows are copied in the
			// grid's current sorted and filtered order.
			for (int i = 0; i < gridView1.DataRowCount; i++) 
			{
				DataRow row = retDataTable.NewRow();
				foreach (GridColumn col in gridView1.VisibleColumns)
				{
					string val = gridView1.GetRowCellDisplayText(i,col);
    			
					row[col.Name] = val;
				}
				retDataTable.Rows.Add(row);
			}

			return retDataTable;
		}

		/// <summary>
		/// One extra column is counted when row headers are visible. For example, 5 table columns
		/// with the flag set gives 6.
		/// </summary>
		public int NumberOfDataColumns
		{
			get 
			{
				int colCnt = this._dataTable.Columns.Count;

				if (this._rowHeadersVisible)
				{
					colCnt++;
				}
				
				return colCnt <= 0 ? 0 : colCnt;
			}
		}


		public int NumberOfRows 
		{
			get { return this._dataTable.Rows.Count; }
		}



		public virtual int NumberOfColumnHeaderLevels
		{
			get { return 1; }
		}
		public int NumberOfLeftmostColumnsToUseAsRowHeaders
		{
			get { return (this._rowHeadersVisible) ? 1 : 0; }
		}
		public virtual int GetColumnHeaderColumnSpan(int level, int dataColumnNumber)
		{
			return 1;
		}
		public int GetColumnHeaderRowSpan(int level, int dataColumnNumber)
		{
			return 1;
		}
		public virtual string GetColumnHeaderText(int level, int dataColumnNumber)
		{
            return this._dataTable.Columns[dataColumnNumber].Caption;
		}
		/// <summary>
		/// Both arguments are zero-based, with the column first and the row second, which is the
		/// reverse of the DataTable indexer order.
		/// </summary>
		public string GetTableValue(int dataColumnNumber, int row)
		{
            DataRow dataRow = this._dataTable.Rows[row];
            return dataRow == null? "" : dataRow[dataColumnNumber].ToString();
        }

		public bool ShouldRenderCellAsHeader(int dataColumnNumber, int row)
		{
			return false;
		}

		/// <summary>
		/// Callers must handle a null result here and in GetHeaderTitleRows, not just an empty
		/// list.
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
}
