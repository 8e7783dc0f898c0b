/*
 * Contract that decodes a UInt16 channel number into a quantity description, current and voltage
 * ranges, wiring configuration and alarm type. Every member takes the same channel code, so one
 * code value feeds each of these lookups.
 */
using Elsalix.PowerView.PQ;
using System;

namespace Elsalix.PowerView.Instrument
{
    public interface IChannelCodeParser
    {
        bool IsChannelCodeSystem(UInt16 chanNo);

        QuantityInfo GetQuantityInfo(UInt16 chanNo, PhaseType phaseType);

        QuantityInfo GetAlarmQuantityInfo(UInt16 chanNo);

        Double GetCurrentRangeFromChannelCode(UInt16 chanNo);

        Double GetVoltageRangeFromChannelCode(UInt16 chanNo);

        WiringConfiguration GetWiringConfigurationFromChannelCode(UInt16 chanNo);

        AlarmType GetAlarmType(UInt16 chanNo);
    }
}
