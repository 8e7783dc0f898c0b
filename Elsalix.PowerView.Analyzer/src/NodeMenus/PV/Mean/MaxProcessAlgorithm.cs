/*
 * Replaces each record group with its maximum: for every sub-range that GetSubArrays yields for
 * the record count, the largest copied value is handed to PutValue on that sub-range.
 */
using System.Linq;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Logic;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    public class MaxProcessAlgorithm : IProcessAlgorithm
    {
        public void Process(int numberOfRecords, float[] data)
        {
            foreach (var currentSubArray in data.GetSubArrays(numberOfRecords))
            {
                var maxValInSubArray = data.CopySubArray(currentSubArray).Max();
                currentSubArray.PutValue(maxValInSubArray);
            }
        }
    }
}
