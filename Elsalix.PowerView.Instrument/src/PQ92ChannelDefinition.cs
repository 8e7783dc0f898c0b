/*
 * Maps the measurement slots of PQ92 interval records to interval types, units and slot counts.
 * The first constructor call fills three static four-entry arrays, one each for RMS, harmonic and
 * totals quantities, and then builds a reverse dictionary from interval type to slot position.
 * GetIntervalType picks an array from the channel's QuantityInfo, but only for IP,
 * IPEn50160Standard and IPStandardPLT records. GetMeasurementIndex goes the other way, and
 * GetMeasurementsPerChannel sets the slot count from record complexity.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Instrument
{
    internal class PQ92ChannelDefinition : PQChannelDefinition
    {
        /// <summary>
        /// The three arrays are parallel, so position i in each is measurement slot i. Each holds
        /// four entries, so a measurementNumber outside 0..3 throws IndexOutOfRangeException.
        /// </summary>
        static protected IntervalType[] ipIntervalsRms;
        static protected IntervalType[] ipIntervalsHarm;
        static protected IntervalType[] ipIntervalsTHD;

        /// <summary>
        /// Shared by all instances. The twelve interval types in the arrays are all distinct, so
        /// each maps to its own position: for example Avg150Cycle maps to 1 and Max3sAvgAvg3s maps
        /// to 3.
        /// </summary>
        static protected Dictionary<IntervalType, int> intervalIndex;

        public PQ92ChannelDefinition()
        {
            // The null check makes the static setup run only on the first construction. The index
            // must be built after the arrays, because it reads them.
            if (ipIntervalsRms == null)
            {
                InitIntervalTypes();
                InitIntervalIndexes();
            }
        }

        private static void InitIntervalIndexes()
        {
            int maxIntervalValue = (int)Utility.GetMaxEnumValue(typeof(IntervalType));
            intervalIndex = new Dictionary<IntervalType, int>();
            // Harm and THD are indexed with the Rms loop counter, so they need at least as many
            // entries as Rms.
            for (int i = 0; i < ipIntervalsRms.Length; i++)
            {
                // The guard keeps the first position of a repeated type; without it,
                // Dictionary.Add would throw ArgumentException.
                if (!intervalIndex.ContainsKey(ipIntervalsRms[i]))
                    intervalIndex.Add(ipIntervalsRms[i], i);
                if (!intervalIndex.ContainsKey(ipIntervalsHarm[i]))
                    intervalIndex.Add(ipIntervalsHarm[i], i);
                if (!intervalIndex.ContainsKey(ipIntervalsTHD[i]))
                    intervalIndex.Add(ipIntervalsTHD[i], i);
            }
        }

        protected static void InitIntervalTypes()
        {
            ipIntervalsRms = new IntervalType[]
            {
                IntervalType.RmsAvg,
                IntervalType.RmsMin,
                IntervalType.RmsMax,
                IntervalType.RmsAvgOn
            };

            ipIntervalsHarm = new IntervalType[]
            {
                IntervalType.Avg10Cycle,
                IntervalType.Avg150Cycle,
                IntervalType.Avg50Cycle,
                IntervalType.Avg16Cycle
            };

            ipIntervalsTHD = new IntervalType[]
            {
                IntervalType.MaxMax500msAvg16Cycle,
                IntervalType.MinMin500mAvgvg16Cycle,
                IntervalType.Min3sAvgAvg3s,
                IntervalType.Max3sAvgAvg3s
            };
        }

        /// <summary>
        /// Harmonic and interharmonic are tested before Totals, so a harmonic quantity in the
        /// Totals category still gets a harmonic interval. For example, slot 2 gives Avg50Cycle for
        /// a harmonic and RmsMax for a plain RMS quantity.
        /// </summary>
        virtual protected IntervalType GetIpIntervalType(int measurementNumber)
        {
            if (this.QuantityInfo.IsHarmonic || this.QuantityInfo.IsInterharmonic)
            {
                return ipIntervalsHarm[measurementNumber];
            }
            if (this.QuantityInfo.QuantityCategory == QuantityCategory.Totals)
            {
                return ipIntervalsTHD[measurementNumber];
            }
            return ipIntervalsRms[measurementNumber];
        }

        virtual protected IntervalType GetEnIntervalType(int measurementNumber)
        {
            if (this.QuantityInfo.IsHarmonic || this.QuantityInfo.IsInterharmonic)
            {
                return ipIntervalsHarm[measurementNumber];
            }
            if (this.QuantityInfo.QuantityCategory == QuantityCategory.Totals)
            {
                return ipIntervalsTHD[measurementNumber];
            }
            return ipIntervalsRms[measurementNumber];
        }

        /// <summary>
        /// Percent and permille apply only to these two THD power types under these three record
        /// types. Every other case takes the default unit from PQConversion.
        /// </summary>
        override public Unit GetUnit(RecordMainType recordMainType)
        {
            if (recordMainType == RecordMainType.IPEn50160Standard || recordMainType == RecordMainType.IPStandardPLT || recordMainType == RecordMainType.IP)
            {
                switch (this.QuantityInfo.QuantityType)
                {
                    case QuantityType.QuantityThdActivePower:
                        return Unit.Percent;
                    case QuantityType.QuantityThdReactivePower:
                        return Unit.PERMILLE;
                }
            }
            return PQConversion.GetDefaultUnit(this.QuantityInfo.QuantityType);
        }

        override public Unit GetUnit(RecordMainType recordMainType, IntervalType intervalType)
        {
            // These three types give Seconds whatever the record type or quantity. Avg16Cycle is
            // harmonic slot 3, and the other two are totals slots 2 and 3.
            switch (intervalType)
            {
                case IntervalType.Avg16Cycle:
                case IntervalType.Max3sAvgAvg3s:
                case IntervalType.Min3sAvgAvg3s:
                {
                    return Unit.Seconds;
                }
            }
            return this.GetUnit(recordMainType);
        }

        override public IntervalType GetIntervalType(IntermediateData intermediateData, int measurementNumber)
        {
            RecordMainType recordMainType = intermediateData.Properties.MainType;
            if (recordMainType == RecordMainType.IP)
            {
                return this.GetIpIntervalType(measurementNumber);
            }
            if (recordMainType == RecordMainType.IPEn50160Standard || recordMainType == RecordMainType.IPStandardPLT)
            {
                return this.GetEnIntervalType(measurementNumber);
            }
            // Record types other than IP, IPEn50160Standard and IPStandardPLT have no interval mapping.
            return IntervalType.Undefined;
        }

        override public int GetMeasurementIndex(IntervalType intervalType)
        {
            // The dictionary indexer throws KeyNotFoundException for any type not in the arrays,
            // including the Undefined that GetIntervalType returns.
            return intervalIndex[intervalType];
        }

        override public int GetMeasurementsPerChannel(IntermediateData pqIntermediateData)
        {
            // The default of 1 covers Normal complexity, non-IP record types and unknown
            // complexities; the unknown case is also logged. Quick uses slots 0..2 and Extended
            // uses all four.
            int measurementsPerChannel = 1;
            if (pqIntermediateData.Properties.MainType == RecordMainType.IP || pqIntermediateData.Properties.MainType == RecordMainType.IPStandardPLT || pqIntermediateData.Properties.MainType == RecordMainType.IPEn50160Standard)
            {
                switch (pqIntermediateData.Properties.RecordComplexity)
                {
                    case RecordComplexity.Normal:
                    {
                        break;
                    }
                    case RecordComplexity.Quick:
                    {
                        measurementsPerChannel = 3;
                        break;
                    }
                    case RecordComplexity.Extended:
                    {
                        measurementsPerChannel = 4;
                        break;
                    }
                    default:
                    {
                        Log.DebugWriteLine(this, "Error, unknown IP channel complexity: ", pqIntermediateData.Properties.RecordComplexity.ToString());
                        break;
                    }
                }
            }
            return measurementsPerChannel;
        }
    }
}
