/*
 * Groups channel axes into the chart's Y axes and gives each one an ActualAxisID.
 * FindBestAxisAndUpdateAxisInfo is called once per axis. If DisplayAxesAsOne pairs the axis with a
 * held one, the axis takes that axis's ID and widens its min/max. Otherwise the axis is stored
 * under a new ID. GetQuantityInfoForAxisId turns an ID into its quantity, unit and interval types,
 * and GetAxisIdByQuantity maps such a value back to an ID. Whether two quantities share an axis
 * depends on the current ViewOptions settings for multiple panes.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;
using SD = System.Drawing;

namespace Elsalix.PowerView.Analyzer
{
    internal class AxisChannelGroupingManager
    {
        /// <summary>
        /// Only axes that received a new ID are stored; an axis merged into an existing one is not
        /// added, so each held entry has a distinct ID.
        /// </summary>
        private readonly List<ChannelAxis> _yActualAxisList;

        public AxisChannelGroupingManager()
        {
            // Cleared by Clear; after that the next axis added starts again at ID 0.
            _yActualAxisList = new List<ChannelAxis>(5);
        }

        /// <summary>
        ///    Release
        /// </summary>
        internal void Clear()
        {
            _yActualAxisList.Clear();
        }

        public IEnumerable<ChannelAxis> ChannelAxisList => _yActualAxisList;
        public int NumberOfAxes => _yActualAxisList.Count;

        public ISupportQuantityUnit GetQuantityInfoForAxisId(int id)
        {
            foreach (ChannelAxis channels in _yActualAxisList)
            {
                if (channels.Properties.ActualAxisID == id)
                {
                    // The axis's interval types go with its quantity, so GetAxisIdByQuantity finds this axis again
                    // among axes of the same quantity and unit.
                    return new QuantityUnitInfo(channels.Intervals.QuantityInfo.SetIntervalType(GetIntervalTypes(channels)), channels.Intervals.UnitInfo);
                }
            }
            // No held axis carries the ID.
            return null;
        }

        /// <summary>
        /// Of the axes of the quantity and unit, the first that shows one of the quantity's interval types (the axis
        /// GetQuantityInfoForAxisId gave it for), else the first; -1 with none.
        /// </summary>
        public int GetAxisIdByQuantity(ISupportQuantityUnit type)
        {
            // Before comparing, the requested quantity takes on each axis's own interval type, so
            // the match rests on quantity and unit rather than interval type.
            var axes = _yActualAxisList.Where(channels => IsSameAxisQuantity(channels.Intervals,
                new QuantityUnitInfo(type.QuantityInfo.SetIntervalType(channels.Intervals.QuantityInfo.IntervalType), type.UnitInfo))).ToList();
            // Among the matches, an axis whose intervals include a flag of the requested interval
            // type wins; e.g. with two matching axes where only the second has that flag, the
            // second's ID is returned.
            ChannelAxis axis = axes.FirstOrDefault(channels => (GetIntervalTypes(channels) & type.QuantityInfo.IntervalType) != 0) ?? axes.FirstOrDefault();
            return axis?.Properties.ActualAxisID ?? -1;
        }

        private static IntervalType GetIntervalTypes(ChannelAxis axis)
        {
            // ORs together the interval types of all the axis's intervals, starting from
            // Undefined; an axis with no intervals yields Undefined.
            return axis.Intervals.GetAllIntervals().Aggregate(IntervalType.Undefined, (types, interval) => types | interval.IntervalType);
        }

        public void FindBestAxisAndUpdateAxisInfo(ChannelAxis axis)
        {
            if (_yActualAxisList.Count > 0)
            {
                ChannelAxis chartAxis = null;

                // The first held axis that may be shown as one with the new axis takes it, even if
                // a later one would also match.
                for (int i = 0; i < _yActualAxisList.Count; ++i)
                {
                    chartAxis = _yActualAxisList[i];
                    if (!DisplayAxesAsOne(axis, chartAxis)) continue;
                    axis.Properties.ActualAxisID = chartAxis.Properties.ActualAxisID;
                    // The new axis keeps the shared ID but is not stored; only the held axis's
                    // min/max grows to cover it.
                    chartAxis.Properties.UpdateMinMax(axis.Properties);
                    return;
                }

                // After a loop with no match, chartAxis is the last held axis.
                Debug.Assert(chartAxis != null, "chartAxis != null");
                // IDs start at 0 and rise by one, so the last axis holds the highest; e.g. held
                // IDs 0, 1, 2 give the new axis 3.
                axis.Properties.ActualAxisID = chartAxis.Properties.ActualAxisID + 1;
            }
            else
            {
                // The first axis added always gets ID 0.
                axis.Properties.ActualAxisID = 0;
            }

            _yActualAxisList.Add(axis);
        }

        private static bool DisplayAxesAsOne(ChannelAxis chartAxis1, ChannelAxis chartAxis2)
        {
            return DisplayAxesAsOne(chartAxis1.Intervals, chartAxis2.Intervals);
        }

        /// <summary>
        /// Whether an axis of the first quantity shows the second: axes shown as one, or the same quantity and unit
        /// (with ChartShowSameQuantityInMultiplePanes on, no two axes are shown as one, so each has its own).
        /// </summary>
        public static bool IsSameAxisQuantity(ISupportQuantityUnit quantityUnit1, ISupportQuantityUnit quantityUnit2)
        {
            return DisplayAxesAsOne(quantityUnit1, quantityUnit2) ||
                (quantityUnit1.QuantityInfo == quantityUnit2.QuantityInfo && quantityUnit1.UnitInfo == quantityUnit2.UnitInfo);
        }

        public static bool DisplayAxesAsOne(ISupportQuantityUnit quantityUnit1, ISupportQuantityUnit quantityUnit2)
        {
            // With data not split into panes, axes are shared when the unit and the quantity type,
            // ignoring qualifier and sign, are equal.
            if (!SettingsHelper<ViewOptions>.Current.Display.ChartShowDataInMultiplePanes)
            {
                return
                    quantityUnit1.UnitInfo == quantityUnit2.UnitInfo &&
                    Equals(
                        quantityUnit1.QuantityInfo.QuantityTypeWithoutQualifierAndSign,
                        quantityUnit2.QuantityInfo.QuantityTypeWithoutQualifierAndSign);
            }

            // With panes on and the same quantity also split across panes, no two axes are ever
            // shown as one.
            if (SettingsHelper<ViewOptions>.Current.Display.ChartShowSameQuantityInMultiplePanes)
            {
                return false;
            }

            // Panes on without splitting the same quantity: the same unit and quantity-type test
            // as without panes.
            return
                quantityUnit1.UnitInfo == quantityUnit2.UnitInfo &&
                Equals(
                    quantityUnit1.QuantityInfo.QuantityTypeWithoutQualifierAndSign,
                    quantityUnit2.QuantityInfo.QuantityTypeWithoutQualifierAndSign);
        }

        public static string GetLocalizedAxisName(ChannelAxis axisInfo)
        {
            return Presentation.Localization.GetSymbolUnit(axisInfo.Intervals);
        }
    }
}
