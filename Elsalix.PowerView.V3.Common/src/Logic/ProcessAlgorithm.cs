/*
 * Overwrites a float array in place, block by block, with one value per block from an injected
 * calculator such as min, max or mean. Each block from GetSubArrays(numberOfRecords) is copied out
 * with CopySubArray and reduced to a double. PutValue then writes it back to that block as a
 * float.
 */
using Elsalix.PowerView.PQ.Calculator;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.Logic
{
    public class ProcessAlgorithm : IProcessAlgorithm
    {
        private readonly ICalculator _calc;

        public ProcessAlgorithm(ICalculator calculator)
        {
            _calc = calculator;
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
