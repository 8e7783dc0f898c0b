/*
 * Bundles export tables with an optional name and description. The constructors all chain to the
 * three-argument form, and a missing name or description becomes an empty string.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation
{
    public class ExportData : IExportData
    {
        public string Name { get; private set; }
        
        public string Description { get; private set; }
        
        public IEnumerable<IExportTable> Tables { get; private set; }
        
        public ExportData(IEnumerable<IExportTable> tables)
            : this("", "", tables)
        {
        }

        public ExportData(string name, string description, IEnumerable<IExportTable> tables)
        {
            Name = name;
            Description = description;
            Tables = tables;
        }

        /// <summary>
        /// Wraps the single table in a one-item sequence through EnumerableHelper.FromSingleItem,
        /// so Tables is always a sequence.
        /// </summary>
        public ExportData(string name, string description, IExportTable singleTable)
            : this(name, description, EnumerableHelper.FromSingleItem(singleTable))
        {
        }

        public ExportData(IExportTable singleTable)
            : this("", "", singleTable)
        {
        }

    }
}
