/*
 * Builds a signalling event with three phase sub-events, each tagged with a trigger flag, and
 * checks that GetTriggeredPhase keeps only those whose flag is in the mask.
 */
using System;
using System.Linq;
using Elsalix.PowerView.PQ;
using Xunit;

namespace PowerView.Tests.PQ
{
    /// <summary>
    /// A signalling record's trigger mask picks the sub-events (channels) that triggered it.
    /// </summary>
    public class SignallingTriggerTests
    {
        [Fact]
        public void OnlyTheChannelsInTheTriggerMaskAreTriggeredPhases()
        {
            var ev = new PQSignallingEvent();
            int trigger = (int)(PQSignallingEvent.Trigger.Phase1 | PQSignallingEvent.Trigger.Sig2Phase3);
            ev.AddSubEvent(new PQSignallingEvent { PhaseType = PhaseType.Phase, PhaseNo = 1 }, trigger, PQSignallingEvent.Trigger.Phase0);
            ev.AddSubEvent(new PQSignallingEvent { PhaseType = PhaseType.Phase, PhaseNo = 2 }, trigger, PQSignallingEvent.Trigger.Phase1);
            ev.AddSubEvent(new PQSignallingEvent { PhaseType = PhaseType.Phase, PhaseNo = 3 }, trigger, PQSignallingEvent.Trigger.Sig2Phase3);

            // The mask holds Phase1 and Sig2Phase3, so phase 1, tagged Phase0, drops out and
            // phases 2 and 3 remain.
            Assert.Equal(new[] { Tuple.Create(PhaseType.Phase, 2), Tuple.Create(PhaseType.Phase, 3) }, ev.GetTriggeredPhase().ToArray());
        }
    }
}
