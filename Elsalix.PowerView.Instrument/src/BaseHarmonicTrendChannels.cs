/*
 * Fills in the missing half of each harmonic trend on a non-snapshot record, so that in phases 1
 * to 3 the voltage and current harmonic and interharmonic channels carry both absolute and
 * percent-of-H1 data. Process runs four passes, one per rms/THD/harmonic type triple. Each pass
 * works through three absolute/percent interval pairs, deriving percent first and then absolute.
 * Both conversions get the fundamental from GetH1Measurement. That method reads an existing H1
 * channel, or rebuilds H1 from Rms and Thd and writes it back into the record. New measurements
 * are added to the record's own channels, so later steps of a pass see the results of earlier
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    /// <summary>
    /// Fills in whichever of absolute or percent harmonic trends is missing, per phase, for
    /// harmonics and interharmonics of voltage and current.
    /// </summary>
    internal class BaseHarmonicTrendChannels : IPostProcessing
    {
        /// <summary>
        /// Waveform snapshots are returned unchanged; every other record goes through all four
        /// passes.
        /// </summary>
        public void Process(PQDataSingleRecord pqDataSingleRecord)
        {
            if (pqDataSingleRecord.IsRecordWaveformSnapshot)
                return;

            // Each triple names the Rms and Thd types used to rebuild H1 and the harmonic type
            // whose channels are completed; the interharmonic rows reuse the voltage and current
            // Rms/Thd types.
            TypesInfo[] channelTypes = new TypesInfo[]
            {
                new TypesInfo(QuantityType.Voltage, QuantityType.VoltageTHD, QuantityType.H_Voltage),
                new TypesInfo(QuantityType.Current, QuantityType.CurrentTHD, QuantityType.H_Current),
                new TypesInfo(QuantityType.Voltage, QuantityType.VoltageTHD, QuantityType.VoltageInterHarmonic),
                new TypesInfo(QuantityType.Current, QuantityType.CurrentTHD, QuantityType.CurrentInterHarmonic)
            };

            foreach (var typesInfo in channelTypes)
            {
                TryToEnsureAbsoluteAndRelativeHarmonics(pqDataSingleRecord.PQRecord, typesInfo);
            }
        }

        private void TryToEnsureAbsoluteAndRelativeHarmonics(PQRecord pqRecord, TypesInfo typesInfo)
        {
            // Deferred query; it is re-evaluated on each use, so channels added later by
            // GetH1Measurement are seen.
            var harmonicChannels = pqRecord.PQChannels.Where(c => c.QuantityInfo.QuantityType == typesInfo.HarmType);

            // Records with no channel of this harmonic type are left as they are, and no H1
            // channel is synthesised for them.
            if (!harmonicChannels.Any())
                return;

            // Phase numbers are fixed at 1 to 3; channels with any other phase number are never
            // converted.
            for (int phaseNo = 1; phaseNo <= 3; ++phaseNo)
            {
                Log.DebugWriteLine(this, "Now calculating harmonic intervals for phase ", phaseNo.ToString());

                var harmonicChannelsForPhase = harmonicChannels.Where(c => c.QuantityInfo.PhaseNumber == phaseNo);

                // Percent is derived before absolute, so an interval that had only absolute data
                // is not converted back.
                GetPercentFromAbsolute(harmonicChannelsForPhase, pqRecord, IntervalType.ReservedAvgOn, IntervalType.ReservedAvgOnP, typesInfo);
                GetPercentFromAbsolute(harmonicChannelsForPhase, pqRecord, IntervalType.AvgAbs, IntervalType.AvgP, typesInfo);
                GetPercentFromAbsolute(harmonicChannelsForPhase, pqRecord, IntervalType.SpecialTrendLog, IntervalType.SpecialTrendLogP, typesInfo);
                GetAbsoluteFromPercent(harmonicChannelsForPhase, pqRecord, IntervalType.ReservedAvgOn, IntervalType.ReservedAvgOnP, typesInfo);
                GetAbsoluteFromPercent(harmonicChannelsForPhase, pqRecord, IntervalType.AvgAbs, IntervalType.AvgP, typesInfo);
                GetAbsoluteFromPercent(harmonicChannelsForPhase, pqRecord, IntervalType.SpecialTrendLog, IntervalType.SpecialTrendLogP, typesInfo);
            }
        }

        private void GetAbsoluteFromPercent(IEnumerable<PQChannel> harmonicChannels, PQRecord pqRecord, IntervalType absIntervalType, IntervalType percIntervalType, TypesInfo typesInfo)
        {
            PQChannel anyHarmonicChannel = harmonicChannels.FirstOrDefault();

            if (anyHarmonicChannel == null)
                return;

            // The phase for the H1 lookup comes from the first channel, which equals the loop's
            // phaseNo because the sequence is already filtered by phase.
            var h1Measurement = GetH1Measurement(harmonicChannels, pqRecord, anyHarmonicChannel.QuantityInfo.PhaseNumber, absIntervalType, typesInfo);

            // Without an H1 for this interval no conversion is possible, so the channels keep only
            // their percent data.
            if (h1Measurement == null)
                return;

            foreach (var channel in harmonicChannels)
            {
                var percentMeasurement = channel.GetMeasurements(percIntervalType).FindAny();

                // Channels that already have the absolute interval are left untouched.
                if (percentMeasurement == null || channel.GetMeasurements(absIntervalType).Count > 0)
                    continue;

                var percentArray = percentMeasurement.AsArray;
                var h1Array = h1Measurement.AsArray;
                var absoluteArray = new float[percentArray.Length];

                for (var i = 0; i < percentArray.Length; i++)
                {
                    // The percent value is scaled by H1, and assumes h1Array is at least as
                    // long as percentArray.
                    absoluteArray[i] = percentArray[i] * h1Array[i] / 100f;
                }

                // The absolute measurement takes its unit from H1; for example, a percent of 4
                // with an H1 of 230 gives 9.2.
                channel.AddMeasurement(new PQMeasurement(absIntervalType, h1Measurement.UnitInfo, absoluteArray));
            }
        }

        private void GetPercentFromAbsolute(IEnumerable<PQChannel> harmonicChannels, PQRecord pqRecord, IntervalType absIntervalType, IntervalType percIntervalType, TypesInfo typesInfo)
        {
            PQChannel anyHarmonicChannel = harmonicChannels.FirstOrDefault();

            if (anyHarmonicChannel == null)
                return;

            // The same H1 lookup runs again here, but a channel synthesised by an earlier call is
            // found directly instead of being rebuilt.
            var h1Measurement = GetH1Measurement(harmonicChannels, pqRecord, anyHarmonicChannel.QuantityInfo.PhaseNumber, absIntervalType, typesInfo);

            if (h1Measurement == null)
                return;

            var percentMeasurementLength = 0;

            foreach (var channel in harmonicChannels)
            {
                var absoluteMeassurement = channel.GetMeasurements(absIntervalType).FindAny();

                // Only channels with absolute data and no percent data yet are converted, so
                // existing percent values are not overwritten.
                if (absoluteMeassurement == null || channel.GetMeasurements(percIntervalType).Count > 0)
                    continue;

                var absoluteArray = absoluteMeassurement.AsArray;
                var h1Array = h1Measurement.AsArray;

                percentMeasurementLength = absoluteArray.Length;

                var percentArray = new float[absoluteArray.Length];

                // Example: an absolute value of 9.2 against an H1 of 230 gives 4 percent.
                for (var i = 0; i < absoluteArray.Length; i++)
                {
                    // Where H1 is zero, negative or NaN the percent is NaN instead of a division
                    // by zero.
                    if (h1Array[i] > 0 && !float.IsNaN(h1Array[i]))
                        percentArray[i] = 100f * absoluteArray[i] / h1Array[i];
                    else
                        percentArray[i] = float.NaN;
                }

                channel.AddMeasurement(new PQMeasurement(percIntervalType, Unit.Percent, percentArray));
            }

            // Rescales every channel so H1 reads exactly 100%; e.g. H1 at 80% gives ratio 1.25 for
            // all harmonics at that sample.
            var h1Channel = harmonicChannels.FirstOrDefault(c => c.QuantityInfo.HarmonicNumber == 1);

            if (h1Channel == null)
                return;

            var h1PercentMeasurement = h1Channel.FindMeasurement(percIntervalType);

            // An H1 channel with no percent data, or with an empty percent array, leaves every
            // channel unscaled.
            if (h1PercentMeasurement == null || h1PercentMeasurement.Length == 0)
                return;

            // percentMeasurementLength comes from the last converted channel; it stays 0 when
            // nothing was converted, so no rescaling happens.
            for (int i = 0; i < percentMeasurementLength; i++)
            {
                // Samples where H1 already reads 100 are skipped. A NaN H1 percent gives a NaN
                // ratio, which then reaches every channel at that sample. The ratio is applied to
                // percent data that came with the record as well as to data converted just above.
                if (h1PercentMeasurement.AsArray[i] != 100)
                {
                    var ratio = 100 / h1PercentMeasurement.AsArray[i];

                    foreach (var channel in harmonicChannels)
                    {
                        // Channels in the phase without the percent interval are skipped.
                        var channelPercentMeasurement = channel.FindMeasurement(percIntervalType);

                        if (channelPercentMeasurement != null)
                            channelPercentMeasurement.AsArray[i] *= ratio;
                    }
                }
            }
        }

        private PQMeasurement GetH1Measurement(IEnumerable<PQChannel> harmonicChannels, PQRecord pqRecord, int phaseNo, IntervalType absIntervalType, TypesInfo typesInfo)
        {
            QuantityType h1Type = PQConversion.GetHarmonicFromInterharmonic(typesInfo.HarmType);

            // H1 is searched for among the passed channels as the harmonic type mapped from the
            // pass's type, at harmonic number 1.
            PQChannel h1Channel = harmonicChannels.FirstOrDefault(c => c.QuantityInfo.QuantityType == h1Type && c.QuantityInfo.HarmonicNumber == 1);
            PQMeasurement h1Measurement = null;

            // ReservedAvgOn has no H1 of its own, so the AvgAbs H1 is used for it.
            if (absIntervalType == IntervalType.ReservedAvgOn)
                absIntervalType = IntervalType.AvgAbs;

            // If the H1 channel has no measurement for the interval, the Rms/Thd path below is
            // tried.
            if (h1Channel != null)
                h1Measurement = h1Channel.FindMeasurement(absIntervalType);

            // Single interharmonic types are never reconstructed from Rms and Thd.
            if (h1Measurement == null && ShouldCalculateWithThd(typesInfo.HarmType))
            {
                Log.DebugWriteLine(this, "H1 channel not found, trying to calculate from Rms/Thd");

                PQChannel rmsChannel = pqRecord.GetChannels(typesInfo.RmsType).FilterByPhase(phaseNo).FindAny();
                PQChannel thdChannel = pqRecord.GetChannels(typesInfo.ThdType).FilterByPhase(phaseNo).FindAny();

                if (rmsChannel != null && thdChannel != null)
                {                    
                    PQMeasurement rmsMeasurement = rmsChannel.FindMeasurement(IntervalType.RmsAvgOn);

                    if (rmsMeasurement == null)
                    {
                        Log.DebugWriteLine(this, "Could not find Rms.AvgOn, trying Rms.Avg");
                        rmsMeasurement = rmsChannel.FindMeasurement(IntervalType.RmsAvg);
                    }

                    // Thd is read from the CountPerDur90ONE3S interval, not an average.
                    PQMeasurement thdMeasurement = thdChannel.FindMeasurement(IntervalType.CountPerDur90ONE3S);

                    // A missing Rms or Thd returns null, so both conversions for this interval are
                    // skipped in this phase.
                    if (rmsMeasurement == null || thdMeasurement == null)
                    {
                        Log.DebugWriteLine(this, "Could not find Rms/Thd, skipping");
                        return null;
                    }

                    float[] rmsArray = rmsMeasurement.AsArray;
                    float[] thdArray = thdMeasurement.AsArray;
                    float[] h1ArrayFromThd = new float[rmsArray.Length];

                    // H1 = Rms / sqrt(1 + (Thd/100)^2); Rms 230 with Thd 0 gives 230, and with Thd
                    // 100 gives about 162.6. thdArray is indexed by the Rms length, so both arrays
                    // are expected to match.
                    for (int i = 0; i < rmsArray.Length; ++i)
                        h1ArrayFromThd[i] = rmsArray[i] / (float)Math.Sqrt(1 + (thdArray[i] / 100f) * (thdArray[i] / 100f));

                    // The rebuilt measurement is tagged with the possibly remapped interval, so
                    // for ReservedAvgOn it is stored as AvgAbs.
                    h1Measurement = new PQMeasurement(absIntervalType, rmsMeasurement.UnitInfo, h1ArrayFromThd);

                    // A synthesised H1 channel is stored in the record so later calls for the same
                    // phase find it instead of recomputing.
                    if (h1Channel == null)
                    {
                        // The synthesised channel uses the Phase type, the pass's harmonic type
                        // and harmonic number 1, so the caller's filters for this phase include
                        // it.
                        h1Channel = new PQChannel(new QuantityInfo(typesInfo.HarmType, PhaseType.Phase, phaseNo, IntervalType.Undefined, 1));
                        pqRecord.AddChannel(h1Channel);
                    }

                    // When an H1 channel existed but lacked this interval, the rebuilt measurement
                    // is added to that existing channel.
                    h1Channel.AddMeasurement(h1Measurement);
                }
            }

            return h1Measurement;
        } 

        private bool ShouldCalculateWithThd(QuantityType quantityType)
        {
            // Returns false only for single interharmonic types, which keeps them from the Rms/Thd
            // path.
            return !PQConversion.IsSingleInterHarmonic(quantityType);
        }

        /// <summary>
        /// Immutable triple set once by the constructor; Process builds one for each pass.
        /// </summary>
        private class TypesInfo
        {
            private readonly QuantityType _rmsType;
            private readonly QuantityType _thdType;
            private readonly QuantityType _harmType;

            public QuantityType RmsType
            {
                get { return _rmsType; }
            }

            public QuantityType ThdType
            {
                get { return _thdType; }
            }

            public QuantityType HarmType
            {
                get { return _harmType; }
            }

            public TypesInfo(QuantityType rmsType, QuantityType thdType, QuantityType harmType)
            {
                _rmsType = rmsType;
                _thdType = thdType;
                _harmType = harmType;
            }
        }
    }
}
