/*
 * Runs an algorithm over a float array for a given number of records.
 */
namespace Elsalix.PowerView.V3.Common.Logic
{
    public interface IProcessAlgorithm
    {
        void Process(int numberOfRecords, float[] data);
    }
}
