/*
 * Maps a nominal voltage to the closest value in a fixed list of standard voltages. For example,
 * 120000 is 5000 from 115000 and 18000 from 138000, so the result is 115000.
 */
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Logic
{
    public class CodigoDeRedNominalVoltage : IActualNominalVoltage
    {
        private readonly IList<float> _applicableVoltages = new List<float>()
        {
            400000, 230000, 161000, 138000, 115000, 85000, 69000, 34500, 23000, 13800, 5000
        };

        public float GetVoltage(float nominalVoltage)
        {
            var result = EnumerableHelper.MinBy(_applicableVoltages, x => System.Math.Abs(x - nominalVoltage));
            return result;
        }
    }
}
