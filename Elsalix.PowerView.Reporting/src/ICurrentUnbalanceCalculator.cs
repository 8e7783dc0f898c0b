/*
 * Declares computing one unbalance value from a list of measurement infos; the interface sits in
 * the global namespace.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

public interface ICurrentUnbalanceCalculator
{
    double Calculate(IList<IMeasurementInfo> measurements);
}
