/*
 * Returns a double range for voltage or current, chosen from the given value.
 */
using System;
using Elsalix.PowerView.V3.Common;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public interface ILevelRange
    {
        Common.Range<double> GetVoltageRange(double value);

        Common.Range<double> GetCurrentRange(double value);
    }
}
