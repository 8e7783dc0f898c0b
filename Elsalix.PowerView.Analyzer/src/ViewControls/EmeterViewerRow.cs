/*
 * Holds one grid row of numeric values and supplies, through ISupportDataGridInfo, the column
 * layout used to display it. The layout is built lazily on first request and cached in a static
 * field, so every instance shares the same DataGridInfo object. Every column is centered and
 * read-only. No is an Int32 that is left out of export, and the remaining columns are doubles
 * shown with two decimals and thousands separators.
 */
using System;
using System.Windows.Forms;
using Elsalix.PowerView.Presentation.ClassLocalization;


namespace Elsalix.PowerView.Analyzer.ViewControls
{
    internal class EmeterViewerRow : ISupportDataGridInfo
    {
        public int No { get; set; }
        public double RegisteredEnergy { get; set; }
        public double RegisteredMeterEnergy { get; set; }
        public double Error { get; set; }
        public double U1 { get; set; }
        public double U2 { get; set; }
        public double U3 { get; set; }
        public double I1 { get; set; }
        public double I2 { get; set; }
        public double I3 { get; set; }
        public double Pt { get; set; }
        public double Pf { get; set; }

        /// <summary>
        /// Shared cache for all instances. It stays null until the DataGridInfo property is first
        /// read.
        /// </summary>
        private static DataGridInfo _columnInfoList;

        public virtual DataGridInfo DataGridInfo
        {
            get
            {
                // The null-coalescing assignment builds the layout on the first read and returns
                // the same cached object on each read after that. Because the property is virtual,
                // a subclass can supply a different layout without touching the shared cache.
                return _columnInfoList ?? (_columnInfoList = GetColumnInfoList());
            }
        }

        /// <summary>
        /// Each column name matches a property of this class. Options combine with bitwise OR, so
        /// No is both read-only and export-ignored. The "#,##0.00" format renders 1234.5 as
        /// 1,234.50, with the separators following the current culture.
        /// </summary>
        private static DataGridInfo GetColumnInfoList()
        {
            DataGridInfo columnInfoList = new DataGridInfo(new IDataColumnInfo[]
                                                   {
                                                       new DataColumnInfo("No", FieldAlignment.Center, TypeCode.Int32, ColumnInfoOptions.ReadOnly | ColumnInfoOptions.ExportIgnore),
                                                       new DataColumnInfo("RegisteredEnergy", FieldAlignment.Center, "#,##0.00", TypeCode.Double, ColumnInfoOptions.ReadOnly),
                                                       new DataColumnInfo("RegisteredMeterEnergy", FieldAlignment.Center, "#,##0.00", TypeCode.Double, ColumnInfoOptions.ReadOnly),
                                                       new DataColumnInfo("Error", FieldAlignment.Center, "#,##0.00", TypeCode.Double, ColumnInfoOptions.ReadOnly),
                                                       new DataColumnInfo("U1", FieldAlignment.Center, "#,##0.00", TypeCode.Double, ColumnInfoOptions.ReadOnly),
                                                       new DataColumnInfo("U2", FieldAlignment.Center, "#,##0.00", TypeCode.Double, ColumnInfoOptions.ReadOnly),
                                                       new DataColumnInfo("U3", FieldAlignment.Center, "#,##0.00", TypeCode.Double, ColumnInfoOptions.ReadOnly),
                                                       new DataColumnInfo("I1", FieldAlignment.Center, "#,##0.00", TypeCode.Double, ColumnInfoOptions.ReadOnly),
                                                       new DataColumnInfo("I2", FieldAlignment.Center, "#,##0.00", TypeCode.Double, ColumnInfoOptions.ReadOnly),
                                                       new DataColumnInfo("I3", FieldAlignment.Center, "#,##0.00", TypeCode.Double, ColumnInfoOptions.ReadOnly),
                                                       new DataColumnInfo("Pt", FieldAlignment.Center, "#,##0.00", TypeCode.Double, ColumnInfoOptions.ReadOnly),
                                                       new DataColumnInfo("Pf", FieldAlignment.Center, "#,##0.00", TypeCode.Double, ColumnInfoOptions.ReadOnly)
                                                   });
            return columnInfoList;
        }
    }
}
