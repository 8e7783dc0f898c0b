/*
 * Builds the "Inrush" info group for XT records from the clamp data at index 1 and the record's
 * inrush settings. The constructor runs the clamp calculator once, so its Range and UnitInfo are
 * ready for both builders. WithSettings and WithProperties each append to the same group, in
 * whatever order they are called, and GetInfo returns that group.
 */
using System.Linq;
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;

namespace Elsalix.PowerView.Presentation.RecordInfo.InrushInfo
{
    internal class InrushRecordInfoXt : IRecordInfoGroup
    {
        private readonly PQRecordProperties _pqProps;
        private readonly PQRecordSetting _pqSett;
        private readonly InfoGroup _inrTriggerSett;
        private readonly PowerMasterClampDataCalculator _calc;

        public InrushRecordInfoXt(PQRecordProperties pqProps)
        {
            _pqProps = pqProps;
            _pqSett = pqProps.ActualSettingsUsed;
            _inrTriggerSett = RecordInfo.CreateGroup("Inrush");
            _calc = new PowerMasterClampDataCalculator(_pqSett.PowerMasterClampData[1]);
            // Calculate must run before Range or UnitInfo are read in WithSettings and
            // WithProperties.
            _calc.Calculate();
        }

        public IRecordInfoGroup WithSettings()
        {
            // A record without inrush settings gets no settings rows and no spacer.
            if (_pqSett.InrushSettings == null)
            {
                return this;
            }

            // The spacer is added only when rows already exist, so a group started by WithSettings
            // has no leading blank row.
            if (_inrTriggerSett.InfoItems.Any())
            {
                _inrTriggerSett.Add(new InfoItemSpacer());
            }

            // The level is a percentage of the clamp range. With Range 200 and InrushLevel 25, the
            // result is 200 * 25 / 100 = 50 in the clamp's unit, shown next to "25 %". The 100d
            // divisor keeps the division in floating point.
            var strLvlRange = Localization.GetValueWithUnit(_calc.Range * _pqSett.InrushSettings.InrushLevel / 100d, _calc.UnitInfo);
            var strLvlPercent = Localization.GetValueWithUnit(_pqSett.InrushSettings.InrushLevel, Unit.Percent);

            _inrTriggerSett.Add(new InfoItem(Localization.GetString("PVTriggerSourceLEVEL"), strLvlRange + " (" + strLvlPercent + ")"));
            _inrTriggerSett.Add(new InfoItem(Localization.GetString("Slope"), Localization.GetSlopeString<InrushSlopeEnum>(_pqSett.InrushSettings.InrushSlope)));
            _inrTriggerSett.Add(new InfoItem(Localization.GetString("Duration"), Localization.GetValueWithUnit(_pqSett.InrushSettings.InrushDuration, Unit.Seconds)));
            _inrTriggerSett.Add(new InfoItem(Localization.GetString("Pretrigger"), Localization.GetValueWithUnit(_pqSett.InrushSettings.InrushPretrigger, Unit.Seconds)));

            return this;
        }

        public IRecordInfoGroup WithProperties()
        {
            _inrTriggerSett.Add(RecordInfo.CreateItem("RecPropSMPL", Localization.GetValueWithUnit(_pqSett.IntervalDuration * 1000, new UnitInfo(Unit.Seconds, UnitPrefix.Milli)), false));

            // The maximum current is labelled with the clamp's unit rather than fixed amps.
            var val = _pqProps.AdvancedProperties.MaxCurrentValue;
            _inrTriggerSett.Add(RecordInfo.CreateItem("MaxMeasValue", Localization.GetValueWithUnit(val, _calc.UnitInfo), false));
            _inrTriggerSett.Add(RecordInfo.CreateItem("WfTriggerSlope", Localization.GetSlopeString<WaveformSlopeEnum>(_pqProps.Slope), false));

            _inrTriggerSett.Add(RecordInfo.CreateItem("WfTriggerDate", Localization.GetLongDateTimeWithMs(_pqProps.InrushTriggerTime), false));

            return this;
        }

        public InfoGroup GetInfo()
        {
            return _inrTriggerSett;
        }
    }
}
