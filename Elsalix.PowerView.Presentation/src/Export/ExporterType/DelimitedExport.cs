/*
 * Writes export data as delimited text, one UTF-8 file per table, with a delimiter that the
 * subclass sets. Transform fetches the data through the target's filter and builds a file name for
 * each table. TransformSingleTable then writes one header line, followed by one quoted line per
 * row, formatting each value with a format chosen per column.
 */
using System;
using System.IO;
using System.Text;
using Elsalix.PowerView.Common;


namespace Elsalix.PowerView.Presentation.Export.ExporterType
{
    //For all delimiter-separated export types - common methods at this point are for CSV export
    public abstract class DelimitedExport : IExport
    {
        private readonly string _delimiter;

        public DelimitedExport(string delimiter)
        {
            _delimiter = delimiter;
        }

        public abstract string FileFilter { get; }
        public abstract string FileExtension { get; }

        /// <summary>
        /// Every value is wrapped in double quotes; the literal text NaN is written as a quoted
        /// ---.
        /// </summary>
        protected virtual string FormatForCsv(string p)
        {
            if (p == "NaN")
            {
                return "\"---\"";
            }
            return "\"" + p + "\"";
        }

        public void Transform(IExportBuilder exportBuilder, ExportTarget exportTarget)
        {
            var exportLocation = exportTarget.Name;
            var data = exportBuilder.GetExportData(exportTarget.ExpFilter);
            // GetDirectoryName returns the folder without a trailing separator, so one is added
            // before the file name is appended.
            var folder = Path.GetDirectoryName(exportLocation);
            if (!folder.EndsWith(@"\"))
            {
                folder += @"\";
            }

            foreach (var table in data.Tables)
            {
                // Tables without columns are skipped, because TransformSingleTable reads the first
                // column without checking.
                if (table.Columns.Count > 0)
                {
                    // The table name, with spaces removed, goes between the base name and the
                    // extension: C:\out\data.csv with table Daily Values gives
                    // C:\out\data.DailyValues.csv.
                    var location = folder + Path.GetFileNameWithoutExtension(exportLocation) + "." +
                                   table.Name.Replace(" ", "") + Path.GetExtension(exportLocation);

                    Encoding encoding = Encoding.UTF8;
                    FileStream fs = null;
                    try
                    {
                        // Create overwrites the target file if it already exists.
                        fs = new FileStream(location, FileMode.Create);
                        using (TextWriter stream = new StreamWriter(fs, encoding))
                        {
                            TransformSingleTable(table, stream);
                        }
                    }
                    finally
                    {
                        // Disposing the writer already closes fs; this line also covers a failure
                        // while the writer is being created.
                        fs?.Dispose();
                    }

                }
            }
        }

        /// <summary>
        /// The row count comes from the first column, so every column needs at least that many
        /// values. Each row starts with a line break after the previous line, and a final line
        /// break ends the output. An exception while writing values is logged, and the rows written
        /// up to that point remain in the file.
        /// </summary>
        public void TransformSingleTable(IExportTable exportTable, TextWriter writer)
        {
            var columnsCount = exportTable.Columns.Count;

            //Write column names
            writer.Write(exportTable.Columns[0].Info.ColumnName);

            for (var i = 1; i < columnsCount; i++)
            {
                writer.Write(_delimiter);
                writer.Write(exportTable.Columns[i].Info.ColumnName);
            }
            try
            {
                //Write values
                var valuesCount = exportTable.Columns[0].Values.Length;

                //The current culture must be used when representing the data values
                var formats = StringFormatInfo.GetListOfFormats(exportTable.Columns);

                for (var i = 0; i < valuesCount; i++)
                {
                    writer.WriteLine();
                    writer.Write(FormatForCsv(formats[0].GetString(exportTable.Columns[0].Values[i])));

                    for (var j = 1; j < columnsCount; j++)
                    {
                        writer.Write(_delimiter);
                        writer.Write(FormatForCsv(formats[j].GetString(exportTable.Columns[j].Values[i])));
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteException(this, e);
            }

            writer.WriteLine();
        }
    }
}
