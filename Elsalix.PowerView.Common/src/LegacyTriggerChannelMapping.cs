/*
 * Maps legacy TriggerChannel text values such as "L12" or "Tot" to integer codes, and any other
 * property name throws NotImplementedException.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Common
{
    class LegacyTriggerChannelMapping : ILegacyMapping
    {
        public object GetMappedValue(string property, string value)
        {
            if (property == "TriggerChannel")
            {
                // A value not in the table throws KeyNotFoundException; for example "L23" returns
                // 8.
                return dict[value];
            }
            else
                throw new NotImplementedException();
        }

        readonly Dictionary<string, int> dict = new Dictionary<string, int>
        {{"None", 1}, {"L1", 2}, {"L2", 3}, {"L3", 4}, {"L12", 7}, {"L23", 8}, {"L31", 9}, {"Tot", 10}};
    }
}
