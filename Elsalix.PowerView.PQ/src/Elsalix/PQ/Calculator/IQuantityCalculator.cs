/*
 * Contracts for post-processing whole data or one record, and for a TDF factor in percent from
 * harmonic pairs and an RMS value, plus TdfCalculation modes.
 */
using System.Collections.Generic;


namespace Elsalix.PQ.Calculator
{
    public interface IQuantityCalculator
    {
        void PostProcess(Elsalix.PowerView.PQ.PQData pqData);

        void PostProcess(Elsalix.PowerView.PQ.PQDataSingleRecord rec);
    }

    public interface ISpecificTdfCalculator
    {
        float GetFactorPercent(IEnumerable<HarmonicPair> harmonicNumbers, float rms);
    }

    public enum TdfCalculation
    {
        None,
        Us,
        Eu,
    }
}
