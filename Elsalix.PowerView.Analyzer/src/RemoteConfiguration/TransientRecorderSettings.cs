/*
 * Builds the combobox items for the transient recorder settings. These are store modes that depend
 * on the instrument id, trigger types for voltage and current, and trigger sources. Every item
 * pairs a localized label with the integer of its enum value written as a string, so the selected
 * value can be parsed back to that integer. Store modes come from an instance method, while
 * trigger types and sources come from static ones.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    internal class TransientRecorderSettings
    {
        public IList<ComboboxItem> GetStoreModeItems(FileVersion fileVersion)
        {
            IEnumerable<StoreModeEnum> storeModeItems;
            // Instrument id 5 offers DbRecording instead of TriggeredNotNormalized. Both lists end
            // with CONTINUOUS, so each call yields exactly two items.
            if (fileVersion.InstrumentId == 5)
            {
                var items = new List<StoreModeEnum>() { StoreModeEnum.DbRecording, StoreModeEnum.CONTINUOUS };
                storeModeItems = items;
            }
            else
            {
                var items = new[] { StoreModeEnum.TriggeredNotNormalized, StoreModeEnum.CONTINUOUS };
                storeModeItems = items;
            }
            var result = new List<ComboboxItem>();
            foreach (var mode in storeModeItems)
            {
                // On instrument id 5, CONTINUOUS is labelled with the plain "Continuous" string
                // rather than its store mode name.
                if (mode == StoreModeEnum.CONTINUOUS && fileVersion.InstrumentId == 5)
                {
                    result.Add(new ComboboxItem(Localization.GetString("Continuous"), ((int)mode).ToString()));
                }
                else
                {
                    result.Add(new ComboboxItem(Localization.GetStoreModeString(mode), ((int)mode).ToString()));
                }  
            }

            return result;
        }

        public static IList<ComboboxItem> GetTriggerTypeItems()
        {
            // The values Voltage+1 and Current+1 sit right after the base PVTypeEnum values, and
            // their labels are the phase symbols. The order is voltage, voltage phase, current,
            // current phase.
            return new List<ComboboxItem>
                   {
                       new ComboboxItem(
                           Localization.GetString("QTypeSymbolVoltage"), 
                           ((int)PVTypeEnum.Voltage).ToString()),

                       new ComboboxItem(
                           Localization.GetSymbolPhase(new QuantityInfo(QuantityType.Voltage, PhaseType.Phase)),
                           ((int)PVTypeEnum.Voltage + 1).ToString()),

                       new ComboboxItem(
                           Localization.GetString("QTypeSymbolCurrent"), 
                           ((int)PVTypeEnum.Current).ToString()),

                       new ComboboxItem(
                           Localization.GetSymbolPhase(new QuantityInfo(QuantityType.Current, PhaseType.Phase)), 
                           ((int)PVTypeEnum.Current + 1).ToString())
                   };
        }

        public static IList<ComboboxItem> GetTriggerItems(bool triggerTypeEnabled)
        {
            IList<ComboboxItem> result = new List<ComboboxItem>();
            // Enum.GetValues returns members sorted by value, so the items keep that order. The
            // listed sources, including the value right after ENVELOPE, are left out.
            foreach (int pvTrigger in System.Enum.GetValues(typeof(PVTriggerEnum)))
            {
                if (pvTrigger == (int)PVTriggerEnum.NONE ||
                    pvTrigger == (int)PVTriggerEnum.NONE ||
                    pvTrigger == (int)PVTriggerEnum.SipDip ||
                    pvTrigger == (int)PVTriggerEnum.LEVELI ||
                    pvTrigger == (int)PVTriggerEnum.IInrush ||
                    pvTrigger == (int)PVTriggerEnum.IRampUp ||
                    pvTrigger == (int)PVTriggerEnum.ENVELOPE + 1)
                {
                    continue;
                }

                var pvTriggerItem = Localization.GetPVTriggerSource((PVTriggerEnum)pvTrigger);

                // When trigger type selection is enabled, LEVELU shows the generic "Level" label
                // instead of its trigger source name.
                if (triggerTypeEnabled && pvTrigger == (int)PVTriggerEnum.LEVELU)
                {
                    pvTriggerItem = Localization.GetString("Level");
                }

                result.Add(new ComboboxItem(pvTriggerItem, pvTrigger.ToString()));
            }

            return result;
        }
    }
}
