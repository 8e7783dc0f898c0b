/*
 * Translates a stored profile code, a digit string from "0" to "5", into a ProfileEnum through a
 * fixed lookup table.
 */
using Elsalix.PowerView.Common;
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ
{
    public class RecordProfile : IRecordProfile
    {
        private readonly Dictionary<string, ProfileEnum> _profiles = new Dictionary<string, ProfileEnum>
        {
            {"0", ProfileEnum.Standard},
            {"1", ProfileEnum.Valvatec},
            {"2", ProfileEnum.Limited},
            {"3", ProfileEnum.Valvatec1Phase},
            {"4", ProfileEnum.Valvatec3Phase},
            {"5", ProfileEnum.Brisatec}
        };

        public ProfileEnum GetProfile(string key)
        {
            // A null key is replaced by "0", so it maps to Standard.
            if (key == null)
            {
                key = "0";
            }
            ProfileEnum val = ProfileEnum.Standard;
            try
            {
                // For a key not in the table, TryGetValue sets val to default(ProfileEnum),
                // replacing the Standard it was initialised with.
                _profiles.TryGetValue(key, out val);
            }
            catch (ArgumentNullException)
            {
                Log.WriteLine("Unknown pofile", key);
                val = ProfileEnum.Standard;
            }
            return val;
        }
    }
}
