/*
 * Single-method contract converting a raw 32-bit flags word into an IpFlags value.
 */
using Elsalix.PowerView.PQ;
using System;

namespace Elsalix.PowerView.Instrument
{
    public interface IIpFlagsParser
    {
        IpFlags GetFlags(UInt32 flags);
    }
}
