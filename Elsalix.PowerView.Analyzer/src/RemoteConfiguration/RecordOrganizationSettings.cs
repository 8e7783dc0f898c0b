/*
 * Builds a combobox item for every MemoryStructure value. Each item shows the localized name and
 * carries the integer value as a string.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    class RecordOrganizationSettings
    {
        public static IEnumerable<object> GetItems()
        {
            return System.Enum.GetValues(typeof(MemoryStructure)).Cast<int>()
                .Select(value => new ComboboxItem(
                    Localization.GetMemoryStructureString((MemoryStructure)value), value.ToString()))
                ;
        }
    }

}
