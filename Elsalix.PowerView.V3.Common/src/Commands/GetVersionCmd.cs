/*
 * Asks an instrument for its firmware version and parses the reply. GetCommandString supplies the
 * request, and IsFinishedSuccessful checks the received data for a complete reply in the format of
 * the instrument's model. GetSuccessArgument then cuts the version out of that reply and turns it
 * into a three-part Version. The model picks the prefix in both methods, so a new model needs the
 * same prefix added to each.
 */
using System;
using Elsalix.PowerView.V3.Common.Commands.Base;
using System.Globalization;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.Enumeration;
using Version = Elsalix.PowerView.V3.Common.SoftwareUpdate.Version;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class GetVersionCmd : CommandBase<Version>
    {
        private readonly Instrument _instrumentInformation;

        public GetVersionCmd(Instrument instrumentInformation)
        {
            _instrumentInformation = instrumentInformation;
        }

        /// <summary>
        /// Each model replies with its own prefix before a four-part dotted version.
        /// </summary>
        protected override bool IsFinishedSuccessful()
        {
            if (_instrumentInformation.PVInstrument == PVInstrument.PowerMasterXt)
            {
                return MatchInternalDataToRegex("PV3XXT;\\d\\.\\d\\.\\d\\.\\d\\n\\r").Success;
            }

            if (_instrumentInformation.PVInstrument == PVInstrument.POWER_QUALITY_ANALYSER_EX)
            {
                return MatchInternalDataToRegex("EX_\\d\\.\\d\\.\\d\\.\\d\\n\\r").Success;
            }

            if (_instrumentInformation.PVInstrument == PVInstrument.PowerMaster)
            {
                return MatchInternalDataToRegex("PM\\d_\\d\\.\\d\\.\\d\\.\\d\\n\\r").Success;
            }

            // Any model not named above is expected to answer with the PV3_ prefix.
            return MatchInternalDataToRegex("PV3_\\d\\.\\d\\.\\d\\.\\d\\n\\r").Success;
        }

        public override string GetCommandString()
        {
            // Ends with \n\r, the same order the replies end with.
            return "~VERSION;GET\n\r";
        }

        public override Version GetSuccessArgument()
        {
            if (_instrumentInformation.PVInstrument == PVInstrument.PowerMasterXt)
            {
                // The lookbehind and lookahead keep the prefix and line end out of the match, so
                // the text is only the digits, such as 1.2.3.4.
                var received = MatchInternalDataToRegex("(?<=PV3XXT;)(\\d\\.\\d\\.\\d\\.\\d)(?=\\n\\r)").ToString();
                var result = ExtractFwVersion(received);
                return GetVersionFromRegexString(result);
            }

            if (_instrumentInformation.PVInstrument == PVInstrument.POWER_QUALITY_ANALYSER_EX)
            {
                var received = MatchInternalDataToRegex("(?<=EX_)(\\d\\.\\d\\.\\d\\.\\d)(?=\\n\\r)").ToString();
                var result = ExtractFwVersion(received);
                return GetVersionFromRegexString(result);
            }

            if (_instrumentInformation.PVInstrument == PVInstrument.PowerMaster)
            {
                var received = MatchInternalDataToRegex("(?<=PM\\d_)(\\d\\.\\d\\.\\d\\.\\d)(?=\\n\\r)").ToString();
                var result = ExtractFwVersion(received);
                return GetVersionFromRegexString(result);
            }
            else
            {
                var received = MatchInternalDataToRegex("(?<=PV3_)(\\d\\.\\d\\.\\d\\.\\d)(?=\\n\\r)").ToString();
                var result = ExtractFwVersion(received);
                return GetVersionFromRegexString(result);
            }
        }        

        private string ExtractFwVersion(string received)
        {
            return received.Substring(received.IndexOf('.') + 1);
        }

        /// <summary>
        /// Needs at least three dot-separated parts; the input from
        /// ExtractFwVersion holds the last three parts of the version.
        /// </summary>
        private Version GetVersionFromRegexString(string result)
        {
            var parts = result.Split(new[] {'.'});
            // Only the first three parts are read, so 2.3.4 gives Version(2, 3, 4) and any further
            // parts are ignored. Fewer than three parts throw IndexOutOfRangeException.
            var versions = new Version(
                Convert.ToInt32(parts[0], CultureInfo.InvariantCulture),
                Convert.ToInt32(parts[1], CultureInfo.InvariantCulture),
                Convert.ToInt32(parts[2], CultureInfo.InvariantCulture)
                );
            return versions;
        }
    }
}
