/*
 * Replaces each record group with its minimum, like MaxProcessAlgorithm: the smallest copied value
 * of each sub-range from GetSubArrays goes to PutValue.
 */
using System.Linq;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    public class MinProcessAlgorithm : V3.Common.Logic.IProcessAlgorithm
    {
        public void Process(int numberOfRecords, float[] data)
        {
            foreach (var currentSubArray in data.GetSubArrays(numberOfRecords))
            {
                var maxValInSubArray = data.CopySubArray(currentSubArray).Min();
                currentSubArray.PutValue(maxValInSubArray);
            }
        }
    }
}
