/*
 * Builds the page 9 interruption summary from the report criteria and the measured results, then
 * exposes it as report variables. GetModel sets the reference limits from the chosen criterion and
 * counts and weights the configured interrupts. It computes compensation last, because that step
 * reads those fields back from the model. Compensation is energy not supplied, estimated from
 * recorded energy over the uninterrupted hours, times the unit rate and a factor based on how far
 * N and D exceed their references. GetFaults separately turns recorded multiphase events into
 * numbered interval rows.
 */
namespace Elsalix.PowerView.Reporting.Evmeno.Page9
{
    using Common;
    using Elsalix.PowerView.Common;
    using Common.Interfaces;
    using Intro;
    using Page3;
    using PQ;
    using Stimulsoft.Report.Dictionary;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class Page9Controller : IGetPageModel<Page9Model>
    {
        private readonly PhaseWiring _phaseWiring;

        public Page9Controller(PhaseWiring phaseWiring)
        {
            _phaseWiring = phaseWiring;
        }

        public Page9Model GetModel(ICriteriaResults results, ReportCriteria myReportCriteria)
        {
            var model = new Page9Model
                            {
                                SessionNumber = myReportCriteria.SessionNumberInterrupts,
                                UnitCompensation = myReportCriteria.UnitCompensationInterrupts,
                                Criteria = myReportCriteria.CriteriaInterrupts,
                                ReferenceN = GetReferenceN(myReportCriteria),
                                ReferenceD = GetReferenceD(myReportCriteria),
                                N = GetWeightedN(myReportCriteria, x => x.Duration.TotalMinutes >= 3),
                                D = GetWeightedD(myReportCriteria),
                                Faults = myReportCriteria.InterruptConfig,
                            };
            // Must run after the initializer, because GetE reads N, D, ReferenceN and ReferenceD
            // from the model just filled in.
            model.CompUsd = GetCompUsd(results, myReportCriteria, model);

            return model;
        }

        /// <summary>
        /// Result is Ens × unit rate × E; for example 42 × 0.5 × 1.93 gives about 40.5.
        /// </summary>
        private float GetCompUsd(ICriteriaResults results, ReportCriteria criteria, Page9Model page9Model)
        {
            var ens = GetEns(results, criteria);
            var complement = GetE(criteria, page9Model);
            var unitKwh = page9Model.UnitCompensation;
            var rgResult = ens * unitKwh * complement;
            return rgResult;
        }

        /// <summary>
        /// Maps the criterion to the reference interrupt count: Alta and MuyAlta give 2, Media
        /// gives 4, and Baja or any other value gives 6.
        /// </summary>
        private int GetReferenceN(ReportCriteria criteria)
        {
            int referenceN = 6;
            switch (criteria.CriteriaInterrupts)
            {
                case CriteriaInterrupts.Alta:
                    referenceN = 2;
                    break;
                case CriteriaInterrupts.MuyAlta:
                    referenceN = 2;
                    break;
                case CriteriaInterrupts.Media:
                    referenceN = 4;
                    break;
                case CriteriaInterrupts.Baja:
                    referenceN = 6;
                    break;
                default:
                    break;
            }

            return referenceN;
        }

        /// <summary>
        /// Maps the criterion to the reference duration in hours, which is compared against
        /// D.TotalHours: Alta and MuyAlta give 4, Media 7, Baja 10, and any other value 6.
        /// </summary>
        private int GetReferenceD(ReportCriteria criteria)
        {
            int referenceD = 6;
            switch (criteria.CriteriaInterrupts)
            {
                case CriteriaInterrupts.Alta:
                    referenceD = 4;
                    break;
                case CriteriaInterrupts.MuyAlta:
                    referenceD = 4;
                    break;
                case CriteriaInterrupts.Media:
                    referenceD = 7;
                    break;
                case CriteriaInterrupts.Baja:
                    referenceD = 10;
                    break;
                default:
                    break;
            }

            return referenceD;
        }

        /// <summary>
        /// For each multiphase event, takes the first sub-event that both starts and ends the
        /// global interrupt; failing that, spans from the first start sub-event to the first end
        /// sub-event. Events missing either yield an empty row, whose default FaultyTime sorts it
        /// first. Rows are then ordered by time and numbered in e from 1. The sequence is lazy, so
        /// every enumeration rebuilds and renumbers the rows.
        /// </summary>
        public static IEnumerable<Page9FaultyIntervalsModel> GetFaults(PQDataSingleRecord results)
        {
            var interrupts = new RecordMultiphaseEventsProvider.RecordInterruptsProvider(results);

            return interrupts.GetMultiphase().Select(x => { 
                var longInterrupt = x.SubEvents.FirstOrDefault(y => y.IsGlobalIntrerruptStart && y.IsGlobalIntrerruptEnd);
                    DateTime start;
            DateTime end;
                if (longInterrupt != null)
                {
                    start = longInterrupt.StartTime;
                    end = longInterrupt.EndTime;
                }
                else
                {
                    var globalStart = x.SubEvents.FirstOrDefault(y => y.IsGlobalIntrerruptStart);
                    var globalEnd = x.SubEvents.FirstOrDefault(y => y.IsGlobalIntrerruptEnd);
                    if (globalStart == null || globalEnd == null)
                    {
                        return new Page9FaultyIntervalsModel();
                    }
                    start = globalStart.StartTime;
                    end = globalEnd.EndTime;
                }

                return new Page9FaultyIntervalsModel()
                {
                    FaultyTime = start,
                    Duration = end.Subtract(start),
                    Scheduled = false,
                    FactorK = null,
                };
            }).OrderBy(x => x.FaultyTime).Select((x, i) => { x.e = i + 1; return x; });
        }

        /// <summary>
        /// Counts configured interrupts shorter than 3 minutes, the complement of the set counted
        /// in N.
        /// </summary>
        private static int GetNumOfSmallInterrupts(ReportCriteria criteria)
        {
            return criteria.InterruptConfig.Count(x => x.Duration.TotalMinutes < 3);
        }

        /// <summary>
        /// Plain sum of all configured durations, scheduled or not, with no weighting.
        /// </summary>
        private static TimeSpan GetD(ReportCriteria criteria)
        {
            return criteria.InterruptConfig.Aggregate(TimeSpan.Zero, (p, v) => p.Add(v.Duration));
        }

        /// <summary>
        /// Sums durations in hours and multiplies scheduled ones by their FactorK, so 2 h
        /// unscheduled plus 4 h scheduled with FactorK 0.5 gives 4 h.
        /// </summary>
        private static TimeSpan GetWeightedD(ReportCriteria criteria)
        {
            return TimeSpan.FromHours(criteria.InterruptConfig.Select(x =>
            {
                var duration = (float) x.Duration.TotalHours;
                if (x.Scheduled)
                {
                    duration *= x.FactorK.Value;
                }

                return duration;
            }).SumFinite());
        }

        /// <summary>
        /// Each interrupt passing the predicate counts 1, or 0.5 when scheduled, so three
        /// unscheduled and two scheduled long interrupts give N = 4.
        /// </summary>
        private static float GetWeightedN(ReportCriteria criteria, Predicate<Page9FaultyIntervalsModel> p)
        {
            return criteria.InterruptConfig.Where(x => p(x)).Select(x =>
            {
                var multiplier = 1F;
                if (x.Scheduled)
                {
                    multiplier = 0.5F;
                }

                return multiplier;
            }).SumFinite();
        }

        /// <summary>
        /// Uses the first formula when any unscheduled interrupt lasts 34 hours or less. Otherwise
        /// it divides the duration part by 3 and adds a (24 − ReferenceD) / ReferenceD term, which
        /// is also the path for an empty InterruptConfig. Example of the first formula: N = 6,
        /// ReferenceN = 4, D = 10 h and ReferenceD = 7 give 1 + 2/4 = 1.5 plus 3/7 ≈ 0.43, so E ≈
        /// 1.93.
        /// </summary>
        private static float GetE(ReportCriteria criteria, Page9Model model)
        {
            if (criteria.InterruptConfig.Any(x => x.Scheduled == false && x.Duration.TotalHours <= 34))
            {
                // N is float, so this is not integer division: N = 5 with ReferenceN = 4 gives
                // 1.25.
                var partN = 1 + (model.N - model.ReferenceN) / model.ReferenceN;
                var partD = ((float)model.D.TotalHours - model.ReferenceD) / model.ReferenceD;
                return partN + partD;
            }

            var eq3Part1 = 1 + (model.N - model.ReferenceN) / model.ReferenceN;
            var eq3Part2DNum = (float)model.D.TotalHours - model.ReferenceD;
            var eq3Part2 = eq3Part2DNum / model.ReferenceD / 3;
            var eq3Part3 = (24F - model.ReferenceD) / model.ReferenceD;
            return eq3Part1 + eq3Part3 + eq3Part2;
        }

        /// <summary>
        /// Sums the per-phase energies that Page3Controller.GetEp returns for the configured
        /// wiring.
        /// </summary>
        private float GetErs(ICriteriaResults results)
        {
            var energies = Page3Controller.GetEp(results, _phaseWiring);
            return energies.AsArray.SumFinite();
        }

        /// <summary>
        /// Energy per hour of supply, which is recorded energy over recorded hours minus total
        /// interrupt hours, times weighted interrupt hours. With 1680 recorded over 168 h, 8 h of
        /// interrupts and 4 weighted hours: 1680 / 160 × 4 = 42.
        /// </summary>
        private float GetEns(ICriteriaResults results, ReportCriteria criteria)
        {
            var ens = GetErs(results);
            var d = GetD(criteria);
            var ewd = GetWeightedD(criteria);
            var rgResult = ens / (GetNhs(results).TotalHours - d.TotalHours) * ewd.TotalHours;
            return (float)rgResult;
        }

        /// <summary>
        /// Recorded span is the interval count times the interval length in seconds, so 1008
        /// intervals of 600 s give 168 h.
        /// </summary>
        private static TimeSpan GetNhs(ICriteriaResults results)
        {
            var numIntervals = results.Record.PQRecordProperties.NumberOfIntervals;
            var intervalDuration = results.Record.PQRecordProperties.ActualSettingsUsed.IntervalDuration;
            return TimeSpan.FromSeconds(numIntervals * intervalDuration);
        }

        /// <summary>
        /// Resolves display names for the enum values, then publishes the model as Stimulsoft
        /// variables in the "Page9" category. PassedBig checks only the count against its
        /// reference, while PassedAll uses Passed, which checks duration too.
        /// </summary>
        public IEnumerable<StiVariable> GetVariables(Page9Model model, ReportCriteria myReportCriteria)
        {
            var progOperatingCondition = new Evmeno.EnumTypeConverter(typeof(OperatingCondition));
            string opCondition = progOperatingCondition.GetDisplayName(model.OperatingCondition);
            var progCriteria = new Evmeno.EnumTypeConverter(typeof(CriteriaInterrupts));
            string criteria = progCriteria.GetDisplayName(model.Criteria);
            return new List<StiVariable>
                       {
                           new StiVariable("Page9", "SessionNumber_Interrupts", model.SessionNumber),
                           new StiVariable("Page9", "Unit_CompensationInterrupts", model.UnitCompensationString),
                           new StiVariable("Page9", "OperatingConditionInterrupts", opCondition),
                           new StiVariable("Page9", "CriteriaInterrupts", criteria),
                           new StiVariable("Page9", "Interrupts_ReferenceN", model.ReferenceN),
                           new StiVariable("Page9", "Interrupts_ReferenceD", model.ReferenceD),
                           new StiVariable("Page9", "Interrupts_NumOfSmall", GetNumOfSmallInterrupts(myReportCriteria)),
                           new StiVariable("Page9", "Interrupts_NumOfBig", model.N),
                           new StiVariable("Page9", "Interrupts_Duration", model.D),
                           new StiVariable("Page9", "Interrupts_PassedBig", model.N <= model.ReferenceN),
                           new StiVariable("Page9", "Interrupts_PassedAll", model.Passed),
                           new StiVariable("Page9", "Interrupts_Compensation", model.CompUsdString),
                       };
        }
    }
}
