/*
 * Splits data into sub-arrays, takes the root mean square of a copy of each one, and writes that
 * value back through the sub-array.
 */
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.Logic
{
    public class RmsProcessAlgorithm : IProcessAlgorithm
    {
        public void Process(int numberOfRecords, float[] data)
        {
            foreach (var subArray in data.GetSubArrays(numberOfRecords))
            {
                var value = data.CopySubArray(subArray).RootMeanSquare();
                subArray.PutValue((float)value);
            }
        }
    }
}
