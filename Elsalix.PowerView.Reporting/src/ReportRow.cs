/*
 * Base for report rows that keep their cells in a string-to-string map, written by key through Set
 * or SetByName and read back with a not-available or empty fallback.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Reporting
{
    public abstract class ReportRow
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        protected void Set(string what, string value)
        {
            _values[what] = value;
        }

        protected string Get(string p)
        {
            return _values.GetOrDefault(p).Coalesce(Localization.NotAvailable);
        }

        protected string GetEmpty(string p)
        {
            // A key that was never set reads as an empty cell.
            return _values.GetOrDefault(p) ?? "";
        }

        protected void SetByName(string name, int phaseNo, string value)
        {
            // name is a pattern filled with phaseNo, so "U{0}" with phase 2 gives the key "U2".
            name = name.FormatWith(phaseNo);
            Set(name, value);
        }
    }
}
