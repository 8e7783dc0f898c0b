/*
 * Builds float-array measurement containers for detailed voltage harmonics. The size of each
 * harmonic's block comes from an injected harmonic quantity mask rather than from a fixed stride.
 * The mask decides how many floats each harmonic occupies and which of HarmMax and HarmAvg get a
 * container, in that order within the block. The element type comes from the base class and sets
 * the quantity type of every measurement.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class B64VoltageHarmDetailedMapConfigs : B64VoltageHarmMapConfigs
    {
        private readonly IHarmonicQuantityMask _harmonicQuantityMask;

        public B64VoltageHarmDetailedMapConfigs(IHarmonicQuantityMask harmonicQuantityMask)
        {
            _harmonicQuantityMask = harmonicQuantityMask;
        }

        protected override void Init(Info info)
        {
            var harmonicnumber = info.Index;

            if (info.Xpath.Contains("HARMONICS_THD"))
            {
                var pqMeasurement = PQMeasurementBuilder.StartBuilding()
                    .WithIntervalType(IntervalType.Avg3s)
                    .WithQuantityType(GetElementType().GetQuantityType())
                    .WithDefaultUnit()
                    .Build();

                List = new List<IMeasurementMapContainer>
                {
                    new PQMeasurementMapContainer64(floats => floats[harmonicnumber], pqMeasurement,
                        info.Xpath)
                };

                return;
            }

            // A block starts at harmonic times supported count. With mask value 3 (three
            // intervals), harmonic 5 starts at 15, so HarmMax reads floats[15] and HarmAvg reads
            // floats[16]. With value 4 or 0 neither branch below runs and the list stays empty.
            var shift = harmonicnumber * _harmonicQuantityMask.GetNumberOfSupportedIntervals();

            List = new List<IMeasurementMapContainer>();

            if (_harmonicQuantityMask.IsIntervalSupported(IntervalType.HarmMax))
            {
                var pqMeasurement = PQMeasurementBuilder.StartBuilding()
                    .WithAttributeBasedInterval(IntervalType.HarmMax, info.Xpath)
                    .WithQuantityType(GetElementType().GetQuantityType())
                    .WithDefaultUnitOrPercent(info.Xpath)
                    .Build();

                // The lambda must capture this copy and not shift itself. Shift is incremented
                // next, so a captured shift would make HarmMax read the HarmAvg slot when the
                // lambda later runs.
                var offset = shift;
                List.Add(new PQMeasurementMapContainer64(floats => floats[offset], pqMeasurement,
                   info.Xpath));

                shift++;
            }

            if (_harmonicQuantityMask.IsIntervalSupported(IntervalType.HarmAvg))
            {
                var pqMeasurement = PQMeasurementBuilder.StartBuilding()
                    .WithAttributeBasedInterval(IntervalType.HarmAvg, info.Xpath)
                    .WithQuantityType(GetElementType().GetQuantityType())
                    .WithDefaultUnitOrPercent(info.Xpath)
                    .Build();

                var offset = shift;
                List.Add(new PQMeasurementMapContainer64(floats => floats[offset], pqMeasurement,
                    info.Xpath));
            }
        }
    }
}
