/*
 * Splits a listing line into fields. A leading name with a three-letter extension stays whole even
 * if it contains spaces, quoted text becomes one field, and the rest is split on spaces. Single
 * quotes around a field are stripped, as are leading backslashes on the first field.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class SpecificationParser : ISpecificationParser
    {
        public IList<string> GetParsedList(string data)
        {
            // Example: "My File.REC 2048 'a b'" gives the fields "My File.REC", "2048" and "a b".
            // Double quotes are not stripped.
            var entries = (from Match m in Regex.Matches(data, @"^([0-9a-zA-Z_ \\-]+(\.[a-zA-Z]{3})){1}|[\'""].+?[\'""]|[^ ]+")
                           select m.Value).Select(entry => new { entry, pattern = @"^\'(.+)\'$" })
                           .Select(e => Regex.Replace(e.entry, e.pattern, "$1")).ToList();

            // An empty line has no matches, so the empty list is returned unchanged.
            if (entries.FirstOrDefault() != null)
            {
                entries[0] = entries[0].TrimStart('\\');
            }
            return entries;
        }
    }
}
