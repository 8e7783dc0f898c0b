/*
 * Charts GOST voltage deviation for a logging record against time-of-day limits. Preparation first
 * puts the record's time axis on the X axis. A background task then builds one Y-axis channel per
 * phase, taking each 10-minute positive-signed measurement minus its negative-signed one. It also
 * builds positive and negative limit channels from the record's voltage quality criteria. The
 * caller blocks on that task, then adds the gathered axes in queue order and displays them.
 * SetSupportedGuiControl must run first, because it sets _chart and _chartData.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using Elsalix.PowerView.Common;
using System.Threading.Tasks;
using System.Windows.Forms;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    class GostVoltageDeviationView : ChartMultipleView
    {
        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.LoggingData;
        }

        public override Control GetDefaultGuiControl()
        {
            // The panel is passed through SetSupportedGuiControl so that _chartData is bound
            // before the control is returned.
            var control = new ChartPanel("Gost voltage deviation view");
            SetSupportedGuiControl(control);
            return control;
        }

        public override void SetSupportedGuiControl(Control control)
        {
            // The control must be a ChartPanel, because the next line dereferences _chart.
            _chart = control as ChartPanel;
            _chartData = new GostChartData(this, _chart.AxChart, new GostChartProperties(_chart.AxChart));
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return recordDataNode.DataNodeType.IsNodeTypeRecordIp();
        }

        public override int SortOrder => 310;

        public override int FocusPriority => 1100;

        public override string Name { get; }

        public override string Text => Localization.GetString("ViewNameGostVoltageDeviationsChart");

        protected override void PrepareForMultipleData(IDataNodeView dataNode)
        {
            // The queue is filled inside Task.Run and drained after Wait. Enqueue order sets
            // Y-axis order: phase channels first, then positive limits, then negative limits.
            var axisQueue = new ConcurrentQueue<ChannelAxis>();
            _chartData.AddToXAxis(new TimeAxis(new TimeMeasurement(dataNode.ParentRecord.PQTimeAxis)));

            // Wait blocks the calling thread until every axis is built, and any failure surfaces
            // as an AggregateException.
            Task.Run(async () =>
            {
                // The phase type comes from the wiring used in the recording, so only deviation
                // measurements of that phase type are selected.
                var phaseType = VoltagePhaseTypeLogic.GetPhaseTypeForVoltage(dataNode.ParentRecord.PQRecordProperties.ActualSettingsUsed.PhaseWiring);
                var deviationMeasurementList = dataNode.ParentRecord.PQRecord.GetMeasurements(x =>
                {
                    // Qualifier and sign are stripped, so both the positive and negative deviation
                    // variants match here.
                    return x.QuantityType.GetQuantityTypeWithoutQualifierAndSign() == QuantityType.GOST_VOLTAGE_DEVIATION_DIAGRAM &&
                           x.PhaseType == phaseType;
                });

                // Each distinct phase number yields exactly one combined channel.
                foreach (var phase in deviationMeasurementList.Select(x => x.QuantityInfo.PhaseNumber).Distinct())
                {
                    var currentMeasurements = deviationMeasurementList.Where(x => x.QuantityInfo.PhaseNumber == phase && x.IntervalType == IntervalType.Interval10Min);
                    // First throws if a phase lacks a 10-minute measurement of either sign.
                    var posValues = currentMeasurements.First(x => x.QuantityInfo.QuantityType.GetQuantitySign() == QuantitySign.Positive);
                    var negValues = currentMeasurements.First(x => x.QuantityInfo.QuantityType.GetQuantitySign() == QuantitySign.Negative);
                    // The length comes from the positive array, so the negative array must be at
                    // least as long. Example: positive 3.0 and negative 1.5 at a point give 1.5.
                    var combinedValues = new float[posValues.AsArray.Length];
                    for (int j = 0; j < combinedValues.Length; j++)
                    {
                        combinedValues[j] = posValues.AsArray[j] - negValues.AsArray[j];
                    }

                    // The channel is retyped to the unsigned GOST quantity, and that type also
                    // drives the color lookup below.
                    var gostChannel = new PQChannel(currentMeasurements.First().QuantityInfo.SetQuantityType(QuantityType.GOST_VOLTAGE_DEVIATION_DIAGRAM)) { ParentRecord = dataNode.ParentRecord.PQRecord };
                    var gostMeasurement = new PQMeasurement(IntervalType.Interval10Min, currentMeasurements.First().UnitInfo, combinedValues);
                    gostChannel.AddMeasurement(gostMeasurement);
                    var valueMeasurement = new Presentation.TreeModel.ValueMeasurement.ValueMeasurement(gostMeasurement);

                    var gostChannelAxis = new ChannelAxis(new SameAxisMultipleIntervals(
                        new MultipleIntervals(gostChannel), EnumerableHelper.From(valueMeasurement), valueMeasurement.UnitInfo),
                        SettingsHelper<ViewOptions>.Current.Display.TextColorScheme.GetColor(gostChannel.QuantityInfo.QuantityType, gostChannel.QuantityInfo.PhaseType, gostChannel.QuantityInfo.PhaseNumber));
                    axisQueue.Enqueue(gostChannelAxis);
                }

                Task<ChannelAxis> posLimits = GetLimitsArray(dataNode, QuantityType.VOLTAGE_DEVIATION_DIAGRAM_LIMITS);
                Task<ChannelAxis> negLimits = GetLimitsArray(dataNode, QuantityType.VOLTAGE_DEVIATION_DIAGRAM_LIMITS_NEG);
                // Both limit series are computed concurrently. Awaiting them in turn keeps
                // positive limits ahead of negative ones in the queue.
                await Task.WhenAll(posLimits, negLimits);
                axisQueue.Enqueue(await posLimits);
                axisQueue.Enqueue(await negLimits);
            }).Wait();

            axisQueue.ForEach(x => _chartData.AddToYAxis(x));
            _chartData.DisplayGatheredData();

        }

        /// <summary>
        /// Builds a limit series aligned with the time axis. Each point takes the max threshold of
        /// a criterion whose [StartTime, EndTime) time-of-day window contains it, negated for
        /// negative types. Points outside every window stay 0. Example: a 08:00–20:00 criterion
        /// with threshold 5 gives 5 at 12:00 for positive limits, −5 for negative limits, and 0 at
        /// 22:00.
        /// </summary>
        private Task<ChannelAxis> GetLimitsArray(IDataNodeView dataNode, QuantityType qType)
        {
            var limits = dataNode.ParentRecord.PQRecord.PQVoltageQualityData.CriteriaList;
            return Task.Run(() =>
            {
                var criteriaGost = new float[dataNode.ParentRecord.PQTimeAxis.ActualDateTime.Length];
                // Criteria with both times zero are skipped. The query is deferred and re-run for
                // each point. When windows overlap, the later-starting criterion wins, because the
                // inner loop keeps overwriting.
                var applicableLimits = limits.Where(x => !(x.StartTime == TimeSpan.Zero && x.EndTime == TimeSpan.Zero) && x.QuantityInfo.QuantityType == qType).OrderBy(x => x.StartTime);
                int qSign = qType.GetQuantitySign() == QuantitySign.Negative ? -1 : 1;
                var qType2 = QuantityType.GOST_VOLTAGE_DEVIATION_DIAGRAM_LIMITS_POS;
                if (qSign == -1)
                {
                    qType2 = QuantityType.GOST_VOLTAGE_DEVIATION_DIAGRAM_LIMITS_NEG;
                }

                for (int i = 0; i < criteriaGost.Length; i++)
                {
                    var time = dataNode.ParentRecord.PQTimeAxis.ActualDateTime[i];
                    foreach (var criteria in applicableLimits)
                    {
                        if (time.TimeOfDay >= criteria.StartTime && time.TimeOfDay < criteria.EndTime)
                        {
                            criteriaGost[i] = (float)criteria.GetMaxThreshold() * qSign;
                        }
                    }
                }
                var gostLimitsChannel = new PQChannel(new QuantityInfo(qType2, PhaseType.Undefined)) { ParentRecord = dataNode.ParentRecord.PQRecord };
                // First throws if no criterion matches qType; the unit of the first matching
                // criterion is used.
                PQMeasurement tmpGostMeasurement = new PQMeasurement(IntervalType.Undefined, applicableLimits.First().UnitInfo, criteriaGost);
                gostLimitsChannel.AddMeasurement(tmpGostMeasurement);
                var valueMeasurement = new Presentation.TreeModel.ValueMeasurement.ValueMeasurement(tmpGostMeasurement);

                var gostLimitsChannelAxis = new ChannelAxis(new SameAxisMultipleIntervals(
                        new MultipleIntervals(gostLimitsChannel), EnumerableHelper.From(valueMeasurement), applicableLimits.First().UnitInfo),
                    SettingsHelper<ViewOptions>.Current.Display.TextColorScheme.GetColor(gostLimitsChannel.QuantityInfo.QuantityType, gostLimitsChannel.QuantityInfo.PhaseType, gostLimitsChannel.QuantityInfo.PhaseNumber));
                return gostLimitsChannelAxis;
            });
        }

        protected override void InitInternal()
        {
            base.InitInternal();
            // The X-axis title is set after base initialization.
            _chartData.XAxisTitle = Localization.XAxisTrend;
        }

        /// <summary>
        /// Nothing is appended, because all data is gathered in PrepareForMultipleData.
        /// </summary>
        protected override void AppendMultipleData(IDataNodeView dataNode)
        {
        }
    }
}
