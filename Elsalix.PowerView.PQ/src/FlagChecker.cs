/*
 * Decides whether a measurement interval counts as flagged by pairing sets of applicable flag
 * codes with interval checkers. The IApplicableFlagCodes classes supply fixed or wiring-dependent
 * code sets as hash sets. The checker factories take such a set and, depending on whether long
 * events are to be ignored, return either a FlagIntervalChecker over those codes or a checker
 * built from event time ranges. The event-based checkers materialise their time ranges once in the
 * constructor, so events that change afterwards are not seen.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ.PV;
using System.Linq;
using Itenso.TimePeriod;

namespace Elsalix.PowerView.PQ
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Factory for CodigoDeRed rules: the record supplies the interruption events, and the code set
    /// is used only when long event flags are not ignored.
    /// </summary>
    public class CodigoDeRedFlagCheckerFactory
    {
        private readonly PQDataSingleRecord _rec;
        private readonly IApplicableFlagCodes _flagCodes;

        public CodigoDeRedFlagCheckerFactory(PQDataSingleRecord rec, IApplicableFlagCodes flagCodes)
        {
            _rec = rec;
            _flagCodes = flagCodes;
        }

        /// <summary>
        /// Both branches build a new checker on each call.
        /// </summary>
        public IFlagIntervalChecker Get(bool ignoreLongEventFlags)
        {
            // Ignoring long event flags replaces flag-code checking with treating any overlap with
            // an interruption in the record as flagged.
            if (ignoreLongEventFlags)
            {
                return new InterruptionIntervalChecker(new RecordMultiphaseEventsProvider.RecordInterruptsProvider(_rec));
            }
            return new FlagIntervalChecker(_flagCodes);
        }
    }

    /// <summary>
    /// Picks flag codes by phase wiring: single-phase wirings take L1 and OUn, three-wire and
    /// inverter three-wire take the line-to-line codes plus OU2 and OU3, Aron takes only the
    /// line-to-line codes, and four-wire takes the three phase codes plus OU2 and OU3.
    /// </summary>
    public class CodigoDeRedApplicableFlagCodes : IApplicableFlagCodes
    {
        private readonly PhaseWiring _wiring;

        public CodigoDeRedApplicableFlagCodes(PhaseWiring wiring)
        {
            _wiring = wiring;
        }

        public IEnumerable<PQFlag.FlagCode> GetApplicableCodes()
        {
            ICollection<PQFlag.FlagCode> res = new HashSet<PQFlag.FlagCode>();

            // Wirings not listed here, such as TwoWire, get only the three common codes added
            // after the switch.
            switch (_wiring)
            {
                case PhaseWiring.OneWire:
                case PhaseWiring.Inverter1W:
                    res.Add(PQFlag.FlagCode.FlagL1);
                    res.Add(PQFlag.FlagCode.FlagOUn);
                    break;
                case PhaseWiring.ThreeWire:
                case PhaseWiring.Inverter3W:
                    res.Add(PQFlag.FlagCode.FlagL31);
                    res.Add(PQFlag.FlagCode.FlagL23);
                    res.Add(PQFlag.FlagCode.FlagL12);
                    res.Add(PQFlag.FlagCode.FlagOU3);
                    res.Add(PQFlag.FlagCode.FlagOU2);
                    break;
                case PhaseWiring.Aron:
                    res.Add(PQFlag.FlagCode.FlagL31);
                    res.Add(PQFlag.FlagCode.FlagL23);
                    res.Add(PQFlag.FlagCode.FlagL12);
                    break;
                case PhaseWiring.FourWire:
                    res.Add(PQFlag.FlagCode.FlagL3);
                    res.Add(PQFlag.FlagCode.FlagL2);
                    res.Add(PQFlag.FlagCode.FlagL1);
                    res.Add(PQFlag.FlagCode.FlagOU3);
                    res.Add(PQFlag.FlagCode.FlagOU2);
                    break;
            }

            // OU1, Syn and G are added for every wiring.
            res.Add(PQFlag.FlagCode.FlagOU1);
            res.Add(PQFlag.FlagCode.FlagSyn);
            res.Add(PQFlag.FlagCode.FlagG);
            return res;
        }
    }

    /// <summary>
    /// Fixed set of 19 codes regardless of wiring; DescriptionApplicableFlagCodes holds the same
    /// codes except FlagG.
    /// </summary>
    public class DefaultApplicableFlagCodes : IApplicableFlagCodes
    {
        public IEnumerable<PQFlag.FlagCode> GetApplicableCodes()
        {
            return new HashSet<PQFlag.FlagCode>
            {
                PQFlag.FlagCode.FlagL1,
                PQFlag.FlagCode.FlagL2,
                PQFlag.FlagCode.FlagL3,
                PQFlag.FlagCode.FlagL12,
                PQFlag.FlagCode.FlagL23,
                PQFlag.FlagCode.FlagL31,
                PQFlag.FlagCode.FlagG,
                PQFlag.FlagCode.FlagOU1,
                PQFlag.FlagCode.FlagOU2,
                PQFlag.FlagCode.FlagOU3,
                PQFlag.FlagCode.FlagOUn,
                PQFlag.FlagCode.FlagOUe,
                PQFlag.FlagCode.FlagOI1,
                PQFlag.FlagCode.FlagOI2,
                PQFlag.FlagCode.FlagOI3,
                PQFlag.FlagCode.FlagSyn,
                PQFlag.FlagCode.FlagRangeIL,
                PQFlag.FlagCode.FlagRangeIn,
                PQFlag.FlagCode.FlagOIn
            };
        }
    }

    /// <summary>
    /// The default set minus FlagG, giving 18 codes.
    /// </summary>
    public class DescriptionApplicableFlagCodes : IApplicableFlagCodes
    {
        public IEnumerable<PQFlag.FlagCode> GetApplicableCodes()
        {
            return new HashSet<PQFlag.FlagCode>
            {
                PQFlag.FlagCode.FlagL1,
                PQFlag.FlagCode.FlagL2,
                PQFlag.FlagCode.FlagL3,
                PQFlag.FlagCode.FlagL12,
                PQFlag.FlagCode.FlagL23,
                PQFlag.FlagCode.FlagL31,
                PQFlag.FlagCode.FlagOU1,
                PQFlag.FlagCode.FlagOU2,
                PQFlag.FlagCode.FlagOU3,
                PQFlag.FlagCode.FlagOUn,
                PQFlag.FlagCode.FlagOUe,
                PQFlag.FlagCode.FlagOI1,
                PQFlag.FlagCode.FlagOI2,
                PQFlag.FlagCode.FlagOI3,
                PQFlag.FlagCode.FlagOIn,
                PQFlag.FlagCode.FlagSyn,
                PQFlag.FlagCode.FlagRangeIL,
                PQFlag.FlagCode.FlagRangeIn,
            };
        }
    }

    /// <summary>
    /// Treats an interval as flagged when it overlaps any multiphase event from the provider,
    /// ignoring the flag value passed in.
    /// </summary>
    public class InterruptionIntervalChecker : IFlagIntervalChecker
    {
        private readonly IRecordMultiphaseEventProvider _recordMultiphaseEventProvider;
        private readonly IList<TimeRange> _forbiddenRanges;

        public InterruptionIntervalChecker(IRecordMultiphaseEventProvider recordMultiphaseEventProvider)
        {
            _recordMultiphaseEventProvider = recordMultiphaseEventProvider;
            // Events are fetched once here, so events the provider reports later are not
            // considered.
            _forbiddenRanges = BuildIgnorableTimeRanges();
        }

        private IList<TimeRange> BuildIgnorableTimeRanges()
        {
            return _recordMultiphaseEventProvider.GetMultiphase().Select(evt => new TimeRange(evt.StartTime, evt.EndTime, false)).ToList();
        }

        public bool IsIntervalFlagged(IPQFlag fullFlag, TimeRange interval)
        {
            // With no events, no interval is ever flagged.
            return _forbiddenRanges.Any(range => range.OverlapsWith(interval));
        }

        /// <summary>
        /// Only the overload taking a time range is supported; these two throw
        /// NotSupportedException.
        /// </summary>
        public bool IsIntervalFlagged(IPQFlag fullFlag)
        {
            throw new NotSupportedException();
        }

        public bool IsAnyIntervalFlagged(params IPQFlag[] fullFlag)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Gost flag codes per wiring, the same sets the CodigoDeRed class produces.
    /// </summary>
    public class GostApplicableFlagCodes : IApplicableFlagCodes
    {
        private readonly PhaseWiring _wiring;

        public GostApplicableFlagCodes(PhaseWiring wiring)
        {
            _wiring = wiring;
        }

        public IEnumerable<PQFlag.FlagCode> GetApplicableCodes()
        {
            ICollection<PQFlag.FlagCode> res = new HashSet<PQFlag.FlagCode>();

            switch (_wiring)
            {
                case PhaseWiring.OneWire:
                case PhaseWiring.Inverter1W:
                    res.Add(PQFlag.FlagCode.FlagL1);
                    res.Add(PQFlag.FlagCode.FlagOUn);
                    break;
                case PhaseWiring.ThreeWire:
                case PhaseWiring.Inverter3W:
                    res.Add(PQFlag.FlagCode.FlagL31);
                    res.Add(PQFlag.FlagCode.FlagL23);
                    res.Add(PQFlag.FlagCode.FlagL12);
                    res.Add(PQFlag.FlagCode.FlagOU3);
                    res.Add(PQFlag.FlagCode.FlagOU2);
                    break;
                case PhaseWiring.Aron:
                    res.Add(PQFlag.FlagCode.FlagL31);
                    res.Add(PQFlag.FlagCode.FlagL23);
                    res.Add(PQFlag.FlagCode.FlagL12);
                    break;
                case PhaseWiring.FourWire:
                    res.Add(PQFlag.FlagCode.FlagL3);
                    res.Add(PQFlag.FlagCode.FlagL2);
                    res.Add(PQFlag.FlagCode.FlagL1);
                    res.Add(PQFlag.FlagCode.FlagOU3);
                    res.Add(PQFlag.FlagCode.FlagOU2);
                    break;
            }

            res.Add(PQFlag.FlagCode.FlagOU1);
            res.Add(PQFlag.FlagCode.FlagSyn);
            res.Add(PQFlag.FlagCode.FlagG);
            return res;
        }
    }

    /// <summary>
    /// Gost rule: intervals overlapping an event that lasted at least one minute are exempt;
    /// otherwise an interval is flagged if its flag value carries any applicable code.
    /// </summary>
    public class GostFlagIntervalChecker : IFlagIntervalChecker
    {
        private readonly IEnumerable<PQFlag.FlagCode> _applicableFlagCodes;
        private readonly IList<TimeRange> _forbiddenRanges;

        public GostFlagIntervalChecker(
            IApplicableFlagCodes applicableFlagCodes,
            IEnumerable<PQEvent> events)
        {
            // The code set is requested once and reused for every later check.
            _applicableFlagCodes = applicableFlagCodes.GetApplicableCodes();
            _forbiddenRanges = BuildIgnorableTimeRanges(events);
        }

        private IList<TimeRange> BuildIgnorableTimeRanges(IEnumerable<PQEvent> events)
        {
            // Events shorter than one minute are dropped, so a 30-second event exempts nothing
            // while a 90-second one does.
            return events.Select(evt => new TimeRange(evt.StartTime, evt.EndTime, false))
                .Where(range => range.Duration >= TimeSpan.FromMinutes(1))
                .ToList();
        }

        public bool IsIntervalFlagged(IPQFlag fullFlag, TimeRange timeRange)
        {
            // Overlap with a long event wins over any flag bits, so the interval is reported
            // unflagged even when flags are set; this is the reverse of
            // InterruptionIntervalChecker, where overlap means flagged.
            if (_forbiddenRanges.Any(range => range.OverlapsWith(timeRange)))
            {
                return false;
            }

            // The non-short-circuit OR calls CheckFlag for every applicable code; an empty code
            // set gives false.
            return _applicableFlagCodes.Aggregate(false, (current, code) => current | fullFlag.CheckFlag(code));
        }

        public bool IsIntervalFlagged(IPQFlag fullFlag)
        {
            throw new NotSupportedException();
        }

        public bool IsAnyIntervalFlagged(params IPQFlag[] fullFlag)
        {
            return fullFlag.Any(IsIntervalFlagged);
        }
    }

    /// <summary>
    /// Code set holding only the interrupt flag.
    /// </summary>
    public class InterruptApplicableFlagCodes : IApplicableFlagCodes
    {
        public IEnumerable<PQFlag.FlagCode> GetApplicableCodes()
        {
            return new HashSet<PQFlag.FlagCode>
            {
                PQFlag.FlagCode.FlagInterrupt
            };
        }
    }

    /// <summary>
    /// Gost counterpart of the CodigoDeRed factory: ignoring long events yields the checker with
    /// the one-minute event exemption, otherwise a plain FlagIntervalChecker over the same codes.
    /// </summary>
    public class GostFlagIntervalCheckerFactory
    {
        private readonly IApplicableFlagCodes _flagCodes;
        private readonly IEnumerable<PQEvent> _events;

        public GostFlagIntervalCheckerFactory(IApplicableFlagCodes flagCodes, IEnumerable<PQEvent> events)
        {
            _flagCodes = flagCodes;
            _events = events;
        }

        public IFlagIntervalChecker Get(bool ignoreLongEventFlags)
        {
            if (ignoreLongEventFlags)
            {
                return new GostFlagIntervalChecker(_flagCodes, _events);
            }
            return new FlagIntervalChecker(_flagCodes);
        }
    }

    /// <summary>
    /// Code set holding only the rubbish flag.
    /// </summary>
    public class RubbishApplicableFlagCodes : IApplicableFlagCodes
    {
        public IEnumerable<PQFlag.FlagCode> GetApplicableCodes()
        {
            return new HashSet<PQFlag.FlagCode>
            {
                PQFlag.FlagCode.FlagRubbish
            };
        }
    }
}
