using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    /// <summary>
    /// Maps zero sequence current under sym/Io. The file version chooses which tag feeds the
    /// alternative average.
    /// </summary>
    public class ZeroSequenceCurrentMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        private readonly FileVersion _fileVersion;

        /// <summary>
        /// The file version is required because the alternative average path depends on its
        /// instrument and firmware identifiers.
        /// </summary>
        public ZeroSequenceCurrentMapConfig(XPathNavigator navigator, FileVersion fileVersion)
        {
            _navigator = navigator;
            _fileVersion = fileVersion;
        }

        protected override GeneralRecordXmlElementType GetElementType() => GeneralRecordXmlElementType.ZeroSequenceCurrent;

        protected override void Init(string channelXpath)
        {
            GeneralRecordXmlElementType type = GetElementType();

            var quantityType = type.GetQuantityType();


            // The trailing slash lets each tag be appended directly, as in "ch/sym/Io/" plus
            // "rmsA".
            string baseXpath = $"{channelXpath}/sym/Io/";

            var subintervalTagDictionary = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsMin, "min" },
                {IntervalType.RmsMax, "max" },
                {IntervalType.RmsAvg, "rms" }
            };

            // This is correction for backwards compatibility needed when supporting older firmware versions for A8
            // In FW3.03 and older for A8, PQ.rms.rms is an exact copy of harm.harm.rms. In case of receiving values from FW3.03 or older
            // for A8, PQ.rms.rms presents harm.harm.rms and that is non recommended value.
            if (_fileVersion.InstrumentId == 1 && _fileVersion.FirmwareId <= 2)
            {
                // Only instrument id 1 with firmware id 2 or lower takes this branch. Every other
                // combination, including other instruments, reads rmsA.
                subintervalTagDictionary.Add(IntervalType.RmsAvgAgg, "rms");
            }
            else
            {
                subintervalTagDictionary.Add(IntervalType.RmsAvgAgg, "rmsA");
            }

            var pqConcreteMeasurementsBuilder = new PQConcreteMeasurementsBuilder(_navigator, subintervalTagDictionary, baseXpath, quantityType);
            List = pqConcreteMeasurementsBuilder.BuildChannels();
        }
    }
}
