/*
 * Builds a frequency-deviation row for phase A only from signed deviation samples. Max and Min
 * keep the sign. MeanA holds the root mean square of the samples.
 */
using System;
using System.Linq;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.Reporting.PV.Chinese.DataRow;

namespace Elsalix.PowerView.Reporting.PV.Chinese.Page4
{
    internal class FrequencyHzBuilder
    {
        public ThreePhaseMinMaxRow Build(Single[] deltaF)
        {
            // The probability value ranks absolute deviations and takes the RMS of the smallest
            // floor(n*95/100). For 20 samples that keeps 19 and drops the largest.
            var enumberable = deltaF.Select(Math.Abs);
            return new ThreePhaseMinMaxRow
            {
                MaximumA = EnumerableHelper.Max(deltaF),
                MinimumA = EnumerableHelper.Min(deltaF),
                MeanA = (float)deltaF.RootMeanSquare(),
                ProbabilityA = (float)enumberable.OrderBy(y => y).Take(enumberable.Count() * 95 / 100).ToArray().RootMeanSquare()
            };
        }
    }
}
