/*
 * Builds the "Inrush" info group for records that InrushRecordInfoFactory does not send down the
 * XT path. The constructor creates an empty group. WithProperties appends the sampling interval,
 * trigger source, trigger condition, trigger value, slope and trigger time, and GetInfo returns
 * that same group. WithSettings adds nothing. Which rows appear depends on the record's PV trigger
 * source, and calling WithProperties twice appends every row twice.
 */
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;

namespace Elsalix.PowerView.Presentation.RecordInfo.InrushInfo
{
    internal class InrushRecordInfo : IRecordInfoGroup
    {
        private readonly PQRecordProperties _pqProps;
        private readonly IWaveformTriggerInfo _triggerInfo;
        private readonly PQRecordSetting _pqSett;
        private readonly InfoGroup _inrTriggerSett;
        private readonly IValueTrimmer _valueTrimmer = new TenthsValueTrimmer();

        public InrushRecordInfo(PQRecordProperties pqProps, IWaveformTriggerInfo triggerInfo)
        {
            _pqProps = pqProps;
            _triggerInfo = triggerInfo;
            _pqSett = pqProps.ActualSettingsUsed;
            // The group is created once here, and each later builder call appends to this one
            // instance.
            _inrTriggerSett = RecordInfo.CreateGroup("Inrush");
        }

        public IRecordInfoGroup WithSettings()
        {
            return this;
        }

        public IRecordInfoGroup WithProperties()
        {
            // IntervalDuration is multiplied by 1000 and labelled in milliseconds, so 0.02 s is
            // shown as 20 ms.
            _inrTriggerSett.Add(RecordInfo.CreateItem("RecPropSMPL", Localization.GetValueWithUnit(_pqSett.IntervalDuration * 1000, new UnitInfo(Unit.Seconds, UnitPrefix.Milli)), false));

            // The clamp calculator is built from clamp data at index 1, and its UnitInfo labels
            // the trigger value for the IP2 source.
            var powerMasterClampDataCalculator = new PowerMasterClampDataCalculator(_pqSett.PowerMasterClampData[1]);
            var calculator = new TriggerValueCalculator(_valueTrimmer, _pqSett.NominalVoltage, powerMasterClampDataCalculator, _pqProps.AdvancedProperties.TriggerValue);
            // A MANUAL trigger shows "not available" instead of a source name.
            _inrTriggerSett.Add(RecordInfo.CreateItem("WfTriggerSource", _pqProps.AdvancedProperties.TriggerSourcePV != PVTriggerEnum.MANUAL ? Localization.GetPVTriggerSource(_pqProps.AdvancedProperties.TriggerSourcePV) : Localization.NotAvailable, false));
            // A DVRMS source gets no trigger condition row.
            if (_pqProps.AdvancedProperties.TriggerSourcePV != PVTriggerEnum.DVRMS)
            {
                var channel = _triggerInfo.Parse(_pqProps.AdvancedProperties.TriggerChannel);
                // A trigger channel of 1 shows "not available"; any other channel shows the parsed
                // channel text.
                _inrTriggerSett.Add(RecordInfo.CreateItem("WfTriggerCondition", _pqProps.AdvancedProperties.TriggerChannel != 1 ? channel : Localization.NotAvailable, false));
            }
            // The value and slope rows are added for every source except U1, U2, U3 and DVRMS, so
            // a MANUAL trigger still reaches this block.
            if (_pqProps.AdvancedProperties.TriggerSourcePV != PVTriggerEnum.U1 && _pqProps.AdvancedProperties.TriggerSourcePV != PVTriggerEnum.U2 && _pqProps.AdvancedProperties.TriggerSourcePV != PVTriggerEnum.U3 && _pqProps.AdvancedProperties.TriggerSourcePV != PVTriggerEnum.DVRMS)
            {
                var triggerValue = calculator.Calculate(_pqProps.AdvancedProperties.TriggerSourcePV);
                // The unit defaults to amps and is replaced by the clamp's unit only for IP2.
                var tuple = new UnitInfo(Unit.Amps);
                if (_pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.IP2)
                {
                    tuple = calculator.ClampCalc.UnitInfo;
                }

                _inrTriggerSett.Add(RecordInfo.CreateItem("WfTriggerValue", Localization.GetValueWithUnit(triggerValue, tuple), false));
                _inrTriggerSett.Add(RecordInfo.CreateItem("WfTriggerSlope", Localization.GetSlopeString<WaveformSlopeEnum>(_pqProps.Slope), false));
            }

            // The trigger time is appended last, whatever the trigger source.
            _inrTriggerSett.Add(RecordInfo.CreateItem("WfTriggerDate", Localization.GetLongDateTimeWithMs(_pqProps.InrushTriggerTime), false));

            return this;
        }

        public InfoGroup GetInfo()
        {
            return _inrTriggerSett;
        }
    }
}
