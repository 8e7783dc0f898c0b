/*
 * Three checks that decide from a RecorderStatusInfo whether a recorder may start, stop or be
 * triggered.
 */
using System;
namespace Elsalix.PowerView.V3.Common.Commands
{
    public interface IRecorderStatus
    {
        Boolean IsReadyToStart(RecorderStatusInfo status);
        Boolean IsReadyToStop(RecorderStatusInfo status);
        Boolean IsReadyToTrigger(RecorderStatusInfo status);
    }
}
