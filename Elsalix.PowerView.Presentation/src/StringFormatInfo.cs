/*
 * Turns a column's text format into a composite format string of the form "{0:...}" that GetString
 * applies to each value. With no format, GetString falls back to ToString, and a null value
 * becomes an empty string.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation
{
	public class StringFormatInfo
	{
		private readonly String _format;
		private readonly IDataColumnInfo _info;

		public String Format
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
			_format = (info.TextFormat != null) ? "{0:" + info.TextFormat + "}" : null;
		}

		public StringFormatInfo(IDataColumnInfo info, String customFormat)
		{
			_info = info;
			// A custom format starting with "{" is used as is. For example, "F2" becomes "{0:F2}",
			// while "{0,10}" stays unchanged. A null custom format falls back to ToString and does
			// not use the column's own format.
			_format = (customFormat != null) ? ((customFormat.StartsWith("{")) ? customFormat : "{0:" + customFormat + "}") : null;
		}

		public String GetString(Object value)
		{
			if (_format == null)
			{
				return (value != null) ? value.ToString() : String.Empty;
			}
			else
			{
				return String.Format(_format, value);
			}
		}

	    public static List<StringFormatInfo> GetListOfFormats(IEnumerable<IExportColumn> columns)
	    {
	        // Builds one StringFormatInfo per column from that column's Info, ignoring the
	        // column's values.
	        return new ListProjection<IExportColumn, StringFormatInfo>(columns, col => new StringFormatInfo(col.Info));
	    }
	}
}
