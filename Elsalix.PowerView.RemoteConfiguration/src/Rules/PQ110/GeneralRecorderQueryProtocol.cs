/*
 * Describes the general recorder reply (prefix "RE") as one rule built from two nested rules. The
 * included-items rule packs the event, alarm and measurement flags plus two custom digits for
 * harmonics and interharmonics. One harmonic-range rule is reused for all four voltage and current
 * harmonic and interharmonic ranges. The outer rule adds the record and memory types, start time,
 * interval counts and channel count, several in hexadecimal, and the result is read from and
 * written to Recorders.General.
 */
using System;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.RemoteConfiguration.Data;
using Elsalix.PowerView.RemoteConfiguration.Data.Recorders;
using Elsalix.PowerView.RemoteConfiguration.Parser;

namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    internal class GeneralRecorderQueryProtocol : RemoteProtocol<GeneralRecorder>
    {
        public GeneralRecorderQueryProtocol(RemoteData setup) : base(setup) { }

        protected override ParserRule<GeneralRecorder> CreateRule()
        {
            // The numbers in this pattern's braces, plus its comma and colon, add up to 10, the
            // number in the outer Items slot.
            var itemRule =
                ParserRule<GeneralRecorderItems>.Create(
                                                        "IncludedItems",
                                                        "{1},{1}:{1}{1}{1}{1}{1}{1}",
                                                        Map.Field("Events").Bool(),
                                                        Map.Field("Alarms").Bool(),
                                                        Map.Field("UIF").Bool(),
                                                        Map.Field("Power").Bool(),
                                                        Map.Field("Flicker").Bool(),
                                                        Map.Field("Symmetry").Bool(),
                                                        Map.Custom<GeneralRecorderItems>(MapHarmonicsFrom,
                                                                                         MapHarmonicsTo),
                                                        Map.Custom<GeneralRecorderItems>(MapInterHarmonicsFrom,
                                                                                         MapInterHarmonicsTo)
                                                       );

            // A one-letter range type (N, O or A) becomes Number, Order or DC in that order,
            // followed by From and To; 1 + 2 + 2 = 5 matches each harmonic slot in the outer
            // pattern.
            var harmonicRule = ParserRule<HarmonicRangeSetup>.
                Create("HarmonicRange",
                       "{1}{2}{2}",
                       Map.Field("RangeType").Distinct("N", "O", "A").To(HarmonicRangeType.Number,
                                                                         HarmonicRangeType.Order,
                                                                         HarmonicRangeType.DC),
                       Map.Field("From"),
                       Map.Field("To")
                );

            // The twelve braced slots pair in order with the twelve mappings below.
            return ParserRule<GeneralRecorder>.Create(Name,
                                                      "RE{1},{1},{2},{10}:{5},{5},{5},{5},{8},{8},{4},{8}",
                                                      Map.Field("RecordType"),
                                                      Map.Field("MemoryType"),
                                                      Map.Field("IpTimeIdx"),
                                                      Map.Field("Items").Using(itemRule),
                                                      Map.Field("VoltageHarmonics").Using(harmonicRule),
                                                      Map.Field("CurrentHarmonics").Using(harmonicRule),
                                                      Map.Field("VoltageIHarmonics").Using(harmonicRule),
                                                      Map.Field("CurrentIHarmonics").Using(harmonicRule),
                                                      Map.Field("StartTimeUnix").Hex<UInt32>(),
                                                      Map.Field("NumberOfIPs").Hex<UInt32>(),
                                                      Map.Field("NumberOfChannels").Hex(),
                                                      Map.Field("MaxNumberOfIPs").Hex<UInt32>()
                );
        }

        private void MapInterHarmonicsTo(string input, GeneralRecorderItems output)
        {
            output.InterHarmonics = input == "1" || input == "2";
            // Shares OnlyVoltageHarmonics with the harmonics digit; when interharmonics are off
            // the flag is left as the harmonics digit set it.
            if (output.InterHarmonics)
                output.OnlyVoltageHarmonics = input == "2";
        }

        /// <summary>
        /// Emits "0" when interharmonics are off, otherwise "2" for voltage only and "1" for all.
        /// MapHarmonicsFrom reads the same flag, so when both are on the two digits are written
        /// alike.
        /// </summary>
        private string MapInterHarmonicsFrom(GeneralRecorderItems input)
        {
            if (!input.InterHarmonics)
                return "0";

            return input.OnlyVoltageHarmonics ? "2" : "1";
        }

        /// <summary>
        /// "1" and "2" switch harmonics on, and "2" also marks voltage only; any other text, such
        /// as "0", clears both flags.
        /// </summary>
        private void MapHarmonicsTo(string input, GeneralRecorderItems output)
        {
            output.Harmonics = input == "1" || input == "2";
            output.OnlyVoltageHarmonics = input == "2";
        }

        /// <summary>
        /// Mirrors MapHarmonicsTo; for example, Harmonics on with OnlyVoltageHarmonics set gives
        /// "2".
        /// </summary>
        private string MapHarmonicsFrom(GeneralRecorderItems input)
        {
            if (!input.Harmonics)
                return "0";

            return input.OnlyVoltageHarmonics ? "2" : "1";
        }

        protected override GeneralRecorder Instance
        {
            get { return RemoteData.Recorders.General; }
        }
    }
}
