/*
 * Builds the item lists for clamp, sync, connection and frequency comboboxes; only the clamp items
 * are strongly typed.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public interface IMeasurementComboboxBuilder
    {
        IEnumerable<Clamps> BuildClampTypes();
        IEnumerable<object> BuildSyncTypes();
        IEnumerable<object> BuildConnectionTypes();
        IEnumerable<object> BuildFrequencyTypes();
    }
}
