/*
 * Holds the full input for an export: a name, a description and the tables it contains. All three
 * values are fixed at construction and only exposed for reading.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation.Export
{
    public class ExportData : IExportData
    {
        /// <summary>
        /// The name and description both default to empty strings here. This keeps them non-null
        /// when a caller supplies only the tables.
        /// </summary>
        public ExportData(IEnumerable<IExportTable> tables) : this("", "", tables)
        {

        }

        public ExportData(string name, string description, IEnumerable<IExportTable> tables)
        {
            Name = name;
            Description = description;
            Tables = tables;
        }

        public string Name { get; }
        public string Description { get; }
        public IEnumerable<IExportTable> Tables { get; }
    }
}
