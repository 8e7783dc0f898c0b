/*
 * Overwrites a float array in place, block by block, with each block's mean. The calculator is
 * always a new MeanCalc, whatever calculator the caller might choose. Each block from
 * GetSubArrays(numberOfRecords) is copied out with CopySubArray and reduced to one double.
 * PutValue then writes it back to that block as a float.
 */
using Elsalix.PowerView.PQ.Calculator;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.Logic
{
    public class AvgProcessAlgorithm : IProcessAlgorithm
    {
        private readonly ICalculator _calc;

        public AvgProcessAlgorithm()
        {
            _calc = new MeanCalc();
        }

        public void Process(int numberOfRecords, float[] data)
        {
            var subArrays = data.GetSubArrays(numberOfRecords);
            foreach (var subArray in subArrays)
            {
                var array = data.CopySubArray(subArray);
                var average =  _calc.Calculate(array);
                subArray.PutValue((float)average);
            }
        }
    }
}
