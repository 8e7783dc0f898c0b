/*
 * Cuts one contiguous block of rows out of a record in place and fixes up the metadata that
 * depends on the row count. The constructor clamps the block to the time axis and works out the
 * one or two ranges to keep and their total length. Trim then rebuilds the time axis, every
 * non-flicker measurement with its flags, and the record flags from those ranges, and finally
 * resets the start time, stop time and interval count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.Trimming
{
    public class RecordTrimmer : ISpecificRecordTrimmer
    {
        private readonly Range<int> _rowsToDelete;
        private readonly List<Range<int>> _rowsToKeep; 
        private readonly int _newLength;
        private readonly PQDataSingleRecord _parentRec;
        private PQDataSingleRecord _trimmedRec;

        public RecordTrimmer( PQDataSingleRecord parentRec, Range<int> rowsToDelete)
        {
            _parentRec = parentRec;
            _rowsToDelete = Limit(rowsToDelete, _parentRec);
            _rowsToKeep =  GetEverythingElse(_rowsToDelete, _parentRec);
            _newLength = GetTotalRemainingLength(_rowsToKeep);
        }

        /// <summary>
        /// Ranges are inclusive, so keeping (0, 2) and (6, 9) gives 3 + 4 = 7 rows.
        /// </summary>
        private static int GetTotalRemainingLength(IEnumerable<Range<int>> rowsToKeep)
        {
            return rowsToKeep.Sum(i => i.To + 1 - i.From);
        }

        /// <summary>
        /// For a 10-row axis, deleting (3, 5) keeps (0, 2) and (6, 9), while deleting (7, 9) keeps
        /// only (0, 6).
        /// </summary>
        private static List<Range<int>> GetEverythingElse(Range<int> rowsToDelete, PQDataSingleRecord rec)
        {
            List<Range<int>> result = new List<Range<int>>();
            if(rowsToDelete.From>0)
            result.Add(new Range<int>(0,rowsToDelete.From-1));
            if (rowsToDelete.To < rec.PQTimeAxis.ActualDateTime.Length-1)
                result.Add(new Range<int>(rowsToDelete.To+1, rec.PQTimeAxis.ActualDateTime.Length-1));
            return result;
        }

        /// <summary>
        /// Only clamps From up to 0 and To down to the last index; a range with From greater than
        /// To passes through unchanged.
        /// </summary>
        private static Range<int> Limit(Range<int> input, PQDataSingleRecord rec)
        {
            var from = input.From;
            var to = input.To;
            if (from < 0) from = 0;
            if (to >= rec.PQTimeAxis.ActualDateTime.Length) to = rec.PQTimeAxis.ActualDateTime.Length - 1;
            return new Range<int>(from, to);

        }

        public void Trim()
        {
            // This is the same object as the parent record, so every step below changes the
            // caller's record. The kept ranges were fixed in the constructor from the length at
            // that time.
            _trimmedRec = _parentRec;
            _trimmedRec.Name = Localization.PartialRecordName(_parentRec.Name);
            if (_trimmedRec.PQRecordProperties.Description == null)
            {
                _trimmedRec.PQRecordProperties.Description = "";
            }
            else
            {
                _trimmedRec.PQRecordProperties.Description += ", ";
            }
            _trimmedRec.PQRecordProperties.Description += String.Format(Localization.GetString("TrimmedRangeInfo"), _rowsToDelete.From, _rowsToDelete.To);

            _trimmedRec.PQTimeAxis.ActualDateTime = PartialArray(_trimmedRec.PQTimeAxis.ActualDateTime);

            foreach (PQChannel channel in _trimmedRec.PQRecord.PQChannels)
            {
                // Flicker channels keep their original length.
                if (channel.QuantityInfo.QuantityType == QuantityType.Flicker) continue;
                
                foreach (PQMeasurement measurement in channel.PQMeasurements)
                {
                    measurement.SetData(PartialArray(measurement.AsArray));
                    if (measurement.Flags == null || measurement.Flags.Length == 0)
                        continue;
                    measurement.SetFlags(PartialArray(measurement.Flags));
                }
            }

            if (_trimmedRec.PQRecord.Flags.Length != 0)
            {
                _trimmedRec.PQRecord.Flags = PartialList(_trimmedRec.PQRecord.Flags);
            }

            // The start is set one interval duration before the first kept timestamp, and First()
            // throws if no row remains.
            _trimmedRec.PQRecordProperties.RepairActualStartTime(_trimmedRec.PQTimeAxis.ActualDateTime.First().AddSeconds(-_trimmedRec.PQRecordProperties.ActualSettingsUsed.IntervalDuration));
            _trimmedRec.PQRecordProperties.RepairActualStopTime(_trimmedRec.PQTimeAxis.ActualDateTime.Last());
            _trimmedRec.PQRecordProperties.RepairNumberOfIntervals(_trimmedRec.PQTimeAxis.ActualDateTime.Count());
            new UnitPrefixCalculator().Process(_trimmedRec);
        }

        /// <summary>
        /// Gives the same result as PartialArray, built through a list with SubArray.
        /// </summary>
        private T[] PartialList<T>(T[] pqRecordFlags)
        {
            List<T> result = new List<T>();
            foreach (var range in _rowsToKeep)
            {
                var len = range.To - range.From + 1;
                result.AddRange(pqRecordFlags.SubArray(range.From, len));
            }
            return result.ToArray();
        }

        /// <summary>
        /// Copies each kept range back to back into a new array of the precomputed length, so src
        /// must be at least as long as the time axis was at construction.
        /// </summary>
        private T[] PartialArray<T>(T[] src)
        {
            var result = new T[_newLength];
            var destinationIndex = 0;
            foreach (var range in _rowsToKeep)
            {
                var len = range.To - range.From + 1;
                Array.Copy(src, range.From, result, destinationIndex, len);
                destinationIndex += len;
            }
            return result;
        }
    }
}
