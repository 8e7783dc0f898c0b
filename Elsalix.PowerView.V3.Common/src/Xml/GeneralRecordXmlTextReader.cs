/*
 * Reads RECORD_RESULTS elements under RECORDS from an intermediate XML file as lazy sequences:
 * wrapped records, per-record lists of non-aggregated frequency and flag values, record end times
 * and quarter-hour power averages. Each Get method moves this one forward-only reader from the
 * first RECORD_RESULTS to its next sibling while it is enumerated, so the sequences cannot run
 * side by side or twice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Xml;
using System.Xml.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.Xml
{
    public sealed class GeneralRecordXmlTextReader : XmlTextReader
    {
        public static readonly string PHASE_POWERS = "PHASE_POWERS";
        private static readonly string RECORDS = "RECORDS";

        /// <summary>
        /// Opens the file read-only and lets other readers share it, while writers are refused
        /// until it is closed.
        /// </summary>
        public GeneralRecordXmlTextReader(string intermediateXmlPath) : base(new FileStream(intermediateXmlPath,
            FileMode.Open, FileAccess.Read, FileShare.Read))
        {
        }

        public bool ReadToFirstRecordResults()
        {
            ReadToDescendant(RECORDS);

            return ReadToDescendant("RECORD_RESULTS");
        }

        public bool ReadToNextRecordResultsSibling()
        {
            // Skips the rest of the current element and returns false when no RECORD_RESULTS
            // sibling remains.
            return ReadToNextSibling("RECORD_RESULTS");
        }

        public IEnumerable<List<Tuple<float, int, DateTime>>> GetFrequency10SIntervals(FileVersion fileVersion)
        {
            ReadToFirstRecordResults();


            // Stays the default DateTime until a timeFirst is read; a record without timeFirst
            // reuses the previous record's start.
            var start = new DateTime();
            do
            {
                var record = XRecordResultsWrapper.ReadFrom(this);

                var f10SElement = record.GetElement(GeneralRecordXmlElementType.Frequency10SNonAggregated);
                // A record without the non-aggregated frequency element ends the whole sequence,
                // and later records are not read.
                if (f10SElement == null) break;

                var unaggregated = f10SElement.Elements()
                    .Where(x => x.Name == "freqs");

                var timeFirst = f10SElement.Elements()
                    .Where(x => x.Name == "timeFirst").ToList();
                if (timeFirst.Any())
                    start = timeFirst.FirstOrDefault().ConvertTimeStructure();

                IEnumerable<Tuple<System.Xml.Linq.XElement, System.Xml.Linq.XElement>> intervals;
                // For instrument 1 up to firmware 6 no flags are read: every child of each freqs
                // element is a frequency, kept in order and paired with a null flag.
                if (fileVersion.InstrumentId == 1 && fileVersion.FirmwareId <= 6)
                {
                    var freqElements = unaggregated.Elements();
                    intervals = freqElements
                        .Select(freq => new { Freq = freq })
                        .GroupBy(x => x)
                        .Select(g => new Tuple<System.Xml.Linq.XElement, System.Xml.Linq.XElement>(g.ElementAt(0).Freq,
                            null));
                }
                else
                {
                    var unaggregatedList = unaggregated as IList<System.Xml.Linq.XElement> ??
                                                       unaggregated.ToList();
                    var freqElements = unaggregatedList.Elements("freq");
                    var flagElements = unaggregatedList.Elements("flag");
                    // Zip pairs freq and flag elements by position and stops at the shorter list,
                    // e.g. 3 freqs and 2 flags give 2 intervals.
                    intervals = freqElements.Zip(flagElements, Tuple.Create);
                }

                var nonAggregated = new List<Tuple<float, int, DateTime>>();
                foreach (var interval in
                   intervals)
                {
                    // An unparsable frequency becomes NaN rather than dropping the interval.
                    var freq = interval.Item1.Value.TryParseFloat(out var parsedFreq) ? parsedFreq : float.NaN;
                    var state = 0;

                    // Evaluated only for its side effect: for old firmware the || short-circuits,
                    // the null flag is never read and state stays 0; otherwise TryParseInt writes
                    // the flag into state.
                    if (fileVersion.InstrumentId == 1 && fileVersion.FirmwareId <= 6 ||
                        interval.Item2.Value.TryParseInt(out state)) ;

                    nonAggregated.Add(new Tuple<float, int, DateTime>(freq, state, start));
                }

                yield return nonAggregated;
            } while (ReadToNextRecordResultsSibling());
        }

        public IEnumerable<XRecordResultsWrapper> GetXRecords()
        {
            ReadToFirstRecordResults();

            do
            {
                yield return XRecordResultsWrapper.ReadFrom(this);
            } while (ReadToNextRecordResultsSibling());
        }

        /// <summary>
        /// The total active power (pt/COMBINED/Pp/avg) averaged over each quarter hour of the
        /// record, a quarter hour holding the intervals that end in it (10:05, 10:10 and 10:15 make
        /// 10:00-10:15). Intervals without the value are left out. Moves the shared reader.
        /// </summary>
        public IEnumerable<double> GetMaxPower15Min()
        {
            var quarterHour = TimeSpan.FromMinutes(15).Ticks;
            return GetXRecords()
                .Select(x => new
                {
                    End = x.LastTime().ConvertTimeStructure(),
                    Power = (string)x.Element.Element("pt")?.Element("COMBINED")?.Element(GeneralRecordXmlElementType.ActivePowerPositive.DisplayName)?.Element("avg")
                })
                .Select(x => new { x.End, Valid = x.Power.TryParseDouble(out var power), Power = power })
                .Where(x => x.Valid)
                .GroupBy(x => (x.End.Ticks - 1) / quarterHour)
                .Select(g => g.Average(x => x.Power));
        }

        /// <summary>
        /// The time of each RECORD_RESULTS (its LAST_TIME), in file order. Moves the shared
        /// reader, so enumerate only once.
        /// </summary>
        public IEnumerable<DateTime> GetTimeArray()
        {
            return GetXRecords().Select(x => x.LastTime().ConvertTimeStructure());
        }
    }
}
