/*
 * Maps power-quality XML channel data to measurement containers, one class per recorded quantity.
 * Each class keeps the XPathNavigator it was given and overrides GetElementType and Init. Init
 * builds XPath strings from the channel path and the element type's DisplayName, then fills the
 * inherited List with containers that pair a PQMeasurement with a compiled XPath expression. Most
 * classes hand an interval-to-node dictionary to PQConcreteMeasurementsBuilder; FlagMapConfig and
 * CurrentTHDConfigs compile their expressions and build measurements directly. The tangens "Tot"
 * and plain variants return the same element types and differ only by a "/pt" path segment.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    /// <summary>
    /// TangensCapNeg mapper
    /// </summary>
    class FundTangensCapNegMapConfig : BaseMapConfigs
    {
        /// <summary>
        /// Used in Init, either to compile expressions or to pass to the builder; it is fixed at
        /// construction because the field is readonly.
        /// </summary>
        private readonly XPathNavigator _navigator;

        /// <summary>
        /// Stores the navigator as given, with no null check, so a null argument only surfaces when
        /// Init uses it.
        /// </summary>
        public FundTangensCapNegMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }
        /// <summary>
        /// GetElementType
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Init calls this for both the quantity type and the DisplayName, so the node name and
            // the quantity tag come from one value.
            return GeneralRecordXmlElementType.FundamentalTangensCapacitiveNegative;
        }
        /// <summary>
        /// Init method
        /// </summary>
        protected override void Init(string channelXpath)
        {
            List = new List<IMeasurementMapContainer>();
            // Computed once and passed to the builder, so all four interval channels share this
            // quantity type.
            QuantityType quantityType = GetElementType().GetQuantityType();

            // Builds a channel-relative path ending in a slash so the builder can append the
            // interval node names; with no "/pt" segment this reads the per-phase fundamental
            // node, unlike the Tot variant.
            string xpath = channelXpath + string.Format("/FUNDAMENTAL/{0}/", GetElementType().DisplayName);
            // Each interval kind maps to the child node it is read from under xpath; the keys must
            // stay unique because they are dictionary keys.
            Dictionary<IntervalType, string> keyNodePair = new Dictionary<IntervalType, string>()
            {
                { IntervalType.RmsMin, "min"},
                { IntervalType.RmsMax, "max"},
                { IntervalType.RmsAvg, "avg"},
                { IntervalType.AvgA, "avgA" },
            };

            // No unit is passed here, unlike the Pr builder in VoltageTHDConfigs, which passes
            // Unit.Volt.
            PQConcreteMeasurementsBuilder threeIntervalMeasurementBuilder = new PQConcreteMeasurementsBuilder(_navigator, keyNodePair, xpath, quantityType);

            // Whatever BuildChannels returns becomes the whole result, replacing the empty list
            // assigned above.
            List = threeIntervalMeasurementBuilder.BuildChannels();
        }
    }

    /// <summary>
    /// TangensCapTotPos mapper
    /// </summary>
    class FundTangensCapTotPosMapConfig : BaseMapConfigs
    {
        /// <summary>
        /// Holds the navigator that is handed to the builder in Init.
        /// </summary>
        private readonly XPathNavigator _navigator;
        public FundTangensCapTotPosMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }
        /// <summary>
        /// GetElementType
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Same value as FundTangensCapPosMapConfig, so consumers cannot tell the total
            // channels from the per-phase ones by element type alone.
            return GeneralRecordXmlElementType.FundamentalTangensCapacitivePositive;
        }
        /// <summary>
        /// Init method
        /// </summary>
        protected override void Init(string channelXpath)
        {
            List = new List<IMeasurementMapContainer>();
            QuantityType quantityType = GetElementType().GetQuantityType();

            // The "/pt" segment selects the total node, and that is the only difference from
            // FundTangensCapPosMapConfig; both report the same element type.
            string xpath = channelXpath + string.Format("/pt/FUNDAMENTAL/{0}/", GetElementType().DisplayName);
            // Uses the same four interval keys and node names as every tangens config in this
            // file; a repeated key would throw ArgumentException when the initializer runs.
            Dictionary<IntervalType, string> keyNodePair = new Dictionary<IntervalType, string>()
            {
                { IntervalType.RmsMin, "min"},
                { IntervalType.RmsMax, "max"},
                { IntervalType.RmsAvg, "avg"},
                { IntervalType.AvgA, "avgA" },
            };

            // For a channel path C and DisplayName D, the base path passed here is
            // "C/pt/FUNDAMENTAL/D/".
            PQConcreteMeasurementsBuilder threeIntervalMeasurementBuilder = new PQConcreteMeasurementsBuilder(_navigator, keyNodePair, xpath, quantityType);

            // The builder's output replaces List.
            List = threeIntervalMeasurementBuilder.BuildChannels();
        }
    }

    /// <summary>
    /// FundTangensIndTotNegMapConfig
    /// </summary>
    class FundTangensIndTotNegMapConfig : BaseMapConfigs
    {
        /// <summary>
        /// Set once by the constructor and read only in Init.
        /// </summary>
        private readonly XPathNavigator _navigator;
        public FundTangensIndTotNegMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }
        /// <summary>
        /// GetElementType
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Shares this value with FundTangensIndNegMapConfig; only the "/pt" path tells them
            // apart.
            return GeneralRecordXmlElementType.FundamentalTangensInductiveNegative;
        }
        /// <summary>
        /// Init method
        /// </summary>
        protected override void Init(string channelXpath)
        {
            List = new List<IMeasurementMapContainer>();
            QuantityType quantityType = GetElementType().GetQuantityType();

            // Same as FundTangensIndNegMapConfig except for the "/pt" segment.
            string xpath = channelXpath + string.Format("/pt/FUNDAMENTAL/{0}/", GetElementType().DisplayName);
            // RmsAvg reads the "avg" node and AvgA reads "avgA", so the two average intervals come
            // from separate nodes here, unlike the flicker configs.
            Dictionary<IntervalType, string> keyNodePair = new Dictionary<IntervalType, string>()
            {
                { IntervalType.RmsMin, "min"},
                { IntervalType.RmsMax, "max"},
                { IntervalType.RmsAvg, "avg"},
                { IntervalType.AvgA, "avgA" },
            };

            // The builder is given no unit, so it uses whatever unit it picks for the tangens
            // quantity.
            PQConcreteMeasurementsBuilder threeIntervalMeasurementBuilder = new PQConcreteMeasurementsBuilder(_navigator, keyNodePair, xpath, quantityType);

            // Replaces the empty list set at the start of Init.
            List = threeIntervalMeasurementBuilder.BuildChannels();
        }
    }
    /// <summary>
    /// FundTangensIndNegMapConfig
    /// </summary>
    class FundTangensIndNegMapConfig : BaseMapConfigs
    {
        /// <summary>
        /// Read only in Init, where it is passed to the builder.
        /// </summary>
        private readonly XPathNavigator _navigator;
        public FundTangensIndNegMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }
        /// <summary>
        /// GetElementType
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            // The same element type as the Tot variant, so the per-phase and total inductive
            // negative channels carry the same quantity type.
            return GeneralRecordXmlElementType.FundamentalTangensInductiveNegative;
        }
        /// <summary>
        /// Init method
        /// </summary>
        protected override void Init(string channelXpath)
        {
            List = new List<IMeasurementMapContainer>();
            QuantityType quantityType = GetElementType().GetQuantityType();

            // With channel path C and DisplayName D this becomes "C/FUNDAMENTAL/D/", with the
            // trailing slash the builder appends node names to.
            string xpath = channelXpath + string.Format("/FUNDAMENTAL/{0}/", GetElementType().DisplayName);
            // Four channels result: min, max, avg and avgA under the fundamental node.
            Dictionary<IntervalType, string> keyNodePair = new Dictionary<IntervalType, string>()
            {
                { IntervalType.RmsMin, "min"},
                { IntervalType.RmsMax, "max"},
                { IntervalType.RmsAvg, "avg"},
                { IntervalType.AvgA, "avgA" },
            };

            // Same navigator, map and quantity pattern as the other tangens configs.
            PQConcreteMeasurementsBuilder threeIntervalMeasurementBuilder = new PQConcreteMeasurementsBuilder(_navigator, keyNodePair, xpath, quantityType);

            // The built list becomes the result.
            List = threeIntervalMeasurementBuilder.BuildChannels();
        }
    }
    /// <summary>
    /// FundTangensCapTotNeg mapper
    /// </summary>
    class FundTangensCapTotNegMapConfig : BaseMapConfigs
    {
        /// <summary>
        /// Kept for Init, which passes it to the builder.
        /// </summary>
        private readonly XPathNavigator _navigator;
        public FundTangensCapTotNegMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }
        /// <summary>
        /// GetElementType
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Matches FundTangensCapNegMapConfig, so the total and per-phase capacitive negative
            // channels share element and quantity type.
            return GeneralRecordXmlElementType.FundamentalTangensCapacitiveNegative;
        }
        /// <summary>
        /// Init method
        /// </summary>
        protected override void Init(string channelXpath)
        {
            List = new List<IMeasurementMapContainer>();
            QuantityType quantityType = GetElementType().GetQuantityType();

            // Same as FundTangensCapNegMapConfig except for the "/pt" segment.
            string xpath = channelXpath + string.Format("/pt/FUNDAMENTAL/{0}/", GetElementType().DisplayName);
            // The interval-to-node map must list distinct keys, since a duplicate would throw when
            // the dictionary is initialized.
            Dictionary<IntervalType, string> keyNodePair = new Dictionary<IntervalType, string>()
            {
                { IntervalType.RmsMin, "min"},
                { IntervalType.RmsMax, "max"},
                { IntervalType.RmsAvg, "avg"},
                { IntervalType.AvgA, "avgA" },
            };

            // Receives the "/pt" base path built above and the capacitive negative quantity type.
            PQConcreteMeasurementsBuilder threeIntervalMeasurementBuilder = new PQConcreteMeasurementsBuilder(_navigator, keyNodePair, xpath, quantityType);

            // Replaces List with the builder's output.
            List = threeIntervalMeasurementBuilder.BuildChannels();
        }
    }
    /// <summary>
    /// TangensCapPos mapper
    /// </summary>
    class FundTangensCapPosMapConfig : BaseMapConfigs
    {
        /// <summary>
        /// Read in Init only.
        /// </summary>
        private readonly XPathNavigator _navigator;
        public FundTangensCapPosMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }
        /// <summary>
        /// GetElementType
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Also returned by FundTangensCapTotPosMapConfig; the path is what separates them.
            return GeneralRecordXmlElementType.FundamentalTangensCapacitivePositive;
        }
        /// <summary>
        /// Init method
        /// </summary>
        protected override void Init(string channelXpath)
        {
            List = new List<IMeasurementMapContainer>();
            QuantityType quantityType = GetElementType().GetQuantityType();

            // For channel path C and DisplayName D this yields "C/FUNDAMENTAL/D/", without the
            // "/pt" segment used by the total variant.
            string xpath = channelXpath + string.Format("/FUNDAMENTAL/{0}/", GetElementType().DisplayName);
            // Same four interval keys and node names as the other tangens mappers.
            Dictionary<IntervalType, string> keyNodePair = new Dictionary<IntervalType, string>()
            {
                { IntervalType.RmsMin, "min"},
                { IntervalType.RmsMax, "max"},
                { IntervalType.RmsAvg, "avg"},
                { IntervalType.AvgA, "avgA" },
            };

            // No unit argument is given, as with all tangens mappers.
            PQConcreteMeasurementsBuilder threeIntervalMeasurementBuilder = new PQConcreteMeasurementsBuilder(_navigator, keyNodePair, xpath, quantityType);

            // The builder's list replaces the empty one.
            List = threeIntervalMeasurementBuilder.BuildChannels();
        }
    }
    /// <summary>
    /// FundTangensIndTotPosMapConfig
    /// </summary>
    class FundTangensIndTotPosMapConfig : BaseMapConfigs
    {
        /// <summary>
        /// Passed to the builder in Init.
        /// </summary>
        private readonly XPathNavigator _navigator;
        public FundTangensIndTotPosMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }
        /// <summary>
        /// GetElementType
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Shared with FundTangensIndPosMapConfig.
            return GeneralRecordXmlElementType.FundamentalTangensInductivePositive;
        }
        /// <summary>
        /// Init method
        /// </summary>
        protected override void Init(string channelXpath)
        {
            List = new List<IMeasurementMapContainer>();
            QuantityType quantityType = GetElementType().GetQuantityType();

            // Same as FundTangensIndPosMapConfig except for the "/pt" segment.
            string xpath = channelXpath + string.Format("/pt/FUNDAMENTAL/{0}/", GetElementType().DisplayName);
            // Min, max, avg and avgA children each map to one interval type.
            Dictionary<IntervalType, string> keyNodePair = new Dictionary<IntervalType, string>()
            {
                { IntervalType.RmsMin, "min"},
                { IntervalType.RmsMax, "max"},
                { IntervalType.RmsAvg, "avg"},
                { IntervalType.AvgA, "avgA" },
            };

            // The "/pt" base path is the only input that differs from the per-phase inductive
            // positive mapper.
            PQConcreteMeasurementsBuilder threeIntervalMeasurementBuilder = new PQConcreteMeasurementsBuilder(_navigator, keyNodePair, xpath, quantityType);

            // The result replaces List.
            List = threeIntervalMeasurementBuilder.BuildChannels();
        }
    }
    /// <summary>
    /// FundTangensIndPosMapConfig
    /// </summary>
    class FundTangensIndPosMapConfig : BaseMapConfigs
    {
        /// <summary>
        /// Passed to the builder in Init.
        /// </summary>
        private readonly XPathNavigator _navigator;
        public FundTangensIndPosMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }
        /// <summary>
        /// GetElementType
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Same element type as the Tot variant.
            return GeneralRecordXmlElementType.FundamentalTangensInductivePositive;
        }
        /// <summary>
        /// Init method
        /// </summary>
        protected override void Init(string channelXpath)
        {
            List = new List<IMeasurementMapContainer>();
            QuantityType quantityType = GetElementType().GetQuantityType();

            // Channel path C and DisplayName D give "C/FUNDAMENTAL/D/".
            string xpath = channelXpath + string.Format("/FUNDAMENTAL/{0}/", GetElementType().DisplayName);
            // Each entry becomes one channel, so four channels result.
            Dictionary<IntervalType, string> keyNodePair = new Dictionary<IntervalType, string>()
            {
                { IntervalType.RmsMin, "min"},
                { IntervalType.RmsMax, "max"},
                { IntervalType.RmsAvg, "avg"},
                { IntervalType.AvgA, "avgA" },
            };

            // Built with the inductive positive quantity type and no unit.
            PQConcreteMeasurementsBuilder threeIntervalMeasurementBuilder = new PQConcreteMeasurementsBuilder(_navigator, keyNodePair, xpath, quantityType);

            // The built list becomes the mapper's output.
            List = threeIntervalMeasurementBuilder.BuildChannels();
        }
    }

    /// <summary>
    /// FlagMapConfig mapper
    /// </summary>
    public class FlagMapConfig : BaseMapConfigs
    {
        /// <summary>
        /// Used only to compile the single flag expression in Init.
        /// </summary>
        private readonly XPathNavigator _navigator;

        public FlagMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }
        /// <summary>
        /// GetElementType
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Init does not use this value; it hard-codes the Flag quantity and the "flag" node
            // instead.
            return GeneralRecordXmlElementType.Flag;
        }

        /// <summary>
        /// Maps a single summary flag channel read from the "flag" child, with no unit set.
        /// </summary>
        protected override void Init(string channelXpath)
        {
            // No DisplayName segment and no trailing slash: channel path C gives "C/flag".
            string flagChannelXpath = channelXpath + "/flag";

            // Compile parses the expression now, so a malformed channel path throws XPathException
            // here rather than when values are read.
            XPathExpression flag = _navigator.Compile(flagChannelXpath);

            // Built with only interval and quantity type, so no unit method is called, unlike the
            // THD measurements.
            PQMeasurement measurement = PQMeasurementBuilder.
                StartBuilding()
                .WithIntervalType(IntervalType.Summary)
                .WithQuantityType(QuantityType.Flag)
                .Build();

            // Replaces any earlier list, so Init always yields exactly one container.
            List = new List<IMeasurementMapContainer>()
            {
                new PQMeasurementMapContainer(measurement, flag)
            };
        }
    }

    /// <summary>
    /// CurrentTHDConfigs
    /// </summary>
    public class CurrentTHDConfigs : BaseMapConfigs
    {
        /// <summary>
        /// Compiles all six THD expressions in Init.
        /// </summary>
        private readonly XPathNavigator _navigator;

        public CurrentTHDConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }
        /// <summary>
        /// GetElementType
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Both the percentage and the Pr paths are derived from this value's DisplayName.
            return GeneralRecordXmlElementType.CurrentTHD;
        }
        /// <summary>
        /// Init method
        /// </summary>
        protected override void Init(string channelXpath)
        {
            // Percentage values come from the node named by DisplayName, and absolute values come
            // from the same name with the suffix "Pr", which are given in amperes below. Example:
            // a DisplayName of X reads X/max and XPr/max.
            string prctgMaxChannelXpath = channelXpath + string.Format("/{0}/max", GetElementType().DisplayName);
            // The rms node maps to the Rms interval here, whereas VoltageTHDConfigs maps its rms
            // node to RmsA.
            string prctgRmsChannelXpath = channelXpath + string.Format("/{0}/rms", GetElementType().DisplayName);
            // The rmsA node feeds the RmsA interval, giving current distortion a separate rms and
            // rmsA pair.
            string prctgRmsAChannelXpath = channelXpath + string.Format("/{0}/rmsA", GetElementType().DisplayName);

            // Appending "Pr" right after the DisplayName names a sibling node; DisplayName D reads
            // "DPr/max".
            string measureMaxChannelXpath = channelXpath + string.Format("/{0}Pr/max", GetElementType().DisplayName);
            string measureRmsChannelXpath = channelXpath + string.Format("/{0}Pr/rms", GetElementType().DisplayName);
            string measureRmsAChannelXpath = channelXpath + string.Format("/{0}Pr/rmsA", GetElementType().DisplayName);

            // Each path is compiled once here and stored in its container, so the expressions are
            // parsed once per Init.
            XPathExpression prctgMax = _navigator.Compile(prctgMaxChannelXpath);
            XPathExpression prctgRms = _navigator.Compile(prctgRmsChannelXpath);
            XPathExpression prctgRmsA = _navigator.Compile(prctgRmsAChannelXpath);

            // Compiling the three Pr paths likewise throws XPathException at once if a path is
            // malformed.
            XPathExpression mesMax = _navigator.Compile(measureMaxChannelXpath);
            XPathExpression mesRms = _navigator.Compile(measureRmsChannelXpath);
            XPathExpression mesRmsA = _navigator.Compile(measureRmsAChannelXpath);

            // Percentage measurements use the quantity's default unit, while the Pr measurements
            // below set amperes explicitly.
            PQMeasurement prctgMaxMeasurement = PQMeasurementBuilder
                .StartBuilding()
                .WithIntervalType(IntervalType.MaxThd)
                .WithQuantityType(GetElementType().GetQuantityType()).WithDefaultUnit()
                .Build();

            // Differs from the max measurement only in interval type; quantity and unit source are
            // the same.
            PQMeasurement prctgRmsMeasurement = PQMeasurementBuilder
                .StartBuilding()
                .WithIntervalType(IntervalType.Rms)
                .WithQuantityType(GetElementType().GetQuantityType()).WithDefaultUnit()
                .Build();

            // Paired below with the rmsA expression.
            PQMeasurement prctgRmsAMeasurement = PQMeasurementBuilder
                .StartBuilding()
                .WithIntervalType(IntervalType.RmsA)
                .WithQuantityType(GetElementType().GetQuantityType()).WithDefaultUnit()
                .Build();

            // Uses the same quantity type as the percentage channels, so only the interval type
            // and unit separate an absolute reading from a percentage one.
            PQMeasurement mesMaxMeasurement = PQMeasurementBuilder
                .StartBuilding()
                .WithIntervalType(IntervalType.MaxPr)
                .WithQuantityType(GetElementType().GetQuantityType()).WithUnit(Unit.Ampere)
                .Build();

            // RmsPr pairs with the "Pr/rms" expression.
            PQMeasurement mesRmsMeasurement = PQMeasurementBuilder
                .StartBuilding()
                .WithIntervalType(IntervalType.RmsPr)
                .WithQuantityType(GetElementType().GetQuantityType()).WithUnit(Unit.Ampere)
                .Build();

            // RmsAPr pairs with the "Pr/rmsA" expression, closing the set of six.
            PQMeasurement mesRmsAMeasurement = PQMeasurementBuilder
                .StartBuilding()
                .WithIntervalType(IntervalType.RmsAPr)
                .WithQuantityType(GetElementType().GetQuantityType()).WithUnit(Unit.Ampere)
                .Build();

            // Order is fixed: the three percentage channels first, then the three ampere channels
            // in the same max, rms, rmsA sequence.
            List = new List<IMeasurementMapContainer>()
            {
                new PQMeasurementMapContainer(prctgMaxMeasurement, prctgMax), 
                new PQMeasurementMapContainer(prctgRmsMeasurement, prctgRms), 
                new PQMeasurementMapContainer(prctgRmsAMeasurement, prctgRmsA),

                new PQMeasurementMapContainer(mesMaxMeasurement, mesMax), 
                new PQMeasurementMapContainer(mesRmsMeasurement, mesRms), 
                new PQMeasurementMapContainer(mesRmsAMeasurement, mesRmsA),
            };
        }
    }
    /// <summary>
    /// FlickerPLTMapConfigs
    /// </summary>
    public class FlickerPLTMapConfigs : BaseMapConfigs
    {
        /// <summary>
        /// Handed to both builders in Init.
        /// </summary>
        private readonly XPathNavigator _navigator;

        public FlickerPLTMapConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }
        /// <summary>
        /// GetElementType
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Drives the node name and the quantity type of the three interval channels; the flag
            // channel ignores the quantity type.
            return GeneralRecordXmlElementType.FlickerPlt;
        }
        /// <summary>
        /// Init method
        /// </summary>
        protected override void Init(string channelXpath)
        {
            // Replaced by the builder's list below.
            List = new List<IMeasurementMapContainer>();
            // Used for the interval channels only; the flag builder passes QuantityType.Flag.
            QuantityType quantityType = GetElementType().GetQuantityType();

            // All flicker configs share this layout: min, max and rms readings plus a flag under
            // one node named by DisplayName.
            string xpath = channelXpath + string.Format("/{0}/", GetElementType().DisplayName);
            // Avg and AvgA both read the same "rms" node, so they carry identical values.
            Dictionary<IntervalType, string> keyNodePair = new Dictionary<IntervalType, string>()
            {
                { IntervalType.RmsMin, "min"},
                { IntervalType.RmsMax, "max"},
                { IntervalType.RmsAvg, "rms"},
                { IntervalType.AvgA, "rms" },
            };

            // The same base path is reused for the flag builder below.
            PQConcreteMeasurementsBuilder threeIntervalMeasurementBuilder = new PQConcreteMeasurementsBuilder(_navigator, keyNodePair, xpath, quantityType);

            // Assigns the list before AddRange; reversing these steps would lose the interval
            // channels.
            List = threeIntervalMeasurementBuilder.BuildChannels();

            // Reassigning the local dictionary leaves the first builder unaffected once
            // BuildChannels has run, since that call comes first.
            keyNodePair = new Dictionary<IntervalType, string>()
            {
                { IntervalType.Summary, "flag"},
            };

            // The flag child is mapped with Flag as its quantity instead of the flicker quantity,
            // so it sits beside the readings under the same node.
            PQConcreteMeasurementsBuilder flagBuilder = new PQConcreteMeasurementsBuilder(_navigator, keyNodePair, xpath, QuantityType.Flag);

            // The flag channel is appended last, so it follows the interval channels in List.
            List.AddRange(flagBuilder.BuildChannels());
        }
    }

    /// <summary>
    /// FlickerPST1MinMapConfigs
    /// </summary>
    public class FlickerPST1MinMapConfigs : BaseMapConfigs
    {
        /// <summary>
        /// Passed to both builders in Init.
        /// </summary>
        private readonly XPathNavigator _navigator;

        public FlickerPST1MinMapConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }
        /// <summary>
        /// GetElementType
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Supplies the node name and the quantity type of the reading channels.
            return GeneralRecordXmlElementType.FlickerPST1Min;
        }
        /// <summary>
        /// Init method
        /// </summary>
        protected override void Init(string channelXpath)
        {
            // Replaced by the builder's output.
            List = new List<IMeasurementMapContainer>();
            QuantityType quantityType = GetElementType().GetQuantityType();

            // Channel path C and DisplayName D give "C/D/", under which min, max, rms and flag are
            // read.
            string xpath = channelXpath + string.Format("/{0}/", GetElementType().DisplayName);
            // RmsAvg and AvgA both point at "rms", as in the other flicker mappers.
            Dictionary<IntervalType, string> keyNodePair = new Dictionary<IntervalType, string>()
            {
                { IntervalType.RmsMin, "min"},
                { IntervalType.RmsMax, "max"},
                { IntervalType.RmsAvg, "rms"},
                { IntervalType.AvgA, "rms" },
            };

            // Built with the flicker quantity type and no unit.
            PQConcreteMeasurementsBuilder threeIntervalMeasurementBuilder = new PQConcreteMeasurementsBuilder(_navigator, keyNodePair, xpath, quantityType);

            // Must run before the AddRange below.
            List = threeIntervalMeasurementBuilder.BuildChannels();

            // A single Summary entry for the flag child.
            keyNodePair = new Dictionary<IntervalType, string>()
            {
                { IntervalType.Summary, "flag"},
            };

            // Reuses the base path above but tags the channel as a flag.
            PQConcreteMeasurementsBuilder flagBuilder = new PQConcreteMeasurementsBuilder(_navigator, keyNodePair, xpath, QuantityType.Flag);

            // Adds the flag after the reading channels.
            List.AddRange(flagBuilder.BuildChannels());
        }
    }
    /// <summary>
    /// FlickerPSTMapConfigs
    /// </summary>
    public class FlickerPSTMapConfigs : BaseMapConfigs
    {
        /// <summary>
        /// Used by both builders in Init.
        /// </summary>
        private readonly XPathNavigator _navigator;

        public FlickerPSTMapConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }
        /// <summary>
        /// GetElementType
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Determines the node name and quantity type of the reading channels.
            return GeneralRecordXmlElementType.FlickerPST;
        }
        /// <summary>
        /// Init method
        /// </summary>
        protected override void Init(string channelXpath)
        {
            // Overwritten by the builder's list.
            List = new List<IMeasurementMapContainer>();
            QuantityType quantityType = GetElementType().GetQuantityType();

            // Base path "C/D/" for channel path C and DisplayName D.
            string xpath = channelXpath + string.Format("/{0}/", GetElementType().DisplayName);
            // The duplicated "rms" value is allowed because only keys must be unique.
            Dictionary<IntervalType, string> keyNodePair = new Dictionary<IntervalType, string>()
            {
                { IntervalType.RmsMin, "min"},
                { IntervalType.RmsMax, "max"},
                { IntervalType.RmsAvg, "rms"},
                { IntervalType.AvgA, "rms" },
            };

            // Reading channels use the flicker quantity; the flag builder below uses Flag.
            PQConcreteMeasurementsBuilder threeIntervalMeasurementBuilder = new PQConcreteMeasurementsBuilder(_navigator, keyNodePair, xpath, quantityType);

            // Sets the reading channels first.
            List = threeIntervalMeasurementBuilder.BuildChannels();

            // Reassigned to hold only the Summary-to-flag entry.
            keyNodePair = new Dictionary<IntervalType, string>()
            {
                { IntervalType.Summary, "flag"},
            };

            // Shares the base path, so flag is read beside min, max and rms.
            PQConcreteMeasurementsBuilder flagBuilder = new PQConcreteMeasurementsBuilder(_navigator, keyNodePair, xpath, QuantityType.Flag);

            // Adds the flag channel at the end of the list.
            List.AddRange(flagBuilder.BuildChannels());
        }
    }
    /// <summary>
    /// VoltageTHDConfigs
    /// </summary>
    public class VoltageTHDConfigs : BaseMapConfigs
    {
        /// <summary>
        /// Given to both builders in Init.
        /// </summary>
        private readonly XPathNavigator _navigator;
        /// <summary>
        /// VoltageTHDConfigs method
        /// </summary>
        public VoltageTHDConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }
        /// <summary>
        /// GetElementType
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Its DisplayName names both the percentage node and the "Pr" node.
            return GeneralRecordXmlElementType.VoltageTHD;
        }
        /// <summary>
        /// Init method
        /// </summary>
        protected override void Init(string channelXpath)
        {
            List = new List<IMeasurementMapContainer>();
            // Shared by both builders, so the volt channels carry the same quantity type as the
            // percentage channels.
            QuantityType quantityType = GetElementType().GetQuantityType();

            // Voltage distortion maps only max and rms, and the rms node is exposed as RmsA; there
            // is no separate Rms or min channel.
            string xpath = channelXpath + string.Format("/{0}/", GetElementType().DisplayName);
            // Two channels result from this map: max as MaxThd and rms as RmsA.
            Dictionary<IntervalType, string> keyNodePair = new Dictionary<IntervalType, string>()
            {
                { IntervalType.MaxThd, "max"},
                { IntervalType.RmsA, "rms"},
            };


            // No unit is passed, so the percentage channels get the builder's default handling.
            PQConcreteMeasurementsBuilder threeIntervalMeasurementBuilder = new PQConcreteMeasurementsBuilder(_navigator, keyNodePair, xpath, quantityType);

            // Must run before the AddRange below.
            List = threeIntervalMeasurementBuilder.BuildChannels();

            // The "Pr" node uses the same quantity type but is built in volts, so it reuses
            // quantityType while overriding the unit.
            xpath = channelXpath + string.Format("/{0}Pr/", GetElementType().DisplayName);
            // Same node names as above, but the Pr interval types keep these channels distinct
            // from the percentage ones.
            keyNodePair = new Dictionary<IntervalType, string>()
            {
                { IntervalType.MaxPr, "max"},
                { IntervalType.RmsAPr, "rms"},
            };

            // Appended after the percentage channels, so those always come first in List.
            PQConcreteMeasurementsBuilder measurablePrMaaBuilder = new PQConcreteMeasurementsBuilder(_navigator, keyNodePair, xpath, quantityType,Unit.Volt);
            // Adds the two volt channels, for four channels in all.
            List.AddRange(measurablePrMaaBuilder.BuildChannels());
        }
    }
}
