/*
 * Contracts that supply combobox item lists for recorder settings. Record and duration items
 * depend on an integer value and a profile; pretrigger items depend on a maximum value.
 */
using System.Collections.Generic;
using Elsalix.PowerView.V3.Common.Commands.Batch;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    interface IRecordItems
    {
        IEnumerable<object> GetItems(int value, PQ.ProfileEnum profile);
    }

    interface IDuration
    {
        IList<ComboboxItem> GetPretriggerItems(double maxValue);
        IList<ComboboxItem> GetDurationItems();
    }

    interface IGeneralRecorderSettings
    {
        IEnumerable<object> GetProfileItems();

        IEnumerable<object> GetIntervalItems(PQ.ProfileEnum profile);

        IEnumerable<object> GetDurationItems(int value, PQ.ProfileEnum profile);
    }
}
