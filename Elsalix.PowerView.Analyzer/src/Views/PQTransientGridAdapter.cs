/*
 * Turns a localized transient into grid-ready fields. Times and phase are copied directly. Trigger
 * text, trigger quantity name and unit are derived from a TransientTrigger built on the trigger
 * channel. Implementing ISupportStartEndTime lets callers read StartTime and EndTime through that
 * interface.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using System;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class PQTransientGridAdapter : ISupportStartEndTime
    {
        public PQTransientGridAdapter(LocalizedPQTransient localized)
        {
            // Trigger, TriggerType and Unit all come from this one TransientTrigger, so they
            // describe the same channel.
            TransientTrigger transient = new TransientTrigger(localized.TriggerChannel);
            StartTime = localized.StartTime;
            EndTime = localized.EndTime;
            TriggerTime = localized.TriggerTime;
            PhaseNo = localized.PhaseNo;
            Trigger = transient.GetTriggerString();
            TriggerType = Localization.GetQuantityType(transient.GetTriggerType());
            TriggerLevel = localized.TriggerLevel.ToString();
            Unit = transient.GetUnit();
        }

        public DateTime StartTime { get; }

        public DateTime EndTime { get; }

        public int PhaseNo { get; }

        public DateTime TriggerTime { get; }

        public string Trigger { get; }

        public string TriggerType { get; }

        public string TriggerLevel { get; }

        public string Unit { get; }
    }
}
