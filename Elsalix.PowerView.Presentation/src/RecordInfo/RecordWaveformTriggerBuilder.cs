/*
 * Builds the "Triggered" group for a triggered waveform record, with rows for trigger source,
 * condition, value, slope and trigger time. Which rows show real values depends on the trigger
 * source: Pst, INTERVAL, Vthd and connection-check sources show not available for value and slope.
 * Trigger values come from a TriggerValueCalculator, fed the nominal voltage, a clamp calculator
 * for the clamp data at index 1, the stored trigger value and a tenths trimmer.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
    internal class RecordWaveformTriggerBuilder: ISpecificPropertiesBuilder
    {
        private readonly IWaveformTriggerInfo _parser;
        private readonly PQRecordSetting _pqSett;
        private readonly PQRecordProperties _pqProps;
        private readonly IValueTrimmer _valueTrimmer = new TenthsValueTrimmer();

        public RecordWaveformTriggerBuilder(PQRecordProperties pqProps, IWaveformTriggerInfo parser)
        {
            _parser = parser;
            _pqSett = pqProps.ActualSettingsUsed;
            _pqProps = pqProps;
        }

        public InfoGroup CreateProperties()
        {
            var wfTriggeredGroup = RecordInfo.CreateGroup("Triggered");
            // Index 1 of PowerMasterClampData is read even when no value row will be computed, so
            // that entry must exist for every triggered record.
            var triggerCalc = new PowerMasterClampDataCalculator(_pqSett.PowerMasterClampData[1]);
            var triggerValueCalculator = new TriggerValueCalculator(_valueTrimmer, _pqSett.NominalVoltage, triggerCalc, _pqProps.AdvancedProperties.TriggerValue);

            wfTriggeredGroup.Add(RecordInfo.CreateItem("WfTriggerSource",
                _pqProps.AdvancedProperties.TriggerSourcePV != PVTriggerEnum.NotSelected
                    ? Localization.GetPVTriggerSource(_pqProps.AdvancedProperties.TriggerSourcePV)
                    : Localization.NotAvailable));
            // Connection-check triggers have no condition to parse.
            if(_pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.ConnectionCheck)
            {
                wfTriggeredGroup.Add(RecordInfo.CreateItem("WfTriggerCondition", Localization.NotAvailable));
            }
            else
            {
                // TriggerChannel 1 shows not available. Any other channel is parsed by the
                // version-specific trigger info.
                var trigCondition = _pqProps.AdvancedProperties.TriggerChannel != 1
                    ? _parser.Parse(_pqProps.AdvancedProperties.TriggerChannel)
                    : Localization.NotAvailable;
                wfTriggeredGroup.Add(RecordInfo.CreateItem("WfTriggerCondition", trigCondition));
            }
            if (_pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.Pst
                || _pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.INTERVAL
                || _pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.Vthd
                || _pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.ConnectionCheck
                )
            {
                wfTriggeredGroup.Add(RecordInfo.CreateItem("WfTriggerValue", Localization.NotAvailable));
                wfTriggeredGroup.Add(RecordInfo.CreateItem("WfTriggerSlope", Localization.NotAvailable));
            }
            else
            {
                var value = triggerValueCalculator.Calculate(_pqProps.AdvancedProperties.TriggerSourcePV);
                var unitInfo = new UnitInfo(Unit.Volts);
                // Current-level triggers take their unit from the clamp calculator held by the
                // trigger calculator. All other sources are shown in volts.
                if (_pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.LEVELI)
                {
                    unitInfo = triggerValueCalculator.ClampCalc.UnitInfo;
                }

                wfTriggeredGroup.Add(RecordInfo.CreateItem("WfTriggerValue", Localization.GetValueWithUnit(value, unitInfo)));
                wfTriggeredGroup.Add(RecordInfo.CreateItem("WfTriggerSlope", Localization.GetSlopeString(_pqProps.Slope)));
            }
            // The trigger time is read from InrushTriggerTime and shown with milliseconds for
            // every trigger source.
            wfTriggeredGroup.Add(RecordInfo.CreateItem("WfTriggerDate", Localization.GetLongDateTimeWithMs(_pqProps.InrushTriggerTime)));
            return wfTriggeredGroup;
        }
    }
}
