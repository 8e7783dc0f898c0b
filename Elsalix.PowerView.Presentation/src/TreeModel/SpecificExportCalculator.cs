/*
 * Derives extra measurements for export by subtracting a harmonic measurement from its fundamental
 * counterpart. CalculateSpecificData checks the export filter for three derived quantity types.
 * For each one present, GetFilteredElements finds the matching source measurements,
 * GetCalculatedData combines their samples, and CreateValueMeasurement wraps the result. New
 * measurements are appended to the list given to the constructor, and that same list is returned,
 * so the caller's list is changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.Export;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    internal class SpecificExportCalculator : ISpecificExportCalculator
    {
        private readonly IExportFilter _exportFilter;
        private readonly List<ValueMeasurement.ValueMeasurement> _valueMeasurements;

        public SpecificExportCalculator(
            IExportFilter exportFilter,
            List<ValueMeasurement.ValueMeasurement> valueMeasurements)
        {
            _exportFilter = exportFilter;
            _valueMeasurements = valueMeasurements;
        }

        /// <summary>
        /// Each derived quantity uses only the first filter element of its type; when neither
        /// source measurement is found, nothing is added for it.
        /// </summary>
        public List<ValueMeasurement.ValueMeasurement> CalculateSpecificData()
        {
            // Zero sequence voltage
            var filter = _exportFilter.ListOfFilterElements.FirstOrDefault(x => x.QuantityType.Equals(QuantityType.ZeroSequenceVoltage));
            if (filter != null)
            {
                var sub1 = GetFilteredElements(filter, _valueMeasurements, QuantityType.VoltageFundamental);
                var sub2 = GetFilteredElements(filter, _valueMeasurements, QuantityType.VoltageHarmonic);
                AddValueMeasurement(sub1, sub2, QuantityType.ZeroSequenceVoltage);
            }

            // Zero sequence current
            filter = _exportFilter.ListOfFilterElements.FirstOrDefault(x => x.QuantityType == QuantityType.ZeroSequenceCurrent);
            if (filter != null)
            {
                var sub1 = GetFilteredElements(filter, _valueMeasurements, QuantityType.CurrentFundamental);
                var sub2 = GetFilteredElements(filter, _valueMeasurements, QuantityType.CurrentHarmonic);
                AddValueMeasurement(sub1, sub2, QuantityType.ZeroSequenceCurrent);
            }

            // True RMS
            filter = _exportFilter.ListOfFilterElements.FirstOrDefault(x => x.QuantityType == QuantityType.TrueRmsVoltage);
            if (filter != null)
            {
                var sub1 = GetFilteredElements(filter, _valueMeasurements, QuantityType.TrueRmsVoltageFundamental);
                var sub2 = GetFilteredElements(filter, _valueMeasurements, QuantityType.TrueRmsVoltageHarmonic);
                AddValueMeasurement(sub1, sub2, QuantityType.TrueRmsVoltage);

            }
            return _valueMeasurements;
        }

        /// <summary>
        /// sub1 is preferred as the metadata source; with both null, the data is null and the list
        /// is left unchanged.
        /// </summary>
        private void AddValueMeasurement(ValueMeasurement.ValueMeasurement sub1, ValueMeasurement.ValueMeasurement sub2, QuantityType qType)
        {
            var result = GetCalculatedData(sub1, sub2);
            if (result != null)
            {
                var newValueMeasurement = CreateValueMeasurement(sub1 ?? sub2, result, qType);
                _valueMeasurements.Add(newValueMeasurement);
            }
        }

        /// <summary>
        /// With both measurements, each sample is sub1 minus sub2. When only one of the two is
        /// finite, that one is used alone, negated when it comes from sub2. When neither is finite,
        /// the sample is NaN. For example, [5, NaN, 3, NaN] and [2, 1, NaN, NaN] give [3, -1, 3,
        /// NaN]. The length follows sub1.NumberOfSamples, so sub2.Array must be at least that long.
        /// With one measurement its Array is used with no subtraction; with none, the result is
        /// null.
        /// </summary>
        private static float[] GetCalculatedData(ValueMeasurement.ValueMeasurement sub1, ValueMeasurement.ValueMeasurement sub2)
        {
            float[] result = null;
            if (sub1 != null && sub2 != null) 
            {
                result = new float[sub1.NumberOfSamples];
                for (int i = 0; i < sub1.NumberOfSamples; i++)
                {
                    if (sub1.Array[i].IsFinite())
                    {
                        if (sub2.Array[i].IsFinite())
                        {
                            result[i] = sub1.Array[i] - sub2.Array[i];
                        }
                        else
                        {
                            result[i] = sub1.Array[i];
                        }
                    }
                    else if(sub2.Array[i].IsFinite())
                    {
                        result[i] = 0 - sub2.Array[i];
                    }
                    else
                    {
                        result[i] = float.NaN;
                    }
                }
            }
            else if (sub1 != null)
            {
                result = sub1.Array;
            }
            else if (sub2 != null)
            {
                result = sub2.Array;
            }

            return result;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so a measurement matches in two cases. In the first,
        /// interval basic type, harmonic number, quantity type, phase number, phase type and unit
        /// all agree, and Unit.None in the filter accepts any unit. In the second, both filter and
        /// measurement are DateTime. Filters from CalculateSpecificData never have DateTime type,
        /// so only the first case applies there. The first match in list order wins.
        /// </summary>
        private static ValueMeasurement.ValueMeasurement GetFilteredElements(FilterElement filter, IEnumerable<ValueMeasurement.ValueMeasurement> valueMeasurements, QuantityType specificQtype)
        {
            return valueMeasurements
                .FirstOrDefault(element => element.IntervalType.GetBasicType() == filter.IntervalType &&
                                        element.QuantityInfo.HarmonicNumber == filter.HarmNo &&
                                        element.QuantityInfo.QuantityType == specificQtype &&
                                        element.QuantityInfo.PhaseNumber == filter.PhaseNo &&
                                        element.QuantityInfo.PhaseType == filter.PhaseType &&
                                        (element.UnitInfo.Unit == filter.Unit || filter.Unit == Unit.None) ||
                                        (filter.QuantityType == QuantityType.DateTime &&
                                        element.QuantityInfo.QuantityType == QuantityType.DateTime));
        }

        /// <summary>
        /// Copies phase, interval type and unit from the source but sets the new quantity type,
        /// builds the display name from those details, and reuses the source's flags. The cast
        /// requires the source to be a ValueMeasurement, which holds for every caller here.
        /// </summary>
        private static ValueMeasurement.ValueMeasurement CreateValueMeasurement(IPQMeasurementInfo source, float[] data, QuantityType qType)
        {
            var detInfo =
                new ValueMeasurement.ValueMeasurement.MeasurementDetailedInfo
                {
                    QuantityInfo = new QuantityInfo(qType, source.QuantityInfo.PhaseType, source.QuantityInfo.PhaseNumber),
                    IntervalType = source.IntervalType,
                    UnitInfo = new UnitInfo(source.UnitInfo)
                };
            detInfo.Name = Localization.GetSymbolPhaseUnitInterval(detInfo, DisplayFormatting.PlainText);

            return new ValueMeasurement.ValueMeasurement(data, ((ValueMeasurement.ValueMeasurement)source).Flags, new ValueMeasurement.ValueMeasurement.MeasurementDetailedInfo(detInfo));
        }
    }
}
