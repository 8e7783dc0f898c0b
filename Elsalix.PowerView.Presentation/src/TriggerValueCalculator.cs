/*
 * Turns a trigger level given as a percentage into an absolute threshold. Voltage triggers scale
 * the nominal voltage, current triggers scale the clamp range, and other sources give 0.
 */
using Elsalix.PowerView.Presentation.RecordInfo;

namespace Elsalix.PowerView.Presentation
{
    public class TriggerValueCalculator
    {
        private readonly double _nominalVoltage;
        private readonly double _levelValue;

        public TriggerValueCalculator(IValueTrimmer valueTrimmer, double nominalVoltage, IPowerMasterClampDataCalculator clampDataCalculator, double levelValue)
        {
            _nominalVoltage = nominalVoltage;
            // The level is trimmed once here, so with a TenthsValueTrimmer a level of 12.37 acts
            // as 12.3 percent.
            _levelValue = valueTrimmer.Trim(levelValue);
            ClampCalc = clampDataCalculator;
        }

        public IPowerMasterClampDataCalculator ClampCalc { get; private set; }

        public double Calculate(PQ.PV.PVTriggerEnum triggerSource)
        {
            double resultVal = 0.0;
            if (triggerSource == PQ.PV.PVTriggerEnum.LEVELU)
            {
                resultVal = _nominalVoltage * (_levelValue / 100.0);
            }
            else if (triggerSource == PQ.PV.PVTriggerEnum.LEVELI)
            {
                // The clamp calculator is recomputed on every call, before its Range is read.
                ClampCalc.Calculate();
                resultVal = ClampCalc.Range * _levelValue / 100.0;
            }

            return resultVal;
        }
    }
}
