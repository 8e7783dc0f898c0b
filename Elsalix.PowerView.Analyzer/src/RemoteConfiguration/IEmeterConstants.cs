/*
 * Gives integer ranges for the pulse count and for the VtPrimary, VtSecondary, CtPrimary and
 * CtSecondary settings.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.RemoteConnection;
using Elsalix.PowerView.V3.Common.Commands;
using System;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    internal interface IEmeterConstants
    {
        Common.Range<int> NumberOfPulses { get; }
        Common.Range<int> VtPrimary { get; }
        Common.Range<int> VtSecondary { get; }
        Common.Range<int> CtPrimary { get; }
        Common.Range<int> CtSecondary { get; }
    }
}
