/*
 * Reads and writes clamp setup through a parser rule whose last slot is a free-form list: the
 * clamp name and its supported ranges, comma separated and ended by "!". The fixed fields map
 * straight to ClampSetup properties, while the trailing list goes through GetStringFromClamps and
 * GetClampsFromString. GetParserResult adds a check on the terminator. Subclasses swap the command
 * prefix and the target instance by overriding ClampCommand and Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.RemoteConfiguration.Data;
using Elsalix.PowerView.RemoteConfiguration.Data.Settings;
using Elsalix.PowerView.RemoteConfiguration.Parser;

namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    internal class ClampSetupQueryProtocol : RemoteProtocol<ClampSetup>
    {
        public ClampSetupQueryProtocol(RemoteData setup)
            : base(setup) { }

        protected virtual string ClampCommand
        {
            get { return "CT"; }
        }

        protected virtual char Separator
        {
            get { return ','; }
        }

        protected virtual string EndOfLine
        {
            get { return "!"; }
        }

        protected override ParserRule<ClampSetup> CreateRule()
        {
            return new ParserRule<ClampSetup>(Name,
                                              ClampCommand + "0{3},{1},{4},{4},{1},{*}",
                                              Map.Field("ClampPresenceFlags").Hex(),
                                              Map.Field("SelectedFlexRange"),
                                              Map.Field("NativeIClamp").Hex(),
                                              Map.Field("CT").Hex(),
                                              Map.Field("ClampSupports10PercentRange").Bool(),
                                              Map.Custom<ClampSetup>(GetStringFromClamps, GetClampsFromString)
            );
        }

        /// <summary>
        /// Builds the trailing list; for example, name "Flex" with ranges "10A" and "100A" gives
        /// "Flex,10A,100A!".
        /// </summary>
        public string GetStringFromClamps(ClampSetup clampSetup)
        {
            var ranges = new List<string>(clampSetup.SupportedRanges).ToArray();
            return clampSetup.Name + Separator + string.Join(Separator.ToString(), ranges) + EndOfLine;
        }

        /// <summary>
        /// Reverses GetStringFromClamps: "Flex,10A,100A!" loses its "!" and splits into three
        /// parts, which sets Name to "Flex" and replaces the ranges with "10A" and "100A". "Flex!"
        /// leaves one part and throws.
        /// </summary>
        public void GetClampsFromString(string clamps, ClampSetup clampSetup)
        {
            if (clamps.EndsWith(EndOfLine))
            {
                clamps = clamps.Substring(0, clamps.Length - 1);
            }

            var parts = clamps.Split(Separator);

            if (parts.Length < 2)
            {
                throw new ArgumentOutOfRangeException("At least one clamp range must be supported");
            }

            clampSetup.Name = parts[0];
            clampSetup.SupportedRanges.Clear();
            clampSetup.AddSupportedRanges(parts.Skip(1));

            // Keeps the selected range inside the new list; for example, a selection of 5 with
            // three ranges becomes 2. The custom mapping is listed after SelectedFlexRange in the
            // rule.
            if (clampSetup.SelectedFlexRange >= clampSetup.SupportedRanges.Count)
            {
                clampSetup.SelectedFlexRange = clampSetup.SupportedRanges.Count - 1;
            }
        }

        protected override ClampSetup Instance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return RemoteData.Settings.Clamps; }
        }

        /// <summary>
        /// Downgrades a base Success to NotEnoughData when the response lacks the final "!", so a
        /// clamp list cut off partway is not taken as complete.
        /// </summary>
        public override IParserResult GetParserResult(string response)
        {
            var result = base.GetParserResult(response);

            if (result.Type == ResultType.Success && !response.EndsWith(EndOfLine))
            {
                return ParserResult.NotEnoughData;
            }

            return result;
        }
    }
}
