/*
 * Turns export cell values into text using a column's IDataColumnInfo and an optional composite
 * format. A bare format such as "N2" becomes "{0:N2}"; with no format, GetString uses ToString, or
 * an empty string for null.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.ClassLocalization;

namespace Elsalix.PowerView.Presentation.Export
{
    /// <summary>
    /// Used as intermediate information gathering utility for exporting data column information.
    /// </summary>
    public class StringFormatInfo
    {
        private readonly string _format;
        private readonly IDataColumnInfo _info;

        public string Format
        {
            get { return _format; }
        }

        public IDataColumnInfo Info
        {
            get { return _info; }
        }

        public StringFormatInfo(IDataColumnInfo info)
        {
            _info = info;
            _format = info.TextFormat != null ? "{0:" + info.TextFormat + "}" : null;
        }

        public StringFormatInfo(IDataColumnInfo info, string customFormat)
        {
            _info = info;
            // A custom format already starting with "{" is used whole, such as "{0:F1} V"; it may
            // refer only to index 0, since GetString passes one argument and string.Format throws
            // FormatException otherwise.
            _format = customFormat != null ? (customFormat.StartsWith("{") ? (customFormat) : "{0:" + customFormat + "}") : null;
        }

        public string GetString(object value)
        {
            if (_format != null)
            {
                return string.Format(_format, value);
            }
            return value != null ? value.ToString() : string.Empty;
        }

        public static List<StringFormatInfo> GetListOfFormats(IEnumerable<IExportColumn> columns)
        {
            // Each column goes through the single-argument constructor, so it uses the column's
            // own TextFormat and never a custom format.
            return new ListProjection<IExportColumn, StringFormatInfo>(columns, col => new StringFormatInfo(col.Info));
        }
    }
}
