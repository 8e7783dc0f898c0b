/*
 * Builds the store mode choices for the waveform recorder: continuous first, then upon trigger.
 * Each choice is labelled with its localized text and carries the enum's integer value as a
 * string.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;
using Elsalix.PowerView.Presentation;
namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class WaveformRecorderSettings
    {
        public IList<ComboboxItem> GetStoreModeItems()
        {
            return new List<StoreModeEnum>()
                {
                    StoreModeEnum.CONTINUOUS, StoreModeEnum.UPON_TRIGGER,
                }.Select(x => new ComboboxItem(Localization.GetStoreModeString(x), ((int)x).ToString()))
                .ToList();
        }
    }
}
