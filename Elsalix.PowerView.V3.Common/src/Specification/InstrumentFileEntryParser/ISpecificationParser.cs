/*
 * Turns one data string into an indexable list of parsed strings.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public interface ISpecificationParser
    {
        IList<string> GetParsedList(string data);
    }
}
