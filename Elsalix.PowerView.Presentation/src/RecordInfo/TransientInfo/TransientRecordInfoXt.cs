/*
 * Builds the "Transient" info group for PowerQXT records. WithSettings appends the configured
 * trigger thresholds, each labelled with a quantity symbol plus appendix text and shown as a value
 * or "Off". WithProperties appends the trigger source, condition, value, maximum value and
 * triggered-channel list, taking their text from the ITransientTriggerSourceInfo and IAppendix
 * supplied by the factory. Both builders append to one group, which GetInfo returns.
 */
using System.Linq;
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;

namespace Elsalix.PowerView.Presentation.RecordInfo.TransientInfo
{
    internal class TransientRecordInfoXt : IRecordInfoGroup
    {
        private readonly PQRecordProperties _pqProps;
        private readonly IAppendix _appendix;
        private readonly ITransientTriggerSourceInfo _triggerSourceInfo;
        private readonly InfoGroup _triggerSettGroup;

        public TransientRecordInfoXt(PQRecordProperties pqProps, IAppendix appendix,
                                     ITransientTriggerSourceInfo triggerSourceInfo)
        {
            _pqProps = pqProps;
            _appendix = appendix;
            _triggerSourceInfo = triggerSourceInfo;
            _triggerSettGroup = RecordInfo.CreateGroup("Transient");
        }

        /// <summary>
        /// Builds one row's label and value. Phase 1 stands for the phase rows and 0 for neutral,
        /// matching the numbering TransientXtTriggerSourceInfo uses for N channels. The appendix is
        /// requested without a phase number.
        /// </summary>
        private (string property, string value) GetNumberOrOff(QuantityType qType, int phaseNo, double level)
        {
            var title = Localization.GetSymbolOnly(qType) + _appendix.GetAppendix(qType, phaseNo, false);
            // Only a level of exactly zero shows "Off"; any nonzero level is formatted with the
            // quantity's default unit.
            if (level.Equals(0))
            {
                return (title, Localization.GetString("Off"));
            }
            else
            {
                return (title, Localization.GetValueWithUnit(level, PQConversion.GetDefaultUnit(qType)));
            }
        }

        public IRecordInfoGroup WithSettings()
        {
            // When WithProperties ran first, a spacer separates its rows from the settings rows.
            if (_triggerSettGroup.InfoItems.Any())
            {
                _triggerSettGroup.Add(new InfoItemSpacer());
            }

            var row = GetNumberOrOff(QuantityType.Voltage, 1, _pqProps.ActualSettingsUsed.TransientSettings.LevelU);
            _triggerSettGroup.Add(new InfoItem(Localization.GetString("Level") + " " + row.property, row.value));
            row = GetNumberOrOff(QuantityType.Voltage, 0, _pqProps.ActualSettingsUsed.TransientSettings.LevelUn);
            _triggerSettGroup.Add(new InfoItem(Localization.GetString("Level") + " " + row.property, row.value));

            row = GetNumberOrOff(QuantityType.Current, 1, _pqProps.ActualSettingsUsed.TransientSettings.LevelI);
            _triggerSettGroup.Add(new InfoItem(Localization.GetString("Level") + " " + row.property, row.value));
            row = GetNumberOrOff(QuantityType.Current, 0, _pqProps.ActualSettingsUsed.TransientSettings.LevelIn);
            _triggerSettGroup.Add(new InfoItem(Localization.GetString("Level") + " " + row.property, row.value));

            // The envelope rows read EnvU, EnvI and EnvIn and carry the envelope label instead of
            // "Level".
            row = GetNumberOrOff(QuantityType.Voltage, 1, _pqProps.ActualSettingsUsed.TransientSettings.EnvU);
            _triggerSettGroup.Add(new InfoItem(Localization.GetString("PVTriggerSourceENVELOPE") + " " + row.property,
                                               row.value));
            row = GetNumberOrOff(QuantityType.Current, 1, _pqProps.ActualSettingsUsed.TransientSettings.EnvI);
            _triggerSettGroup.Add(new InfoItem(Localization.GetString("PVTriggerSourceENVELOPE") + " " + row.property,
                                               row.value));
            row = GetNumberOrOff(QuantityType.Current, 0, _pqProps.ActualSettingsUsed.TransientSettings.EnvIn);
            _triggerSettGroup.Add(new InfoItem(Localization.GetString("PVTriggerSourceENVELOPE") + " " + row.property,
                                               row.value));
            
            return this;
        }

        public IRecordInfoGroup WithProperties()
        {
            // The source is requested without a phase number, while the condition below is
            // requested with one.
            _triggerSettGroup.Add(RecordInfo.CreateItem("WfTriggerSource",
                                                        _triggerSourceInfo.GetTriggerSource(false), false));
            // The XT info returns false for both flags on UNDEF and MANUAL_TRIG. This keeps the
            // channel-decoding methods from running for those codes, and decoding UNDEF throws.
            if (_triggerSourceInfo.ShowTriggerChannel)
            {
                _triggerSettGroup.Add(RecordInfo.CreateItem("WfTriggerCondition", _triggerSourceInfo.GetTriggerChannel(true),
                                                        false));                
            }

            if (_triggerSourceInfo.ShowTriggerValue)
            {
                // Of the trigger source infos shown, only TransientXtTriggerSourceInfo implements
                // GetMaximumTriggerValue; the other two throw NotSupportedException. This class
                // therefore depends on the factory pairing it with the XT info.
                _triggerSettGroup.Add(RecordInfo.CreateItem("WfTriggerValue", _triggerSourceInfo.GetTriggerValue(),
                                                        false));
                _triggerSettGroup.Add(RecordInfo.CreateItem("WfTriggerMaximumValue", _triggerSourceInfo.GetMaximumTriggerValue(),
                                                        false));
                // The presenter uses the same appendix, so the channel list uses the same channel
                // naming as the rows above.
                var presenter = new AllTransientsTriggeredPresenter(_appendix);
                _triggerSettGroup.Add(new InfoItem(Localization.GetString("TransientOnChannels"), presenter.GetDescription(_pqProps.AdvancedProperties.AllTransientChannels)));
            }

            return this;
        }

        public InfoGroup GetInfo()
        {
            return _triggerSettGroup;
        }
    }
}
