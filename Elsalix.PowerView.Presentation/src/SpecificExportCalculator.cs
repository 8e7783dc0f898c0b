/*
 * Appends derived measurements to the list it was given, one for each of the quantity types
 * UiUnbalPrcnd, PhaseDiffU and PhaseDiffI that the export filter contains. For each type, the
 * first filter element of that type selects two source measurements that share its interval type,
 * harmonic, phase and unit but carry the source quantity types. Their samples are combined and
 * wrapped in a new measurement of the derived type. CalculateSpecificData returns the same list
 * instance it received, now including the additions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// Used for calculating specific data (phase differences).
    /// </summary>
    internal class SpecificExportCalculator : ISpecificExportCalculator
    {
        private readonly Export.IExportFilter _exportFilter;
        /// <summary>
        /// The caller's own list: derived measurements are added to it directly, not to a copy.
        /// </summary>
        private readonly List<ValueMeasurement> _valueMeasurements;

        public SpecificExportCalculator(Export.IExportFilter exportFilter, List<ValueMeasurement> valueMeasurements)
        {
            _exportFilter = exportFilter;
            _valueMeasurements = valueMeasurements;
        }

        public List<ValueMeasurement> CalculateSpecificData()
        {
            // Only the first filter element of each type is used, so a second one with other phase
            // or interval settings produces no further measurement.
            var filterElement = _exportFilter.ListOfFilterElements.FirstOrDefault(x => x.QuantityType == QuantityType.UiUnbalPrcnd);

            if (filterElement != null)
            {
                // UUnbalPrcnd is the first source and IUnbalPrcnd the second, so the result is the
                // first minus the second; the two blocks below follow the same pattern.
                var diffSub1 = GetFilteredElements(filterElement, _valueMeasurements, QuantityType.UUnbalPrcnd);
                var diffSub2 = GetFilteredElements(filterElement, _valueMeasurements, QuantityType.IUnbalPrcnd);
                
                AddValueMeasurement(diffSub1, diffSub2, QuantityType.UiUnbalPrcnd);
            }

            filterElement = _exportFilter.ListOfFilterElements.FirstOrDefault(x => x.QuantityType == QuantityType.PhaseDiffU);
            if (filterElement != null)
            {
                var diffSub1 = GetFilteredElements(filterElement, _valueMeasurements,
                                                   QuantityType.RmsU);
                var diffSub2 = GetFilteredElements(filterElement, _valueMeasurements, QuantityType.RmsUVectS);

                AddValueMeasurement(diffSub1, diffSub2, QuantityType.PhaseDiffU);
            }
            
            filterElement = _exportFilter.ListOfFilterElements.FirstOrDefault(x => x.QuantityType == QuantityType.PhaseDiffI);
            if (filterElement != null)
            {
                var diffSub1 = GetFilteredElements(filterElement, _valueMeasurements, QuantityType.RmsI);
                var diffSub2 = GetFilteredElements(filterElement, _valueMeasurements, QuantityType.RmsIVectS);

                AddValueMeasurement(diffSub1, diffSub2, QuantityType.PhaseDiffI);
            }

            return _valueMeasurements;
        }

        private void AddValueMeasurement (ValueMeasurement sub1, ValueMeasurement sub2, QuantityType qType)
        {
            var calculatedData = GetCalculatedData(sub1, sub2);

            if (calculatedData != null)
            {
                // calculatedData is only non-null when at least one source was found, so sub1 ??
                // sub2 is never null here; the metadata comes from the first source when both
                // exist.
                var diffMeas = CreateValueMeasurement(sub1 ?? sub2, calculatedData, qType);
                _valueMeasurements.Add(diffMeas);
            }
        } 

        /// <summary>
        /// Combines the sources sample by sample over sub1's sample count: 5 and 3 give 2, 5 and
        /// NaN give 5, NaN and 3 give -3, and NaN and NaN give NaN. With only one source present
        /// its Array is returned as is. With neither present the result is null, and nothing gets
        /// added.
        /// </summary>
        private static float[] GetCalculatedData(ValueMeasurement sub1, ValueMeasurement sub2)
        {
            float[] calculatedData = null;
            if (sub1 != null && sub2 != null)
            {
                calculatedData = new float[sub1.NumberOfSamples];
                for (var i = 0; i < sub1.NumberOfSamples; i++)
                {
                    if (sub1.Array[i].IsFinite())
                    {
                        if (sub2.Array[i].IsFinite())
                        {
                            // we have both, subtract them
                            calculatedData[i] = sub1.Array[i] - sub2.Array[i];
                        }
                        else
                        {
                            // first is not NaN so show it fully
                            calculatedData[i] = sub1.Array[i];
                        }
                    }
                    // if first is not OK
                    else
                    {
                        // show only second one if it is OK, but decrease its value
                        if (sub2.Array[i].IsFinite())
                        {
                            calculatedData[i] = 0f - sub2.Array[i];
                        }
                        // both are not OK...
                        else
                        {
                            calculatedData[i] = float.NaN;
                        }
                    }
                }
            }
            else if (sub1 != null)
            {
                calculatedData = sub1.Array;
            }
            else if (sub2 != null)
            {
                calculatedData = sub2.Array;
            }
            return calculatedData;
        }

        /// <summary>
        /// Uses the same matching rule as the filter lookup in NodeExportBuilder, except that the
        /// quantity type compared is the given source type and not the filter's; returns the first
        /// match or null.
        /// </summary>
        private static ValueMeasurement GetFilteredElements(Export.FilterElement filter, List<ValueMeasurement> valueMeasurements, QuantityType specificQtype)
        {
            return valueMeasurements.FirstOrDefault(element =>
                    IntervalTypeFilters.GetBasicType(element.IntervalType) == filter.IntervalType &&
                    element.QuantityInfo.HarmonicNumber == filter.HarmNo &&
                    element.QuantityInfo.QuantityType == specificQtype &&
                    element.QuantityInfo.PhaseNumber == filter.PhaseNo &&
                    element.QuantityInfo.PhaseType == filter.PhaseType &&
                    ((element.UnitInfo.Unit == filter.Unit) || filter.Unit == Elsalix.PowerView.PQ.Unit.Uninitialized) ||
                  (filter.QuantityType == QuantityType.ModulationMinMax && element.QuantityInfo.QuantityType == QuantityType.ModulationMinMax)
                  );
        }

        /// <summary>
        /// Takes phase type, phase number, interval type and unit from the source, assigns the new
        /// quantity type, and derives the display name from this info before wrapping it in a fresh
        /// MeasurementDetailedInfo.
        /// </summary>
        private static ValueMeasurement CreateValueMeasurement(IPQMeasurementInfo source, float[] data, QuantityType qType)
        {
            var measInfo = new ValueMeasurement.MeasurementDetailedInfo();
            
            measInfo.QuantityInfo = new QuantityInfo(qType, source.QuantityInfo.PhaseType, source.QuantityInfo.PhaseNumber);
            measInfo.IntervalType = source.IntervalType;
            measInfo.UnitInfo = new UnitInfo(source.UnitInfo);

            measInfo.Name = Localization.GetSymbolPhaseUnitInterval(measInfo);
            
            return new ValueMeasurement(data, new ValueMeasurement.MeasurementDetailedInfo(measInfo));
        }
    }
}
