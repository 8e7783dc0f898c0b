/*
 * Lists every RecordingStartTime value as a combobox item whose text is its localized name and
 * whose value is its integer as a string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    internal static class RecordStartTimeSettings
    {
        public static IEnumerable<object> GetItems()
        {
            return Enum.GetValues(typeof(RecordingStartTime)).Cast<int>().Select(value => new ComboboxItem(Localization.GetRecordingStartTimeString((RecordingStartTime)value), value.ToString()));
        }
    }
}
