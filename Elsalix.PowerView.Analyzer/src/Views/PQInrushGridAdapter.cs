/*
 * Flattens a localized inrush record into grid-ready properties. The trigger-channel flags are
 * decoded two ways: as phase numbers for selection and as display text. Every value is taken in
 * the constructor, and the setters are private.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class PQInrushGridAdapter
    {
        public PQInrushGridAdapter(LocalizedPQInrush localized)
        {
            StartTime = localized.StartTime;
            // GetListOfPhaseNumbers is an iterator, so the sequence is produced lazily on each
            // enumeration from the flags captured here.
            TriggerChannel = GetListOfPhaseNumbers(localized.TriggerChannel);
            TriggerChannelString = GetChannelString(localized.TriggerChannel);
            UnitInfo = localized.UnitInfo;
            CurrentMax = localized.CurrentMax;
        }

        public System.DateTime StartTime { get; private set; }

        public string TriggerChannelString { get; private set; }

        public IEnumerable<int> TriggerChannel { get; private set; }

        public UnitInfo UnitInfo { get; private set; }

        public double CurrentMax { get; private set; }

        /// <summary>
        /// Yields phases in the order L1, L2, L3, then the neutral as 0. Example: L1 with LN gives
        /// 1, 0, and no flags gives an empty sequence.
        /// </summary>
        private IEnumerable<int> GetListOfPhaseNumbers(TrigInlChannel localizedTriggerChannel)
        {
            if (localizedTriggerChannel.HasFlag(TrigInlChannel.L1))
            {
                yield return 1;
            }

            if (localizedTriggerChannel.HasFlag(TrigInlChannel.L2))
            {
                yield return 2;
            }

            if (localizedTriggerChannel.HasFlag(TrigInlChannel.L3))
            {
                yield return 3;
            }

            if (localizedTriggerChannel.HasFlag(TrigInlChannel.LN))
            {
                yield return 0;
            }
        }

        /// <summary>
        /// Each phase name gets ", " appended, and the neutral name is prefixed with a space.
        /// Trailing commas and spaces are then trimmed. Example: L1 and L3 give the two names
        /// separated by ", ". L1 with LN gives phase 1's name, a comma, two spaces, then the
        /// neutral name. No flags give an empty string.
        /// </summary>
        private string GetChannelString(TrigInlChannel triggerChannel)
        {
            string triggerChannelString = "";
            if (triggerChannel.HasFlag(TrigInlChannel.L1))
            {
                triggerChannelString += Localization.GetPhase(1) + ", ";
            }

            if (triggerChannel.HasFlag(TrigInlChannel.L2))
            {
                triggerChannelString += Localization.GetPhase(2) + ", ";
            }

            if (triggerChannel.HasFlag(TrigInlChannel.L3))
            {
                triggerChannelString += Localization.GetPhase(3) + ", ";
            }

            if (triggerChannel.HasFlag(TrigInlChannel.LN))
            {
                triggerChannelString += " " + Localization.GetPhase(0);
            }

            // remove terminal ", " characters
            triggerChannelString = triggerChannelString.TrimEnd(',', ' ');
            return triggerChannelString;
        }
    }
}
