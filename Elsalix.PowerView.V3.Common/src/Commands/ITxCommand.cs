/*
 * An ICommand that adds a readiness check and dequeues byte data.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public interface ITxCommand : ICommand
    {
        bool IsReady();
        IEnumerable<byte> DequeueData();
    }
}
