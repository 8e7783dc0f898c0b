/*
 * Derives a clamp's full-scale current range from its settings, choosing the formula by the
 * parallel-feed and transformer switches. Calculate must run before Range, MeasuringRange or the
 * possibly switched UnitInfo are read. Until then Range is -1 and MeasuringRange is 0.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
    public class PowerMasterClampDataCalculator: IPowerMasterClampDataCalculator
    {
        private readonly PowerMasterClampData _clampData;

        public PowerMasterClampDataCalculator(PowerMasterClampData clampData)
        {
            // -1 marks "no result". If no branch in Calculate matches, Range stays -1, and the
            // description provider reports that as not available.
            Range = -1f;
            _clampData = clampData;
            UnitInfo = new UnitInfo(Unit.Amps);
        }

        public float Range { get; private set; }

        public float MeasuringRange { get; private set; }

        public UnitInfo UnitInfo { get; set; }

        public void Calculate()
        {
            if (_clampData.ParallelFeeders == (int)PMParallelFeeders.ParSingleFeed && _clampData.Trafo == (int)PMTrafo.TrafoOn)
            {
                // The transformer ratio scales the clamp range, then CurrentRange is applied as a
                // percentage: 100 × 500 / 5 × 50 / 100 gives 5000.
                Range = ((_clampData.Range * _clampData.TrafoPrimI / _clampData.TrafoSecI) * _clampData.CurrentRange) / 100;
            }
            else if (_clampData.ParallelFeeders == (int)PMParallelFeeders.ParMultipleFeed && _clampData.Trafo == (int)PMTrafo.TrafoOff)
            {
                // With parallel feeders, the range is multiplied by the number of wires: 100 × 3 ×
                // 100 / 100 gives 300.
                Range = (_clampData.Range * _clampData.WiresNum * _clampData.CurrentRange) / 100;
            }
            else if (_clampData.ParallelFeeders == (int)PMParallelFeeders.ParSingleFeed && _clampData.Trafo == (int)PMTrafo.TrafoOff)
            {
                Range = (_clampData.Range * _clampData.CurrentRange) / 100;
            }
            else if (_clampData.ParallelFeeders == (int)PMParallelFeeders.ParMultipleFeed && _clampData.Trafo == (int)PMTrafo.TrafoOn)
            {
                Range = ((_clampData.Range * _clampData.TrafoPrimI / _clampData.TrafoSecI) * _clampData.CurrentRange) / 100 * _clampData.WiresNum;
            }

            // The test uses the clamp's own range, not the computed result. A nonzero clamp range
            // below 1 A switches the unit to milliamps and scales by 1000, so 0.5 at 100 % shows
            // as 500 mA.
            if (_clampData.Range < 1.0f && _clampData.Range != 0 && UnitInfo.UnitPrefix != UnitPrefix.Milli)
            {
                UnitInfo = new UnitInfo(Unit.Amps, UnitPrefix.Milli);
                Range = Range * 1000;
            }
            // Range already includes the current-range percentage.
            MeasuringRange = Range;
        }
    }
}
