/*
 * Declares an integer interval count derived from a time span and a quantity type.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Logic
{
    public interface IIntervalsCalculator
    {
        int GetNumberOfIntervals(TimeSpan timeSpan, QuantityType qType);
    }
}
