using System;
using System.Data;

namespace Elsalix.PowerView.Analyzer.Views.PowerPV
{
    /// <summary>
    /// Kind of a row in the RMS values table: a sub-table's header or a value row.
    /// </summary>
    public enum RowType
    {
        Value,
        Header
    }

    /// <summary>
    /// Row of the RMS values table that knows whether it is a header or a value row.
    /// </summary>
    public class TypedDataRow : DataRow
    {
        protected internal TypedDataRow(DataRowBuilder builder)
            : base(builder)
        {
        }

        public RowType RowType { get; set; }
    }

    /// <summary>
    /// Table of the RMS values grid; its new rows are TypedDataRows.
    /// </summary>
    public class TypedDataTable : DataTable
    {
        protected override Type GetRowType() => typeof(TypedDataRow);

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new TypedDataRow(builder);
    }
}
